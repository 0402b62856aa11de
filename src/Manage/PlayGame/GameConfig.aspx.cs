/*
 * Edits one set of rule values (isopen, ratio, doff, unit, distance, type, degree and money),
 * stored as child elements of a GameConfig root. With an areaid in the query it edits that game
 * area's Rules column; without one it edits the global GameConfig.config file. When an area has no
 * rules of its own, its form starts from the global values. The area id is kept in ViewState on
 * the first request so that submit_Click knows which target to write, and submit_Click then writes
 * an alert script that returns to GameConfig.aspx or to the area list of the area's game.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Xml;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Model;
using System.Data.SqlClient;


public partial class manage_playgame_GameConfig : System.Web.UI.Page
{
    /// <summary>
    /// Used both to load the area when the page opens and to save its rules on submit.
    /// </summary>
    B_Game_Area gmar = new B_Game_Area();
    protected void Page_Load(object sender, EventArgs e)
    {
        function.AccessRule();
        B_Admin badmin = new B_Admin();
        badmin.CheckIsLogin();
        if (!IsPostBack)
        {
            if (Request.QueryString["areaid"] != null)
            {
                int areaid = DataConverter.CLng(Request.QueryString["areaid"]);
                // Kept across postbacks; if no areaid was given, ViewState stays empty and submit
                // writes the global file.
                this.ViewState["Areaid"] = areaid;
                M_Game_Area area = gmar.searchGArea(areaid);
                // The label shows the area name followed by the rule title.
                Label1.Text = area.AreaName + "掉单规则";
                string xmlconent = area.Rules;
                // An area with empty Rules is filled from the global file, so saving it gives the
                // area its own copy of those values.
                if (xmlconent != "")
                {
                    isopen.SelectedValue = this.GetSingleNodefordb(xmlconent, "isopen");
                    ratio.Text = this.GetSingleNodefordb(xmlconent, "ratio");
                    doff.Text = this.GetSingleNodefordb(xmlconent, "doff");
                    unit.Text = this.GetSingleNodefordb(xmlconent, "unit");
                    distance.Text = this.GetSingleNodefordb(xmlconent, "distance");
                    type.Text = this.GetSingleNodefordb(xmlconent, "type");
                    degree.Text = this.GetSingleNodefordb(xmlconent, "degree");
                    money.Text = this.GetSingleNodefordb(xmlconent, "money");
                }
                else
                {
                    isopen.SelectedValue = this.GetSingleNode("isopen");
                    ratio.Text = this.GetSingleNode("ratio");
                    doff.Text = this.GetSingleNode("doff");
                    unit.Text = this.GetSingleNode("unit");
                    distance.Text = this.GetSingleNode("distance");
                    type.Text = this.GetSingleNode("type");
                    degree.Text = this.GetSingleNode("degree");
                    money.Text = this.GetSingleNode("money");
                }

            }
            else 
            {
                // Without an areaid the page edits the global rule set, and the label says so.
                Label1.Text = "全局掉单规则";
                isopen.SelectedValue = this.GetSingleNode("isopen");
                ratio.Text = this.GetSingleNode("ratio");
                doff.Text = this.GetSingleNode("doff");
                unit.Text = this.GetSingleNode("unit");
                distance.Text = this.GetSingleNode("distance");
                type.Text = this.GetSingleNode("type");
                degree.Text = this.GetSingleNode("degree");
                money.Text = this.GetSingleNode("money");
            }

        }
    }

    /// <summary>
    /// Reads one value from the global file; any read or parse failure, or a missing node, returns
    /// "".
    /// </summary>
    private string GetSingleNode(string Nodetree)
    {
        try
        {
            string xmlfile = Server.MapPath("../../config/GameConfig.config");
            string xmlconent = FileSystemObject.ReadFile(xmlfile);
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

    /// <summary>
    /// Reads one value from XML passed in as a string. Empty input, any parse failure or a missing
    /// node gives "".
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

    protected void submit_Click(object sender, EventArgs e)
    {
        string areaid = "";
        if (this.ViewState["Areaid"] != null)
        {
            areaid = this.ViewState["Areaid"].ToString();
        }
        // An empty areaid means the page was opened without one, so the global file is rewritten.
        if (areaid == "")
        {
            string xmlfile = Server.MapPath("../../config/GameConfig.config");
            StringBuilder xmlconent = new StringBuilder();
            // The element names and their order match the names the load path reads back with
            // GetSingleNode and GetSingleNodefordb.
            xmlconent.Append("<GameConfig>");
            xmlconent.Append("<isopen>");
            xmlconent.Append(isopen.SelectedValue); xmlconent.Append("</isopen>");
            xmlconent.Append("<ratio>");
            xmlconent.Append(ratio.Text); xmlconent.Append("</ratio>");
            xmlconent.Append("<doff>");
            xmlconent.Append(doff.Text); xmlconent.Append("</doff>");
            xmlconent.Append("<unit>");
            xmlconent.Append(unit.SelectedValue); xmlconent.Append("</unit>");
            xmlconent.Append("<distance>");
            xmlconent.Append(distance.Text); xmlconent.Append("</distance>");
            xmlconent.Append("<type>");
            xmlconent.Append(type.SelectedValue); xmlconent.Append("</type>");
            xmlconent.Append("<degree>");
            xmlconent.Append(degree.Text); xmlconent.Append("</degree>");
            xmlconent.Append("<money>");
            xmlconent.Append(money.Text); xmlconent.Append("</money>");
            xmlconent.Append("</GameConfig>");
            // Replaces the whole global file with the rebuilt XML.
            FileSystemObject.WriteFile(xmlfile, xmlconent.ToString());
            Response.Write("<script language=\"javascript\">alert('更新成功');location.href='GameConfig.aspx';</script>");
            // Ends the response right after the alert script, so page processing stops and the
            // script's location change reloads the page.
            Response.End();
        }
        else
        {
            StringBuilder xmlconent = new StringBuilder();
            xmlconent.Append("<GameConfig>");
            xmlconent.Append("<isopen>");
            xmlconent.Append(isopen.SelectedValue); xmlconent.Append("</isopen>");
            xmlconent.Append("<ratio>");
            xmlconent.Append(ratio.Text); xmlconent.Append("</ratio>");
            xmlconent.Append("<doff>");
            xmlconent.Append(doff.Text); xmlconent.Append("</doff>");
            xmlconent.Append("<unit>");
            xmlconent.Append(unit.SelectedValue); xmlconent.Append("</unit>");
            xmlconent.Append("<distance>");
            xmlconent.Append(distance.Text); xmlconent.Append("</distance>");
            xmlconent.Append("<type>");
            xmlconent.Append(type.SelectedValue); xmlconent.Append("</type>");
            xmlconent.Append("<degree>");
            xmlconent.Append(degree.Text); xmlconent.Append("</degree>");
            xmlconent.Append("<money>");
            xmlconent.Append(money.Text); xmlconent.Append("</money>");
            xmlconent.Append("</GameConfig>");

            // Loads the area again by its stored id, replaces only its Rules, and keeps gID for
            // the redirect that follows.
            int areaid_int = DataConverter.CLng(areaid);
            M_Game_Area area = gmar.searchGArea(areaid_int);
            area.Rules = xmlconent.ToString();
            string Gameid = area.gID.ToString();
            gmar.updateGArea(area);
            // After saving, the script returns to the area list filtered by the area's game id.
            Response.Write("<script language=\"javascript\">alert('更新成功');location.href='AreaList.aspx?gID=" + Gameid + "';</script>");
            Response.End();
        }
    }
}
