/*
 * Reads UserBank rows, pasting caller-supplied column list, filter condition and optional sort
 * text into one SELECT.
 */
using System.Data;
using EvreTix.Common;

namespace EvreTix.BLL
{
    public class B_UserBank
    {
        public DataTable Select_Where(string strWhere, string fields, string order)
        {
            return SqlHelper.ExecuteTable("SELECT " + fields + " FROM UserBank WHERE " + strWhere + (order != "" ? " ORDER BY " + order : ""));
        }
    }
}
