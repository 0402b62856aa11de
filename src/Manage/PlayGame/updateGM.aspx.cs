/*
 * Edit page for one game area chosen by the ID query value. On first load it fetches the area,
 * keeps the whole record in ViewState and fills the form, including reward values taken from the
 * first row of a table parsed from the XML reward string. On update it rebuilds the record from
 * the form, writes the reward boxes back out as XML, copies GMID, Rules and gID from the ViewState
 * copy, saves, and returns to the area list for that gID. The ViewState entry is the only state
 * carried from the first load to the button handlers, so both handlers depend on that load having
 * run.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class manage_playgame_updateGM : System.Web.UI.Page
{
    EvreTix.BLL.B_Game_Area b_Game_Area = new EvreTix.BLL.B_Game_Area();
    EvreTix.Model.M_Game_Area m_Game_Area = new EvreTix.Model.M_Game_Area();
    /// <summary>
    /// Instance fields are rebuilt on every request, so ID and rule hold values only during the
    /// first-load request; the handlers reread the query string and ViewState instead.
    /// </summary>
    int ID;
    string rule = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        EvreTix.Common.function.AccessRule(); new EvreTix.BLL.B_Admin().CheckIsLogin();

        if (!IsPostBack)
        {
            // Convert.ToInt32 returns 0 when ID is missing and throws FormatException when it is
            // not numeric.
            ID = Convert.ToInt32(Request.QueryString["ID"]);
            m_Game_Area = b_Game_Area.searchGArea(ID);
            // Kept in ViewState so updateBT_Click and back_Click can read fields the form does not
            // show.
            this.ViewState["Game_Area"] = m_Game_Area;
            areaName.Text = m_Game_Area.AreaName;
            serverIP.Text = m_Game_Area.ServerIP;
            commPort.Text = m_Game_Area.CommPort;
            commPwd.Text = m_Game_Area.CommPwd;
            exchangeScale.Text = m_Game_Area.ExchangeScale.ToString();
            coinName.Text = m_Game_Area.coinName;
            Condition.Text = m_Game_Area.Condition.ToString();
            // With statically declared items, a stored value that matches no item makes this
            // setter throw.
            PointMax.SelectedValue = m_Game_Area.PointMax.ToString();

            // Each reward box is read by column name from the first row of the first table, so an
            // empty table or a missing column throws here.
            DataSet ds = EvreTix.Common.function.XmlToTable(m_Game_Area.Reward);
            payOnline.Text = ds.Tables[0].Rows[0]["payOnline"].ToString();
            // Some boxes read columns named differently from the box, such as payMove from szx and
            // qgsk from sxk; updateBT_Click writes the same pairings back.
            payMove.Text = ds.Tables[0].Rows[0]["szx"].ToString();
            shengda.Text = ds.Tables[0].Rows[0]["sdk"].ToString();
            zhengtu.Text = ds.Tables[0].Rows[0]["ztk"].ToString();
            junwang.Text = ds.Tables[0].Rows[0]["jwk"].ToString();
            tencent.Text = ds.Tables[0].Rows[0]["qqb"].ToString();
            jiuyou.Text = ds.Tables[0].Rows[0]["jyk"].ToString();
            wanmei.Text = ds.Tables[0].Rows[0]["wmk"].ToString();
            sohu.Text = ds.Tables[0].Rows[0]["shk"].ToString();
            moshou.Text = ds.Tables[0].Rows[0]["msk"].ToString();
            zfk.Text = ds.Tables[0].Rows[0]["zfk"].ToString();
            wyqk.Text = ds.Tables[0].Rows[0]["w517"].ToString();
            rxk.Text = ds.Tables[0].Rows[0]["rxk"].ToString();
            ltk.Text = ds.Tables[0].Rows[0]["ltk"].ToString();
            qgsk.Text = ds.Tables[0].Rows[0]["sxk"].ToString();
            wyk.Text = ds.Tables[0].Rows[0]["wyk"].ToString();
            y.Text = ds.Tables[0].Rows[0]["y"].ToString();
            YPCARD.Text = ds.Tables[0].Rows[0]["YPCARD"].ToString();

            sqlTxt.Text = m_Game_Area.Sqlstr;
            rule = m_Game_Area.Rules;
        }
    }
    protected void updateBT_Click(object sender, EventArgs e)
    {
        // The area ID is read from the query string again because the ID field is not kept across
        // postbacks.
        int GID = Convert.ToInt32(Request.QueryString["ID"]);
        EvreTix.Model.M_Game_Area n_Game_Area = new EvreTix.Model.M_Game_Area();

        n_Game_Area.ID = GID;
        n_Game_Area.AreaName = areaName.Text;
        n_Game_Area.ServerIP = serverIP.Text;
        n_Game_Area.CommPort = commPort.Text;
        n_Game_Area.CommPwd = commPwd.Text;
        // Convert.ToInt32 throws on empty or non-numeric text, while PointMax and Condition go
        // through DataConverter.CLng.
        n_Game_Area.ExchangeScale = Convert.ToInt32(exchangeScale.Text);
        n_Game_Area.coinName = coinName.Text;
        n_Game_Area.PointMax = EvreTix.Common.DataConverter.CLng(PointMax.SelectedValue);
        n_Game_Area.Condition = EvreTix.Common.DataConverter.CLng(Condition.Text);

        // Several boxes are written under more than one tag, for example payMove under szx, SZX
        // and a, so the same amount appears under each name; on load only the first tag of each
        // group is read back.
        StringBuilder RewardStr = new StringBuilder();
        RewardStr.Append("<payOnline>");
        RewardStr.Append(payOnline.Text);
        RewardStr.Append("</payOnline>");
        RewardStr.Append("<szx>");
        RewardStr.Append(payMove.Text);
        RewardStr.Append("</szx>");

        // The upper-case and single-letter tags repeat the value of the tag above, so a new box
        // needs its whole group kept in step.
        RewardStr.Append("<SZX>");
        RewardStr.Append(payMove.Text);
        RewardStr.Append("</SZX>");

        RewardStr.Append("<a>");
        RewardStr.Append(payMove.Text);
        RewardStr.Append("</a>");

        RewardStr.Append("<sdk>");
        RewardStr.Append(shengda.Text);
        RewardStr.Append("</sdk>");

        RewardStr.Append("<c>");
        RewardStr.Append(shengda.Text);
        RewardStr.Append("</c>");

        // A space before > in a tag is allowed in XML and leaves the element name as SNDACARD.
        RewardStr.Append("<SNDACARD >");
        RewardStr.Append(shengda.Text);
        RewardStr.Append("</SNDACARD >");

        RewardStr.Append("<ztk>");
        RewardStr.Append(zhengtu.Text);
        RewardStr.Append("</ztk>");

        RewardStr.Append("<d>");
        RewardStr.Append(zhengtu.Text);
        RewardStr.Append("</d>");

        RewardStr.Append("<ZHENGTU >");
        RewardStr.Append(zhengtu.Text);
        RewardStr.Append("</ZHENGTU >");

        RewardStr.Append("<jwk>");
        RewardStr.Append(junwang.Text);
        RewardStr.Append("</jwk>");

        RewardStr.Append("<b>");
        RewardStr.Append(junwang.Text);
        RewardStr.Append("</b>");

        RewardStr.Append("<JUNNET >");
        RewardStr.Append(junwang.Text);
        RewardStr.Append("</JUNNET >");


        RewardStr.Append("<qqb>");
        RewardStr.Append(tencent.Text);
        RewardStr.Append("</qqb>");

        RewardStr.Append("<r>");
        RewardStr.Append(tencent.Text);
        RewardStr.Append("</r>");

        RewardStr.Append("<QQCARD >");
        RewardStr.Append(tencent.Text);
        RewardStr.Append("</QQCARD >");


        RewardStr.Append("<jyk>");
        RewardStr.Append(jiuyou.Text);
        RewardStr.Append("</jyk>");

        RewardStr.Append("<q>");
        RewardStr.Append(jiuyou.Text);
        RewardStr.Append("</q>");


        RewardStr.Append("<wmk>");
        RewardStr.Append(wanmei.Text);
        RewardStr.Append("</wmk>");

        RewardStr.Append("<u>");
        RewardStr.Append(wanmei.Text);
        RewardStr.Append("</u>");


        RewardStr.Append("<shk>");
        RewardStr.Append(sohu.Text);
        RewardStr.Append("</shk>");
        RewardStr.Append("<n>");
        RewardStr.Append(sohu.Text);
        RewardStr.Append("</n>");

        RewardStr.Append("<msk>");
        RewardStr.Append(moshou.Text);
        RewardStr.Append("</msk>");

        RewardStr.Append("<zfk>");
        RewardStr.Append(zfk.Text);
        RewardStr.Append("</zfk>");

        RewardStr.Append("<w517>");
        RewardStr.Append(wyqk.Text);
        RewardStr.Append("</w517>");

        RewardStr.Append("<rxk>");
        RewardStr.Append(rxk.Text);
        RewardStr.Append("</rxk>");

        RewardStr.Append("<s>");
        RewardStr.Append(rxk.Text);
        RewardStr.Append("</s>");

        RewardStr.Append("<ltk>");
        RewardStr.Append(ltk.Text);
        RewardStr.Append("</ltk>");

        RewardStr.Append("<x>");
        RewardStr.Append(ltk.Text);
        RewardStr.Append("</x>");

        RewardStr.Append("<UNICOM >");
        RewardStr.Append(ltk.Text);
        RewardStr.Append("</UNICOM >");

        RewardStr.Append("<sxk>");
        RewardStr.Append(qgsk.Text);
        RewardStr.Append("</sxk>");

        RewardStr.Append("<wyk>");
        RewardStr.Append(wyk.Text);
        RewardStr.Append("</wyk>");

        RewardStr.Append("<m>");
        RewardStr.Append(wyk.Text);
        RewardStr.Append("</m>");

        RewardStr.Append("<y>");
        RewardStr.Append(y.Text);
        RewardStr.Append("</y>");

        RewardStr.Append("<YPCARD>");
        RewardStr.Append(YPCARD.Text);
        RewardStr.Append("</YPCARD>");


        // The groups are wrapped in one root element: with payOnline 10 and payMove 5 the string
        // starts <xml><payOnline>10</payOnline><szx>5</szx><SZX>5</SZX><a>5</a>.
        string rxmlstr = "";
        rxmlstr += ("<xml>");
        rxmlstr += (RewardStr.ToString());
        rxmlstr += ("</xml>");
        n_Game_Area.Reward = rxmlstr;

        // If the page is posted without its first load having stored this entry, the cast yields
        // null and the next line throws.
        EvreTix.Model.M_Game_Area modelGame_Area = (EvreTix.Model.M_Game_Area)this.ViewState["Game_Area"];

        n_Game_Area.GMID = modelGame_Area.GMID;
        // Rules is kept from the stored record, while the SQL text on the next line comes from the
        // form.
        n_Game_Area.Rules = modelGame_Area.Rules;
        n_Game_Area.Sqlstr = sqlTxt.Text;
        // gID is taken from the stored record so the redirect returns to the list of the game this
        // area belongs to.
        int gid = modelGame_Area.gID;

        b_Game_Area.updateGArea(n_Game_Area);
        Response.Write("<script>alert('修改成功!');location.href='AreaList.aspx?gID=" + gid.ToString() + "';</script>");
    }

    protected void back_Click(object sender, EventArgs e)
    {
        EvreTix.Model.M_Game_Area modelGame_Area = (EvreTix.Model.M_Game_Area)this.ViewState["Game_Area"];
        // Leaves without saving; the target list again comes from the ViewState copy's gID.
        Response.Redirect("AreaList.aspx?gID=" + modelGame_Area.gID);
    }
}
