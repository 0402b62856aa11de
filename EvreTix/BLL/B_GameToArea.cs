/*
 * Deletes one GM_GameToArea row by ID and reports success or failure as a message string.
 */
using EvreTix.Common;

namespace EvreTix.BLL
{
    public class B_GameToArea
    {
        public string delGameToArea(int ID)
        {
            return SqlHelper.ExecuteNonQuery("DELETE FROM GM_GameToArea WHERE ID=@p0", ID) > 0 ? "删除成功" : "删除失败";
        }
    }
}
