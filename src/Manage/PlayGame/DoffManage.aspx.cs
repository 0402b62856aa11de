/*
 * Lists records from B_GM_Pay that have ishidden=1 and Status=1, twenty per page, and offers a
 * date-range search and a "del" action that hides one record. Page_Load binds the full list on
 * every request, postbacks included, and only then handles the Payid and menu query values. When
 * searchDate_Click runs later in the same postback, its narrower bind replaces the one done by
 * Page_Load. The public helpers turn stored IDs into display text. Returnrule reads an area's
 * Rules XML and falls back to the global GameConfig.config file when that XML is empty, the same
 * lookup order GameConfig.aspx.cs uses to load its form.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using EvreTix.Common;
using EvreTix.Model;
using EvreTix.BLL;


public partial class manage_playgame_DoffManage : System.Web.UI.Page
{
    /// <summary>
    /// Set from the Payid query value; it stays 0 when that value is absent.
    /// </summary>
    private int Payid;
    B_Game_Area b_Game_Area = new B_Game_Area();
    B_GameToArea b_GameToArea = new B_GameToArea();
    B_Game game = new B_Game();
    protected void Page_Load(object sender, EventArgs e)
    {
        function.AccessRule();
        EvreTix.BLL.B_Admin badmin = new B_Admin();
       badmin.CheckIsLogin();
        B_GM_Pay pay = new B_GM_Pay();
        // Only records that are still visible and have Status 1 are listed here.
        DataTable dd = pay.Select_Where("ishidden=1 and Status=1", "*", "");
        if (dd != null)
        {
            Bind(dd);
        }
        if (Request.QueryString["Payid"] != null)
        {
            this.Payid = System.Convert.ToInt32(Request.QueryString["Payid"]);
        }
        if (Request.QueryString["menu"] != null)
        {
            if (Request.QueryString["menu"] == "del")
            {
                // Loads the record by Payid and sets IsHidden to 0, so it no longer matches the
                // ishidden=1 filter above.
                M_GM_Pay gmp = pay.GetSelect(Payid);
                gmp.IsHidden = 0;
                pay.GetUpdate(gmp);
            }
            // Any menu value, not only "del", redirects back to the bare page, which drops the
            // query values and reloads the list.
            Response.Redirect("DoffManage.aspx");
        }
        if (dd != null)
        { dd.Dispose(); }

    }
    /// <summary>
    /// The ruleid is parsed as an area id. The method returns a green label when the area's isopen
    /// node reads "open" and a red one otherwise, which includes a missing node or bad XML, because
    /// the helpers return "" in those cases.
    /// </summary>
    public string Returnrule(string ruleid)
    {
        string RuleContent = "";
        int Areaid_int = DataConverter.CLng(ruleid);
        string xmlconent = b_Game_Area.searchGArea(Areaid_int).Rules;
        if (xmlconent != "")
        {
            RuleContent = this.GetSingleNodefordb(xmlconent, "isopen");
            if (RuleContent == "open")
            {
                return "<font color=green>丢单规则</font>";
            }
            else
            {
                return "<font color=red>丢单规则</font>";
            }
        }
        else
        {
            // An area with an empty Rules value uses the global config file, so its colour follows
            // the global switch.
            string RuleContent_1 = this.GetSingleNode("isopen");
            if (RuleContent_1 == "open")
            {
                return "<font color=green>丢单规则</font>";
            }
            else
            {
                return "<font color=red>丢单规则</font>";
            }
        }
    }

    /// <summary>
    /// Reads GameConfig.config two folders up and returns the inner text of the named child of the
    /// GameConfig root. With XmlResolver set to null, no external resources are resolved. An empty
    /// file gives "", and any exception, including a node that does not exist, also gives "".
    /// </summary>
    private string GetSingleNode(string Nodetree)
    {
        try
        {
            string xmlfile = Server.MapPath("../../config/GameConfig.config");
            string xmlconent = EvreTix.Common.FileSystemObject.ReadFile(xmlfile);
            if (xmlconent != "")
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.LoadXml(xmlconent);
                XmlNode xn = xmldoc.SelectSingleNode("GameConfig");
                return xn.SelectSingleNode(Nodetree).InnerText;
            }
            else
            {
                return "";
            }
        }
        catch (System.Exception) { return ""; }
    }

    public string GetGameName(string GameID)
    {
        int gID = EvreTix.Common.DataConverter.CLng(GameID);
        return game.getGameNameBygID(gID);
    }

    /// <summary>
    /// Works like GetSingleNode, but parses XML passed in as a string, such as an area's Rules
    /// column, instead of reading the file.
    /// </summary>
    private string GetSingleNodefordb(string XmlContent, string Nodetree)
    {
        try
        {
            if (XmlContent != "")
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.LoadXml(XmlContent);
                XmlNode xn = xmldoc.SelectSingleNode("GameConfig");
                return xn.SelectSingleNode(Nodetree).InnerText;
            }
            else
            {
                return "";
            }
        }
        catch (System.Exception) { return ""; }
    }


    /// <summary>
    /// Paging follows the same steps as the pay list, with 20 rows per page. The page number comes
    /// from the posted dropdown, then from the query, then defaults to 1, and is clamped to
    /// PageCount.
    /// </summary>
    private void Bind(DataTable dd)
    {
        int pageNo = 1;    //记录当前页
        if (Request.Form["DropDownList1"] != null)
        {
            pageNo = Convert.ToInt32(Request.Form["DropDownList1"]);

        }
        else
        {
            pageNo = Convert.ToInt32(Request.QueryString["CurrentPage"]);
        }
        if (pageNo <= 0)
        {
            pageNo = 1;
        }
        PagedDataSource objPds = new PagedDataSource();
        objPds.DataSource = dd.DefaultView;
        objPds.AllowPaging = true;//允许分页显示
        objPds.PageSize = 20;//每页显示几条记录
        if (pageNo > objPds.PageCount)
        {
            pageNo = objPds.PageCount;
        }
        objPds.CurrentPageIndex = pageNo - 1;//当前页码赋值给属性
        gvCard.DataSource = objPds;
        gvCard.DataBind();
        Allnum.Text = dd.DefaultView.Count.ToString();
        int totalPage = objPds.PageCount;    //计算总页数
        int i = 1;
        int upPage = pageNo - 1;           //记录上一页
        int downPage = pageNo + 1;         //记录下一页
        int lastPage = totalPage;
        //总页数小于当前页时 设置为最后一页
        if (totalPage <= pageNo)
        {
            downPage = totalPage;
            Downpage.Enabled = false;
        }
        else
        {
            Downpage.Enabled = true;
        }
        if (upPage <= 0)
        {
            upPage = 0;
            Nextpage.Enabled = false;
        }
        else
        {
            Nextpage.Enabled = true;
        }

        // These links carry only Currentpage, so a date search is not kept when the user follows
        // them to another page.
        Toppage.Text = "<a href=?Currentpage=0>首页</a>";
        Nextpage.Text = "<a href=?Currentpage=" + upPage + ">上一页</a>";
        Downpage.Text = "<a href=?Currentpage=" + downPage + ">下一页</a>";
        Endpage.Text = "<a href=?Currentpage=" + lastPage + ">尾页</a>";
        Nowpage.Text = pageNo.ToString();
        PageSize.Text = totalPage.ToString();
        pagess.Text = objPds.PageSize.ToString();
        DropDownList1.Items.Clear();
        for (i = 1; i <= totalPage; i++)
        {
            DropDownList1.Items.Add(i.ToString());
        }
        DropDownList1.SelectedValue = pageNo.ToString();
    }
    private string delGameToArea(int ID)
    {
        return b_GameToArea.delGameToArea(ID);
    }



    protected void searchDate_Click(object sender, EventArgs e)
    {
        B_GM_Pay pay = new B_GM_Pay();
        string sql = " ishidden=1 and Status=1";
        // The search runs only when both dates are filled in; otherwise the list bound by
        // Page_Load stays.
        if (this.startDate.Text.Trim() != "" && this.endDate.Text.Trim() != "")
        {

            if (Convert.ToDateTime(this.startDate.Text) <= Convert.ToDateTime(this.endDate.Text))
            {
                // The start bound compares the full PayTime while the end bound compares only its
                // date part, so every payment on the end day is included.
                sql = sql + " and PayTime >='" + Convert.ToDateTime(this.startDate.Text) + "' and CAST(PayTime AS DATE)<='" + Convert.ToDateTime(this.endDate.Text) + "'";
                DataTable dt = pay.Select_Where(sql, "*", "");
                if (dt != null)
                {

                    Bind(dt);
                }
            }
            else
            {
                // When the start date is after the end date, an alert script is written and the
                // list bound by Page_Load stays on screen.
                Response.Write("<script>alert('开始时间大于结束时间,请重新输入时间！');</script>");
            }
        }
    }

    /// <summary>
    /// Looks up the user record by GMID and returns its user name.
    /// </summary>
    public string GetGMName(int GMID)
    {
        string GMName = "";
        B_User user = new B_User();
        M_UserInfo userNew = user.GetUserByUserID(GMID);
        GMName = userNew.UserName;
        return GMName;
    }
    /// <summary>
    /// Looks up the pay platform by id and returns its name.
    /// </summary>
    public string GetPlatName(int PlatID)
    {
        string PlatName = "";
        B_PayPlat payPlat = new B_PayPlat();
        PlatName = payPlat.GetPayPlatByid(PlatID).PayPlatName;
        return PlatName;
    }
    public string GetCardNum(string cardNum)
    {
        string CardNums = "";
        // A value of exactly one space is shown as the online-banking label. Any other value has
        // each comma replaced by a line break, so each card number shows on its own line.
        if (cardNum == " ")
        {
            CardNums = "网银支付";
        }
        else
        {
            CardNums = cardNum.Replace(",", "</br>");
        }
        return CardNums;

    }
}
