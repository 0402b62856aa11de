/*
 * Lists pay-to-GM records, all of them or one user's given by the uid query value, in a grid of 20
 * rows per page, and records payments typed into the rows. The page number travels in the
 * Currentpage query value or the posted DropDownList1 value, and changing the drop-down redirects
 * with the new page while keeping uid. Button1_Click moves each entered amount from a record's
 * unpaid total to its paid total, saves it, inserts a payment-list entry with the user's bank
 * details, then reloads the page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class manage_playgame_Pay : System.Web.UI.Page
{
    EvreTix.BLL.B_User bu = new EvreTix.BLL.B_User();
    EvreTix.BLL.B_Admin ba = new EvreTix.BLL.B_Admin();
    EvreTix.BLL.B_GM_PayToGM bgpt = new EvreTix.BLL.B_GM_PayToGM();
    protected void Page_Load(object sender, EventArgs e)
    {
        EvreTix.Common.function.AccessRule(); ba.CheckIsLogin();

        if (!this.IsPostBack)
        {
            DataTable db;
            if (Request.QueryString["uid"] != null)
            {
                // The uid text is converted by DataConverter.CLng before it is joined into the
                // where clause, so the condition holds a number.
                db = bgpt.Select_Where(" userID=" + EvreTix.Common.DataConverter.CLng(Request.QueryString["uid"]), " * ", "");
            }
            else
            {
                db = bgpt.Select_All();
            }

            // Bind runs only on first load; a Button1 postback works on the grid rows and DataKeys
            // restored from view state.
            Bind(db);

            // Bind fills the drop-down, so the current page can only be selected after that call.
            if (Request.QueryString["Currentpage"] != null)
            {
                DropDownList1.SelectedValue = Request.QueryString["Currentpage"];
            }
            if (db != null)
            {
                db.Dispose();
            }
        }
    }
    protected string GetUname(string id)
    {
        return bu.GetUserByUserID(EvreTix.Common.DataConverter.CLng(id)).UserName;
    }
    protected string GetPay()
    {
        return null;
    }

    private void Bind(DataTable Cll)
    {
        int CurrentPage;
        // A posted drop-down value takes precedence over the query string; a missing Currentpage
        // converts to 0.
        if (Request.Form["DropDownList1"] != null)
        {
            CurrentPage = Convert.ToInt32(Request.Form["DropDownList1"]);
        }
        else
        {
            CurrentPage = Convert.ToInt32(Request.QueryString["CurrentPage"]);
        }
        // Page 0, which the first-page link uses, and negative values become page 1.
        if (CurrentPage <= 0)
        {
            CurrentPage = 1;
        }
        System.Web.UI.WebControls.PagedDataSource objPds = new System.Web.UI.WebControls.PagedDataSource();
        objPds.DataSource = Cll.DefaultView;
        objPds.AllowPaging = true;
        objPds.PageSize = 20;
        // PagedDataSource counts pages from zero, so page 1 is index 0.
        objPds.CurrentPageIndex = CurrentPage - 1;
        gvPay.DataSource = objPds;
        gvPay.DataBind();
        Allnum.Text = Cll.DefaultView.Count.ToString();

        // With 45 rows PageCount is 3: on page 3 iUp is held at 3 and Downpage is disabled, and on
        // page 1 iDown is 0 and Nextpage is disabled.
        int intPageCount = objPds.PageCount;
        int iDown = CurrentPage - 1;
        int iUp = CurrentPage + 1;
        int iEnd = intPageCount;
        if (intPageCount <= CurrentPage)
        {
            iUp = intPageCount;
            Downpage.Enabled = false;
        }
        else
        {
            Downpage.Enabled = true;
        }
        if (iDown <= 0)
        {
            iDown = 0;
            Nextpage.Enabled = false;
        }
        else
        {
            Nextpage.Enabled = true;
        }
        // The uid filter is carried into every link so paging stays on the same user's records.
        string uid = Request.QueryString["uid"] != null ? "&uid=" + EvreTix.Common.DataConverter.CLng(Request.QueryString["uid"]) : "";
        Toppage.Text = "<a href=?Currentpage=0" + uid + ">首页</a>";
        Nextpage.Text = "<a href=?Currentpage=" + iDown + uid + ">上一页</a>";
        Downpage.Text = "<a href=?Currentpage=" + iUp + uid + ">下一页</a>";
        Endpage.Text = "<a href=?Currentpage=" + iEnd + uid + ">尾页</a>";
        Nowpage.Text = CurrentPage.ToString();
        PageSize.Text = intPageCount.ToString();
        pagess.Text = objPds.PageSize.ToString();


        // Items are added once; later requests keep them through view state.
        if (!this.Page.IsPostBack)
        {
            int i;
            for (i = 1; i <= intPageCount; i++)
            {
                DropDownList1.Items.Add(i.ToString());
            }
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        EvreTix.BLL.B_GM_PayList bgpl = new EvreTix.BLL.B_GM_PayList();
        EvreTix.BLL.B_UserBank bub = new EvreTix.BLL.B_UserBank();
        // Rows whose TextBox1 is empty are skipped.
        for (int i = 0; i < gvPay.Rows.Count; i++)
        {
            TextBox txt = (TextBox)gvPay.Rows[i].FindControl("TextBox1");
            if (!string.IsNullOrEmpty(txt.Text))
            {
                EvreTix.Model.M_GM_PayList modelgpl = new EvreTix.Model.M_GM_PayList();

                // With nonemoney 100, almoney 0 and an entry of 30, the record becomes nonemoney
                // 70 and almoney 30, and the remark's final total stays 100.
                modelgpl.payMoney = EvreTix.Common.DataConverter.CDouble(txt.Text);
                // DataKeys shares the grid row index, so it yields the key of the record shown in
                // row i.
                EvreTix.Model.M_GM_PayToGM modelgpt = bgpt.GetSelect(EvreTix.Common.DataConverter.CLng(gvPay.DataKeys[i].Value.ToString()));
                modelgpt.nonemoney = modelgpt.nonemoney - modelgpl.payMoney;
                modelgpt.almoney = modelgpt.almoney + modelgpl.payMoney;
                modelgpt.payTime = System.DateTime.Now;
                modelgpl.payTime = System.DateTime.Now;

                modelgpl.userID = modelgpt.userID;
                modelgpl.userName = modelgpt.userName;
                modelgpl.payRemark = "本次支付金额：" + modelgpl.payMoney + ",未支付金额：" + modelgpt.nonemoney + "，已支付金额：" + modelgpt.almoney + ",最后总结算：" + (modelgpt.almoney + modelgpt.nonemoney);
                // Bank details are copied from the first UserBank row when one exists; otherwise
                // those fields keep their defaults.
                DataTable dt = bub.Select_Where(" UserID=" + modelgpl.userID, " * ", "");
                if (dt.Rows.Count > 0)
                {
                    modelgpl.BankName = dt.Rows[0]["BankName"].ToString();
                    modelgpl.BankNumber = dt.Rows[0]["BankNumber"].ToString();
                    modelgpl.BankUserName = dt.Rows[0]["BankUserName"].ToString();
                }
                // The record is updated before the payment entry is inserted, one pair of calls
                // per row.
                bgpt.GetUpdate(modelgpt);
                bgpl.GetInsert(modelgpl);
                if (dt != null)
                {
                    dt.Dispose();
                }
            }
        }
        // Redirecting to the bare page drops Currentpage and uid, so the list returns to page 1 of
        // all records.
        Response.Redirect("Pay.aspx");
    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // A redirect makes Page_Load rebind on a fresh request using the chosen page from the
        // query string.
        Response.Redirect("Pay.aspx?Currentpage=" + DropDownList1.SelectedValue + (Request.QueryString["uid"] != null ? "&uid=" + EvreTix.Common.DataConverter.CLng(Request.QueryString["uid"]) : ""));
    }
}
