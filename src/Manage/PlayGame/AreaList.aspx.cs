/*
 * Lists one game's areas. After the access and login checks, the first load reads gID from the
 * query string, shows the game's name and binds that game's areas to the grid.
 */
using System;
using EvreTix.BLL;
using EvreTix.Common;

public partial class manage_playgame_AreaList : System.Web.UI.Page
{
    B_Game_Area b_Game_Area = new B_Game_Area();
    protected void Page_Load(object sender, EventArgs e)
    {
        function.AccessRule();
        B_Admin badmin = new B_Admin();
        badmin.CheckIsLogin();
        if (!IsPostBack)
        {
            int gID = DataConverter.CLng(Request.QueryString["gID"]);
            gameName.Text = new B_Game().getGameNameBygID(gID);
            gvArea.DataSource = b_Game_Area.searchGAreaBygID(gID);
            gvArea.DataBind();
        }
    }
}
