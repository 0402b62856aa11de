/*
 * Lists payment records from B_GM_PayList for administrators, ten per page, with optional filters
 * on user name and on a payment date range. Page_Load checks access and login, and on the first
 * request it can fill the name box from the uid query value before running the same search that
 * Button1_Click runs. Button1_Click builds a where-string, and Bind then pages the resulting table
 * and rebuilds the page links and the page dropdown. The page number travels in the query string
 * as Currentpage, together with uid when that is present, so a user filter that came from the
 * query stays in place while moving between pages.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Model;
public partial class manage_playgame_AllPay : System.Web.UI.Page
{
    B_GM_PayList bgp = new B_GM_PayList();
    B_User bu = new B_User();
    B_UserBank bub = new B_UserBank();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Both the access rule and the admin login check run on every request, postbacks included,
        // before any data is read.
        function.AccessRule();
        B_Admin badmin = new B_Admin();
        badmin.CheckIsLogin();
        if (!IsPostBack)
        {
            if (Request.QueryString["uid"] != null)
            {
                int uid = DataConverter.CLng(Request.QueryString["uid"]);
                // The uid is turned into a user name and placed in txtName, so the search below
                // filters by that user through the name path.
                txtName.Text = bu.GetUserByUserID(uid).UserName;
            }
            // The handler ignores its sender and event arguments, so passing nulls runs the same
            // search as a button press.
            Button1_Click(null, null);
            if (Request.QueryString["Currentpage"] != null)
            {
                DropDownList1.SelectedValue = Request.QueryString["Currentpage"];
            }
        }
    }

    /// <summary>
    /// Reads the user's bank rows and uses only the first one: type 1 gives the account holder
    /// name, 2 the bank name and 3 the account number. Any other type, or a user with no bank row,
    /// gives an empty string.
    /// </summary>
    protected string GetBank(int uid, int type)
    {
        DataTable dt = bub.Select_Where("UserID=" + uid, " * ", "");
        if (dt.Rows.Count > 0)
        {
            switch (type)
            {
                case 1: return dt.Rows[0]["BankUserName"].ToString();
                case 2: return dt.Rows[0]["BankName"].ToString();
                case 3: return dt.Rows[0]["BankNumber"].ToString();
            }
        }

        return "";
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // Starting with " 1=1 " lets each filter below be appended as " and ..." whichever filters
        // are present.
        string strWhere = " 1=1 ";
        if (!string.IsNullOrEmpty(txtName.Text.Trim()))
        {
            // The typed name is resolved to a UserID, so the pay list is filtered by ID rather
            // than by name text.
            strWhere += " and UserID=" + bu.GetUserByName(txtName.Text).UserID;
        }
        if (!string.IsNullOrEmpty(txtStartTime.Text.Trim()))
        {
            DateTime startTime;
            // Text that does not parse as a date is skipped without a message, and the search runs
            // without that bound.
            if (DateTime.TryParse(txtStartTime.Text.Trim(), out startTime))
            {
                // Both bounds compare only the date part of payTime, so a payment made late on the
                // end day still matches the end bound.
                strWhere += " and CAST(payTime AS DATE)>='" + startTime.ToString("yyyy-MM-dd") + "'";
            }
        }
        if (!string.IsNullOrEmpty(txtEndTime.Text.Trim()))
        {
            DateTime endTime;
            if (DateTime.TryParse(txtEndTime.Text.Trim(), out endTime))
            {
                strWhere += " and CAST(payTime AS DATE)<='" + endTime.ToString("yyyy-MM-dd") + "'";
            }
        }

        DataTable dd = bgp.Select_Where(strWhere, " * ", "");
        Bind(dd);
    }

    private void Bind(DataTable Cll)
    {
        // On a postback the posted dropdown value gives the page, and otherwise the query value
        // does. A missing query value converts to 0, which the next check turns into page 1.
        int pageNo;    //记录当前页
        if (Request.Form["DropDownList1"] != null)
        {
            pageNo = System.Convert.ToInt32(Request.Form["DropDownList1"]);
        }
        else
        {
            pageNo = System.Convert.ToInt32(Request.QueryString["CurrentPage"]);
        }
        if (pageNo <= 0)
        {
            pageNo = 1;
        }
        PagedDataSource objPds = new PagedDataSource();
        objPds.DataSource = Cll.DefaultView;
        objPds.AllowPaging = true;
        objPds.PageSize = 10; //每页显示几条记录
        // Pages past the end are clamped to the last page: with 25 rows and a page size of 10,
        // PageCount is 3, so Currentpage=7 shows page 3.
        if (pageNo > objPds.PageCount)
        {
            pageNo = objPds.PageCount;
        }
        objPds.CurrentPageIndex = pageNo - 1;

        gvPayList.DataSource = objPds;
        gvPayList.DataBind();
        Allnum.Text = Cll.DefaultView.Count.ToString();

        int totalPage = objPds.PageCount;    //计算总页数
        int upPage = pageNo - 1;           //记录上一页
        int downPage = pageNo + 1;         //记录下一页
        int lastPage = totalPage;

        //总页数小于当前页时 设置为最后一页
        if (totalPage <= pageNo)
        {
            // On the last page the next link points back at the last page and is disabled.
            downPage = totalPage;
            Downpage.Enabled = false;
        }
        else
        {
            Downpage.Enabled = true;
        }
        //记录的页数小于等于0时 定位到第一页
        if (upPage <= 0)
        {
            // On the first page the previous link points at page 0, which Bind maps back to page 1
            // when it is followed. Note that the control named Nextpage holds this previous link.
            upPage = 0;
            Nextpage.Enabled = false;
        }
        else
        {
            Nextpage.Enabled = true;
        }

        // The uid is parsed as a number again, so the links carry only its numeric value.
        string uid = Request.QueryString["uid"] != null ? "&uid=" + DataConverter.CLng(Request.QueryString["uid"]) : "";
        Toppage.Text = "<a href=?Currentpage=0" + uid + ">首页</a>";
        Nextpage.Text = "<a href=?Currentpage=" + upPage + uid + ">上一页</a>";
        Downpage.Text = "<a href=?Currentpage=" + downPage + uid + ">下一页</a>";
        Endpage.Text = "<a href=?Currentpage=" + lastPage + uid + ">尾页</a>";
        Nowpage.Text = pageNo.ToString();
        PageSize.Text = totalPage.ToString();
        pagess.Text = objPds.PageSize.ToString();
        // The dropdown is emptied and refilled with 1 to totalPage on every bind, so it always
        // matches the current page count.
        DropDownList1.Items.Clear();
        for (int i = 1; i <= totalPage; i++)
        {
            DropDownList1.Items.Add(i.ToString());
        }
        DropDownList1.SelectedValue = pageNo.ToString();
    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Turns the dropdown choice into a GET request with the same query values the links use,
        // keeping uid.
        Response.Redirect("AllPay.aspx?Currentpage=" + DropDownList1.SelectedValue + (Request.QueryString["uid"] != null ? "&uid=" + DataConverter.CLng(Request.QueryString["uid"]) : ""));
    }
}
