/*
 * Authenticates administrators against the Admin table and allows one live session per account.
 * Login checks the name and password, writes a fresh LoginKey to the row and stores the admin in
 * the session under "Admin". CheckIsLogin sends a request without that session entry to
 * Login.aspx, with the current URL as ReturnUrl. CheckMultiLogin compares the session's key with
 * the stored one, so a later Login for the same account, which overwrites the key, ends the
 * earlier session.
 */
using System;
using System.Data;
using System.Web;
using EvreTix.Common;
using EvreTix.Model;

namespace EvreTix.BLL
{
    public class B_Admin
    {
        /// <summary>
        /// 名称和密码正确时返回管理员，否则 null
        /// </summary>
        private M_AdminInfo GetLoginAdmin(string name, string password)
        {
            // The password is hashed by the database's MD5 inside the WHERE clause, so a row
            // matches only when both the name and the hash agree. The first matching row is used.
            DataTable dt = SqlHelper.ExecuteTable("SELECT AdminID, AdminName, LoginKey FROM Admin WHERE AdminName=@p0 AND AdminPassword=MD5(@p1)", name, password);
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            M_AdminInfo info = new M_AdminInfo();
            info.AdminID = DataConverter.CLng(dt.Rows[0]["AdminID"]);
            info.AdminName = dt.Rows[0]["AdminName"].ToString();
            info.LoginKey = dt.Rows[0]["LoginKey"].ToString();
            return info;
        }

        /// <summary>
        /// 登录：写入新的登录密钥，并保存到会话
        /// </summary>
        public bool Login(string name, string password)
        {
            M_AdminInfo info = GetLoginAdmin(name, password);
            if (info == null)
            {
                return false;
            }
            // A new key of 32 hex digits without dashes replaces the stored one on every
            // successful login. Any session still holding the old key then fails CheckMultiLogin.
            info.LoginKey = Guid.NewGuid().ToString("N");
            SqlHelper.ExecuteNonQuery("UPDATE Admin SET LoginKey=@p0 WHERE AdminID=@p1", info.LoginKey, info.AdminID);
            HttpContext.Current.Session["Admin"] = info;
            return true;
        }

        public void CheckIsLogin()
        {
            HttpContext context = HttpContext.Current;
            if (context.Session["Admin"] == null)
            {
                context.Response.Redirect("~/Login.aspx?ReturnUrl=" + HttpUtility.UrlEncode(context.Request.RawUrl));
            }
        }

        /// <summary>
        /// 同一帐号在别处登录后，本会话失效
        /// </summary>
        public void CheckMultiLogin()
        {
            HttpContext context = HttpContext.Current;
            M_AdminInfo info = context.Session["Admin"] as M_AdminInfo;
            if (info == null)
            {
                return;
            }
            DataTable dt = SqlHelper.ExecuteTable("SELECT LoginKey FROM Admin WHERE AdminID=@p0", info.AdminID);
            // A missing admin row is handled like a changed key. The session is cleared, and the
            // response ends after the script that returns the browser to the login page.
            if (dt.Rows.Count == 0 || dt.Rows[0]["LoginKey"].ToString() != info.LoginKey)
            {
                context.Session.Clear();
                context.Response.Write("<script>alert('该帐号已在别处登录，请重新登录！');location.href='" + VirtualPathUtility.ToAbsolute("~/Login.aspx") + "';</script>");
                context.Response.End();
            }
        }
    }
}
