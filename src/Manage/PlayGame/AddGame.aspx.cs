/*
 * Back-office page that collects a new game's settings from form controls, builds a game record
 * and passes it to B_Game.addGame, then alerts and sends the browser to GameManage.aspx. Page_Load
 * runs the access and login checks on every request and shows or hides s1–s4 to match InOther.
 * InOther_CheckedChanged relabels Label1 and turns validators 6–9 on or off to match the same
 * checkbox, so the extra fields are shown and required together.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class playgame_AddGame : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        EvreTix.Common.function.AccessRule(); new EvreTix.BLL.B_Admin().CheckIsLogin();

        // This runs on postbacks too, before change events, so s1–s4 follow the posted checkbox
        // state.
        if (InOther.Checked == true)
        {
            s1.Visible = true;
            s2.Visible = true;
            s3.Visible = true;
            s4.Visible = true;
        }
        else
        {
            s1.Visible = false;
            s2.Visible = false;
            s3.Visible = false;
            s4.Visible = false;
        }
    }
    /// <summary>
    /// Created with each page instance, so a new business object is used per request.
    /// </summary>
    EvreTix.BLL.B_Game b_Game = new EvreTix.BLL.B_Game();
    protected void addBT_Click(object sender, EventArgs e)
    {
        EvreTix.Model.M_Game n_Game = new EvreTix.Model.M_Game();
        n_Game.gameName = gameName.Text;
        n_Game.gameComy = gameCom.Text;
        n_Game.gTabName = gTabName.Text;
        n_Game.pointPart = PointPart.Text;
        n_Game.search = search.Text;
        // GMID, PointMax and Condition are fixed for a new game rather than read from the form.
        n_Game.GMID = "0";
        n_Game.Infiled = Infiled.Text;
        // Stored as 1 when checked and 0 otherwise.
        n_Game.InOther = InOther.Checked == true ? 1 : 0;
        n_Game.namefiled = namefiled.Text;
        n_Game.searchTable = searchTable.Text;
        n_Game.ChargeIndex = ChargeIndex.Text;
        n_Game.DataBase1 = DataBase1.Text;
        n_Game.DataBasetxt = DataBasetxt.Text;
        n_Game.PointMax = 0;
        n_Game.Condition = 0;
        // Status is saved as a text flag: "开" when open is checked, "关" otherwise.
        if (open.Checked == true)
        {
            n_Game.status = "开";
        }
        else
        {
            n_Game.status = "关";
        }
        n_Game.Sqlstr = Sqlstr.Text;
        n_Game.Doff = EvreTix.Common.DataConverter.CLng(Doff.SelectedValue);

        // The alert and redirect script is written only after addGame returns and runs in the
        // browser.
        b_Game.addGame(n_Game);
        Response.Write("<script>alert('添加成功!');location.href='GameManage.aspx';</script>");
    }
    protected void InOther_CheckedChanged(object sender, EventArgs e)
    {
        if (InOther.Checked == true)
        {
            Label1.Text = "帐号角色ID字段名：";
            Label1.ControlStyle.ForeColor = System.Drawing.Color.Red;
            RequiredFieldValidator6.Enabled = true;
            RequiredFieldValidator7.Enabled = true;
            RequiredFieldValidator8.Enabled = true;
            RequiredFieldValidator9.Enabled = true;
        }
        else
        {
            Label1.Text = "帐号或角色字段名：";
            Label1.ControlStyle.ForeColor = System.Drawing.Color.Black;
            RequiredFieldValidator6.Enabled = false;
            RequiredFieldValidator7.Enabled = false;
            RequiredFieldValidator8.Enabled = false;
            RequiredFieldValidator9.Enabled = false;
        }
    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
