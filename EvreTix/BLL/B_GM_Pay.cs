/*
 * Reads, updates and deletes GM_Pay order rows through SqlHelper, and maps a single row onto
 * M_GM_Pay by ID. Filtered reads and deletes paste raw SQL text from the caller into the query,
 * while the by-ID read and the update bind their values as numbered @p parameters. GetSelect and
 * GetUpdate work as a pair: a record fetched, edited and passed back is written over the row with
 * the same ID.
 */
using System;
using System.Data;
using EvreTix.Common;
using EvreTix.Model;

namespace EvreTix.BLL
{
    public class B_GM_Pay
    {
        /// <summary>
        /// strWhere must hold a condition because WHERE is always emitted; an empty order drops the
        /// ORDER BY clause.
        /// </summary>
        public DataTable Select_Where(string strWhere, string fields, string order)
        {
            return SqlHelper.ExecuteTable("SELECT " + fields + " FROM GM_Pay WHERE " + strWhere + (order != "" ? " ORDER BY " + order : ""));
        }

        /// <summary>
        /// 所有订单，strWhere 为空或以 " where" 开头
        /// </summary>
        public DataTable SelectOrder(string strWhere)
        {
            // Results come newest first by descending ID.
            return SqlHelper.ExecuteTable("SELECT * FROM GM_Pay" + strWhere + " ORDER BY ID DESC");
        }

        public M_GM_Pay GetSelect(int ID)
        {
            // When no row matches, this default object is returned with ID 0, so callers can test
            // ID to detect a miss.
            M_GM_Pay pay = new M_GM_Pay();
            DataTable dt = SqlHelper.ExecuteTable("SELECT * FROM GM_Pay WHERE ID=@p0", ID);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                pay.ID = DataConverter.CLng(dr["ID"]);
                pay.PaymentNum = dr["PaymentNum"].ToString();
                pay.GameUser = dr["GameUser"].ToString();
                pay.CardNum = dr["CardNum"].ToString();
                pay.PayMoney = DataConverter.CDouble(dr["PayMoney"]);
                // Unlike the DataConverter calls, which fall back to 0, Convert.ToDateTime throws
                // if PayTime is DBNull.
                pay.PayTime = Convert.ToDateTime(dr["PayTime"]);
                pay.Status = DataConverter.CLng(dr["Status"]);
                pay.IsSend = DataConverter.CLng(dr["IsSend"]);
                pay.IsChange = DataConverter.CLng(dr["IsChange"]);
                pay.IsHidden = DataConverter.CLng(dr["IsHidden"]);
                pay.GMID = DataConverter.CLng(dr["GMID"]);
                pay.PlatID = DataConverter.CLng(dr["PlatID"]);
                pay.gID = DataConverter.CLng(dr["gID"]);
                pay.AreaID = DataConverter.CLng(dr["AreaID"]);
            }
            return pay;
        }

        /// <summary>
        /// Every column is overwritten with the object's values, so fields left unset are written
        /// as their defaults; load the row first, e.g. through GetSelect. Returns rows affected, 0
        /// when the ID is not found.
        /// </summary>
        public int GetUpdate(M_GM_Pay pay)
        {
            return SqlHelper.ExecuteNonQuery("UPDATE GM_Pay SET PaymentNum=@p0, GameUser=@p1, CardNum=@p2, PayMoney=@p3, PayTime=@p4, Status=@p5, IsSend=@p6, IsChange=@p7, IsHidden=@p8, GMID=@p9, PlatID=@p10, gID=@p11, AreaID=@p12 WHERE ID=@p13",
                pay.PaymentNum, pay.GameUser, pay.CardNum, pay.PayMoney, pay.PayTime, pay.Status, pay.IsSend, pay.IsChange, pay.IsHidden, pay.GMID, pay.PlatID, pay.gID, pay.AreaID, pay.ID);
        }

        public int Delete_Where(string strWhere)
        {
            // Returns the number of rows deleted.
            return SqlHelper.ExecuteNonQuery("DELETE FROM GM_Pay WHERE " + strWhere);
        }
    }
}
