/*
 * Lists every game from B_Game, twenty per page, and deletes a game when the query has an ID and
 * delete=yes. Page_Load binds the list on every request before handling a delete, then redirects
 * to the bare page so the list is reloaded without the removed game. The page dropdown is filled
 * only on the first request, and choosing a page redirects with Currentpage, so paging always
 * arrives as a GET request. AddGame_Click sends the user to AddGame.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.Common;
using EvreTix.BLL;

public partial class manage_playgame_GameManage : System.Web.UI.Page
{
    B_Game b_Game = new B_Game();
    /// <summary>
    /// Set from the ID query value; it stays 0 when that value is absent.
    /// </summary>
    private int ID;
    protected void Page_Load(object sender, EventArgs e)
    {
        function.AccessRule();
        EvreTix.BLL.B_Admin badmin = new B_Admin();
       badmin.CheckIsLogin();
        DataTable dd = b_Game.searchAllGame();
        if (dd != null)
        {
            Bind(dd);
        }
        if (Request.QueryString["ID"] != null)
        {
            this.ID = System.Convert.ToInt32(Request.QueryString["ID"]);
        }
        // After the delete, the redirect drops the query values so reloading the page does not
        // send the delete again.
        if (Request.QueryString["delete"] == "yes")
        {
            delGame(ID);
            Response.Redirect("GameManage.aspx");
        }
        if (!IsPostBack)
        {
            if (Request.QueryString["Currentpage"] != null)
            {
                // On the first request, the dropdown shows the page that was asked for in the
                // query.
                DropDownList1.SelectedValue = Request.QueryString["Currentpage"];
            }
        }
        if (dd != null)
        { dd.Dispose(); }

    }
    private void Bind(DataTable dd)
    {
        int pageNo;    //记录当前页
        // On a postback the posted dropdown value gives the page, and otherwise the query value
        // does. A missing value converts to 0, which then becomes page 1.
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
        // The 1-based page number becomes the 0-based index; page 2 gives index 1, which shows
        // rows 21 to 40.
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
            // On the last page the next link points back at the last page and is disabled.
            downPage = totalPage;
            Downpage.Enabled = false;
        }
        else
        {
            Downpage.Enabled = true;
        }
        if (upPage <= 0)
        {
            // On the first page the previous link points at page 0, which maps back to page 1 when
            // it is followed.
            upPage = 0;
            Nextpage.Enabled = false;
        }
        else
        {
            Nextpage.Enabled = true;
        }

        Toppage.Text = "<a href=?Currentpage=0>首页</a>";
        Nextpage.Text = "<a href=?Currentpage=" + upPage + ">上一页</a>";
        Downpage.Text = "<a href=?Currentpage=" + downPage + ">下一页</a>";
        Endpage.Text = "<a href=?Currentpage=" + lastPage + ">尾页</a>";
        Nowpage.Text = pageNo.ToString();
        PageSize.Text = totalPage.ToString();
        // Items are added only on the first request because the list keeps them in view state
        // across postbacks; adding them again would list every page number twice.
        if (!this.Page.IsPostBack)
        {
            for (i = 1; i <= totalPage; i++)
            {
                DropDownList1.Items.Add(i.ToString());
            }
        }
    }
    private string delGame(int ID)
    {
        return b_Game.deleGame(ID);
    }
    protected void AddGame_Click(object sender, EventArgs e)
    {
        Response.Redirect("AddGame.aspx");
    }
    /// <summary>
    /// Redirects with the chosen page, so the next request reads it from the query string.
    /// </summary>
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        Response.Redirect("GameManage.aspx?Currentpage=" + DropDownList1.SelectedValue + "");
    }
    protected void txtPage_TextChanged(object sender, EventArgs e)
    {
    }
}
