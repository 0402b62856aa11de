/*
 * Admin page that searches balance records by user name and date range and shows them ten to a
 * page. On first load, a uid query value prefills the name box and the search runs once.
 * Button1_Click turns the filters into a where clause, and Bind pages the result and builds page
 * links that carry uid. The page-number drop-down redirects back to this page with the chosen
 * page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


using EvreTix.BLL;
using EvreTix.Common;



public partial class manage_playgame_ShowPayList : System.Web.UI.Page
{
    /// <summary>
    /// B_GM_Balance serves the balance queries, and B_User resolves between user ids and names.
    /// </summary>
    B_GM_Balance bgp = new B_GM_Balance();
    B_User bu = new B_User();
    protected void Page_Load(object sender, EventArgs e)
    {
        function.AccessRule();
        EvreTix.BLL.B_Admin badmin = new EvreTix.BLL.B_Admin();
        badmin.CheckIsLogin();
        if (!IsPostBack)
        {
            // When a uid query value is present, the name box is filled from that user id, so the
            // search below is limited to that user.
            if (Request.QueryString["uid"] != null)
            {
                int uid = DataConverter.CLng(Request.QueryString["uid"]);
                this.txtName.Text = bu.GetUserByUserID(uid).UserName;
            }
            // Runs the same search as the button, so the first view is already filtered.
            this.Button1_Click(null, null);
            if (Request.QueryString["Currentpage"] != null)
            {
                //id为DropDownList1控件赋值
                this.DropDownList1.SelectedValue = Request.QueryString["Currentpage"];
            }
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // The clause starts with the always-true "1=1", so each filter can be appended with " and"
        // whatever is set.
        string whereS = " 1=1 ";
        if (!string.IsNullOrEmpty(this.txtName.Text.Trim()))
        {
            // The typed name is resolved to a UserID before filtering.
            whereS += " and UserID=" + bu.GetUserByName(this.txtName.Text).UserID;
        }
        if (!string.IsNullOrEmpty(this.txtStartTime.Text.Trim()))
        {
            // Comparing CAST(BalTime AS DATE) makes both bounds inclusive of whole days. Single
            // quotes are doubled.
            whereS += " and CAST(BalTime AS DATE)>='" + this.txtStartTime.Text.Replace("'", "''") + "'";
        }
        if (!string.IsNullOrEmpty(this.txtEndTime.Text.Trim()))
        {
            whereS += " and CAST(BalTime AS DATE)<='" + this.txtEndTime.Text.Replace("'", "''") + "'";
        }
        DataTable dt = bgp.Select_Where(whereS, " * ", "");

        Bind(dt);

        // The table is released once Bind has copied its rows into the grid.
        if (dt != null) { dt.Dispose(); }
    }

    /// <summary>
    /// Pages the result ten rows at a time and fills the grid, the navigation links, the counters
    /// and the page drop-down.
    /// </summary>
    private void Bind(DataTable Cll)
    {
        int showCurrentPage;
        if (Request.Form["DropDownList1"] != null)
        {
            showCurrentPage = Convert.ToInt32(Request.Form["DropDownList1"]);
        }
        else
        {
            showCurrentPage = Convert.ToInt32(Request.QueryString["CurrentPage"]);
        }
        if (showCurrentPage <= 0)
        {
            showCurrentPage = 1;
        }

        PagedDataSource MyPg = new PagedDataSource();
        MyPg.DataSource = Cll.DefaultView;
        MyPg.AllowPaging = true;
        MyPg.PageSize = 10;
        // Clamps to the last page, e.g. 25 rows gives 3 pages, so a requested page 7 shows page 3
        // (index 2).
        if (showCurrentPage > MyPg.PageCount)
        {
            showCurrentPage = MyPg.PageCount;
        }
        MyPg.CurrentPageIndex = showCurrentPage - 1;
        this.gvPayList.DataSource = MyPg;
        this.gvPayList.DataBind();

        this.Allnum.Text = Cll.DefaultView.Count.ToString();
        int sheetnum = MyPg.PageCount;
        int quedown = showCurrentPage - 1;
        int qyup = showCurrentPage + 1;
        int endpage = sheetnum;
        if (sheetnum <= showCurrentPage)
        {
            qyup = sheetnum;
            this.Downpage.Enabled = false;
        }
        else
        {
            this.Downpage.Enabled = true;
        }

        if (quedown <= 0)
        {
            quedown = 0;
            this.Nextpage.Enabled = false;
        }
        else
        {
            this.Nextpage.Enabled = true;
        }

        // The uid is re-emitted as a number in each link, so paging keeps the user filter.
        string uid = Request.QueryString["uid"] != null ? "&uid=" + DataConverter.CLng(Request.QueryString["uid"]) : "";
        // Currentpage=0 is turned into page 1 by Bind.
        this.Toppage.Text = "<a href=?Currentpage=0" + uid + ">首页</a>";
        this.Nextpage.Text = "<a href=?Currentpage=" + quedown + uid + ">上一页</a>";
        this.Downpage.Text = "<a href=?Currentpage=" + qyup + uid + ">下一页</a>";
        this.Endpage.Text = "<a href=?Currentpage=" + endpage + uid + ">尾页</a>";
        this.Nowpage.Text = showCurrentPage.ToString();
        this.PageSize.Text = sheetnum.ToString();
        this.pagess.Text = MyPg.PageSize.ToString();


        this.DropDownList1.Items.Clear();
        for (int i = 1; i <= sheetnum; i += 1)
        {
            this.DropDownList1.Items.Add(i.ToString());
        }
        this.DropDownList1.SelectedValue = showCurrentPage.ToString();
    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Redirects with the chosen page and the same uid filter.
        this.Page.Response.Redirect("ShowPayList.aspx" + "?Currentpage=" + DropDownList1.SelectedValue + (Request.QueryString["uid"] != null ? "&uid=" + DataConverter.CLng(Request.QueryString["uid"]) : ""));
    }
}
