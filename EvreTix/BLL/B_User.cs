/*
 * Looks up a user in Users by ID or by name; both queries feed GetUser, which maps the first row
 * onto M_UserInfo.
 */
using System.Data;
using EvreTix.Common;
using EvreTix.Model;

namespace EvreTix.BLL
{
    public class B_User
    {
        public M_UserInfo GetUserByUserID(int UserID)
        {
            return GetUser(SqlHelper.ExecuteTable("SELECT UserID, UserName FROM Users WHERE UserID=@p0", UserID));
        }

        public M_UserInfo GetUserByName(string UserName)
        {
            return GetUser(SqlHelper.ExecuteTable("SELECT UserID, UserName FROM Users WHERE UserName=@p0", UserName));
        }

        private M_UserInfo GetUser(DataTable dt)
        {
            // With no matching row the object keeps its defaults, so a UserID of 0 marks a miss.
            M_UserInfo user = new M_UserInfo();
            if (dt.Rows.Count > 0)
            {
                user.UserID = DataConverter.CLng(dt.Rows[0]["UserID"]);
                user.UserName = dt.Rows[0]["UserName"].ToString();
            }
            return user;
        }
    }
}
