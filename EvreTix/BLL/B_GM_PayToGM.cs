/*
 * Data access for GM_PayToGM: free-form filtered reads, a full listing, and a fetch/update pair
 * that maps one row by ID onto M_GM_PayToGM.
 */
using System;
using System.Data;
using EvreTix.Common;
using EvreTix.Model;

namespace EvreTix.BLL
{
    public class B_GM_PayToGM
    {
        public DataTable Select_Where(string strWhere, string fields, string order)
        {
            // strWhere must hold a condition since WHERE is always emitted; an empty order drops
            // ORDER BY.
            return SqlHelper.ExecuteTable("SELECT " + fields + " FROM GM_PayToGM WHERE " + strWhere + (order != "" ? " ORDER BY " + order : ""));
        }

        public DataTable Select_All()
        {
            // Newest records first by descending ID.
            return SqlHelper.ExecuteTable("SELECT * FROM GM_PayToGM ORDER BY ID DESC");
        }

        public M_GM_PayToGM GetSelect(int ID)
        {
            // Returned unchanged, with ID 0, when no row has this ID.
            M_GM_PayToGM info = new M_GM_PayToGM();
            DataTable dt = SqlHelper.ExecuteTable("SELECT * FROM GM_PayToGM WHERE ID=@p0", ID);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                info.ID = DataConverter.CLng(dr["ID"]);
                info.userID = DataConverter.CLng(dr["userID"]);
                info.userName = dr["userName"].ToString();
                info.nonemoney = DataConverter.CDouble(dr["nonemoney"]);
                info.almoney = DataConverter.CDouble(dr["almoney"]);
                // A DBNull payTime makes Convert.ToDateTime throw instead of defaulting.
                info.payTime = Convert.ToDateTime(dr["payTime"]);
            }
            return info;
        }

        public int GetUpdate(M_GM_PayToGM info)
        {
            // Rewrites all five data columns of the row with this ID; returns rows affected.
            return SqlHelper.ExecuteNonQuery("UPDATE GM_PayToGM SET userID=@p0, userName=@p1, nonemoney=@p2, almoney=@p3, payTime=@p4 WHERE ID=@p5",
                info.userID, info.userName, info.nonemoney, info.almoney, info.payTime, info.ID);
        }
    }
}
