/*
 * Admin page that deletes payment records older than a cutoff date. The date comes from the text
 * box, which the radio list can set to one week, two weeks or one month before today.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using EvreTix.BLL;
using EvreTix.Common;

public partial class manage_playgame_clearOrder : System.Web.UI.Page
{
    /// <summary>
    /// The default cutoff is midnight one month before the current date.
    /// </summary>
    DateTime date1 = DateTime.Now.Date.AddMonths(-1);



    protected void Page_Load(object sender, EventArgs e)
    {
        function.AccessRule();
        EvreTix.BLL.B_Admin badmin = new EvreTix.BLL.B_Admin();
        badmin.CheckIsLogin();

        if (!IsPostBack)
        {
            this.dateTime.Text = date1.ToString();
        }
    }
    protected void radio_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Radio values 0, 1 and 2 select 7 days, 14 days and one month back. Any other value
        // leaves the text unchanged.
        int index = Convert.ToInt32(radio.SelectedValue);
        switch (index)
        {
            case 0:
                dateTime.Text = DateTime.Now.Date.AddDays(-7).ToString();
                break;
            case 1:
                dateTime.Text = DateTime.Now.Date.AddDays(-14).ToString();
                break;
            case 2:
                dateTime.Text = date1.ToString();
                break;

        }
    }
    protected void deleteBT_Click(object sender, EventArgs e)
    {
        B_GM_Pay bgp = new B_GM_Pay();
        B_Payment bp = new B_Payment();

        // Records with PayTime strictly before the cutoff are removed from both stores, B_GM_Pay
        // and B_Payment. The text is parsed with the current culture, the same culture that wrote
        // it.
        string Sql = " PayTime <'" + Convert.ToDateTime(dateTime.Text) + "'";
        bgp.Delete_Where(Sql);
        bp.Del_Payment(Convert.ToDateTime(dateTime.Text));

        this.Response.Write("<script>alert('删除成功！');</script>");
    }
}
