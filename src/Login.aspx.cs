/*
 * Login page. It applies the access rule on every request. On the button click it requires both
 * fields, signs in through B_Admin and redirects.
 */
using System;
using EvreTix.BLL;
using EvreTix.Common;

public partial class manage_Login : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        function.AccessRule();
    }

    protected void btnLogin_Click(object sender, EventArgs e)
    {
        if (txtName.Text.Trim() == "" || txtPassword.Text == "")
        {
            Response.Write("<script>alert('请输入用户名和密码！');</script>");
            return;
        }
        if (!new B_Admin().Login(txtName.Text.Trim(), txtPassword.Text))
        {
            Response.Write("<script>alert('用户名或密码错误！');</script>");
            return;
        }
        string returnUrl = Request.QueryString["ReturnUrl"];
        // ReturnUrl is followed only when it starts with a single "/" that is not followed by "/"
        // or "\". A null or any other value goes to the game management page instead.
        bool local = returnUrl != null && returnUrl.StartsWith("/") && !returnUrl.StartsWith("//") && !returnUrl.StartsWith("/\\");
        Response.Redirect(local ? returnUrl : "~/Manage/PlayGame/GameManage.aspx");
    }
}
