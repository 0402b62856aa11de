/*
 * Reads GM_PayList rows with caller-supplied column, filter and sort text, and inserts one payout
 * record built from M_GM_PayList.
 */
using System.Data;
using EvreTix.Common;
using EvreTix.Model;

namespace EvreTix.BLL
{
    public class B_GM_PayList
    {
        public DataTable Select_Where(string strWhere, string fields, string order)
        {
            return SqlHelper.ExecuteTable("SELECT " + fields + " FROM GM_PayList WHERE " + strWhere + (order != "" ? " ORDER BY " + order : ""));
        }

        public int GetInsert(M_GM_PayList info)
        {
            // ID is not written, so the database supplies it; bank fields default to empty strings
            // in the model. Returns rows inserted.
            return SqlHelper.ExecuteNonQuery("INSERT INTO GM_PayList (userID, userName, payMoney, payTime, payRemark, BankName, BankNumber, BankUserName) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                info.userID, info.userName, info.payMoney, info.payTime, info.payRemark, info.BankName, info.BankNumber, info.BankUserName);
        }
    }
}
