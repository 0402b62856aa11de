/*
 * Reads user groups from UserGroups, either one by ID into M_Group or the full list sorted by
 * GroupID.
 */
using System.Data;
using EvreTix.Common;
using EvreTix.Model;

namespace EvreTix.BLL
{
    public class B_Group
    {
        public M_Group GetByID(int GroupID)
        {
            // On a miss the group keeps GroupID 0 and an empty GroupName.
            M_Group group = new M_Group();
            DataTable dt = SqlHelper.ExecuteTable("SELECT GroupID, GroupName FROM UserGroups WHERE GroupID=@p0", GroupID);
            if (dt.Rows.Count > 0)
            {
                group.GroupID = DataConverter.CLng(dt.Rows[0]["GroupID"]);
                group.GroupName = dt.Rows[0]["GroupName"].ToString();
            }
            return group;
        }

        public DataTable GetGroupList()
        {
            return SqlHelper.ExecuteTable("SELECT GroupID, GroupName FROM UserGroups ORDER BY GroupID");
        }
    }
}
