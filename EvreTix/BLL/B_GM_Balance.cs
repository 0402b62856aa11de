/*
 * Reads GM_Balance rows, pasting the caller's column list, filter and optional sort text into one
 * SELECT.
 */
using System.Data;
using EvreTix.Common;

namespace EvreTix.BLL
{
    public class B_GM_Balance
    {
        public DataTable Select_Where(string strWhere, string fields, string order)
        {
            return SqlHelper.ExecuteTable("SELECT " + fields + " FROM GM_Balance WHERE " + strWhere + (order != "" ? " ORDER BY " + order : ""));
        }
    }
}
