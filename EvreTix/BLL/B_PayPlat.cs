/*
 * Manages payment platforms in PayPlat, where the OrderID column sets the order of every listing.
 * Add appends a platform after the highest OrderID. MovePre and MoveNext pass a neighbour query to
 * Swap, which trades OrderID values between a platform and the nearest one before or after it.
 * SetDefault clears IsDefault on all other rows. GetPayPlatByid also feeds Swap, and the empty
 * object it returns, with PayPlatID 0, marks a missing platform.
 */
using System.Data;
using EvreTix.Common;
using EvreTix.Model;

namespace EvreTix.BLL
{
    public class B_PayPlat
    {
        public DataTable GetPayPlatListAll()
        {
            return SqlHelper.ExecuteTable("SELECT * FROM PayPlat ORDER BY OrderID");
        }

        public DataTable GetPayPlatByClassid(int PayClass)
        {
            return SqlHelper.ExecuteTable("SELECT * FROM PayPlat WHERE PayClass=@p0 ORDER BY OrderID", PayClass);
        }

        /// <summary>
        /// 取支付平台，不存在时返回空对象
        /// </summary>
        public M_PayPlat GetPayPlatByid(int PayPlatID)
        {
            M_PayPlat plat = new M_PayPlat();
            DataTable dt = SqlHelper.ExecuteTable("SELECT * FROM PayPlat WHERE PayPlatID=@p0", PayPlatID);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                plat.PayPlatID = DataConverter.CLng(dr["PayPlatID"]);
                plat.PayPlatName = dr["PayPlatName"].ToString();
                plat.PayClass = DataConverter.CLng(dr["PayClass"]);
                plat.Rate = DataConverter.CDouble(dr["Rate"]);
                plat.OrderID = DataConverter.CLng(dr["OrderID"]);
                // The flags are read through their text form, so "True", "true" or "1" read as
                // true and anything else as false.
                plat.IsDefault = DataConverter.CBool(dr["IsDefault"].ToString());
                plat.IsDisabled = DataConverter.CBool(dr["IsDisabled"].ToString());
                plat.PayGroup = dr["PayGroup"].ToString();
            }
            return plat;
        }

        /// <summary>
        /// 添加支付平台，排在最后
        /// </summary>
        public int Add(M_PayPlat plat)
        {
            // OrderID is computed in the same statement as one more than the current maximum; on
            // an empty table COALESCE gives 0, so the first platform gets 1, and with a maximum of
            // 5 the new one gets 6.
            return SqlHelper.ExecuteNonQuery("INSERT INTO PayPlat (PayPlatName, PayClass, Rate, OrderID, IsDefault, IsDisabled, PayGroup) SELECT @p0, @p1, @p2, COALESCE(MAX(OrderID), 0) + 1, @p3, @p4, @p5 FROM PayPlat",
                plat.PayPlatName, plat.PayClass, plat.Rate, plat.IsDefault, plat.IsDisabled, plat.PayGroup);
        }

        public int Update(M_PayPlat plat)
        {
            // OrderID is written too, so pass the value read earlier or the listing order changes.
            return SqlHelper.ExecuteNonQuery("UPDATE PayPlat SET PayPlatName=@p0, PayClass=@p1, Rate=@p2, OrderID=@p3, IsDefault=@p4, IsDisabled=@p5, PayGroup=@p6 WHERE PayPlatID=@p7",
                plat.PayPlatName, plat.PayClass, plat.Rate, plat.OrderID, plat.IsDefault, plat.IsDisabled, plat.PayGroup, plat.PayPlatID);
        }

        /// <summary>
        /// 设为唯一的默认支付平台
        /// </summary>
        public int SetDefault(int PayPlatID)
        {
            // PayPlatID=@p0 evaluates to 1 for the chosen row and 0 for all others, so one pass
            // sets and clears the flag; an unknown ID leaves no default at all.
            return SqlHelper.ExecuteNonQuery("UPDATE PayPlat SET IsDefault=(PayPlatID=@p0)", PayPlatID);
        }

        public void MovePre(int PayPlatID)
        {
            // The neighbour is the row with the largest OrderID below the current one.
            Swap(PayPlatID, "SELECT * FROM PayPlat WHERE OrderID<@p0 ORDER BY OrderID DESC LIMIT 1");
        }

        public void MoveNext(int PayPlatID)
        {
            // The neighbour is the row with the smallest OrderID above the current one.
            Swap(PayPlatID, "SELECT * FROM PayPlat WHERE OrderID>@p0 ORDER BY OrderID LIMIT 1");
        }

        /// <summary>
        /// 与相邻的支付平台交换排序，已在两端时不动
        /// </summary>
        private void Swap(int PayPlatID, string neighbourSql)
        {
            M_PayPlat plat = GetPayPlatByid(PayPlatID);
            // The neighbour query runs before the existence check; a missing platform has OrderID
            // 0.
            DataTable dt = SqlHelper.ExecuteTable(neighbourSql, plat.OrderID);
            if (plat.PayPlatID == 0 || dt.Rows.Count == 0)
            {
                return;
            }
            // Example: platform A at OrderID 3 and neighbour B at 2 become A at 2 and B at 3.
            SqlHelper.ExecuteNonQuery("UPDATE PayPlat SET OrderID=@p0 WHERE PayPlatID=@p1", dt.Rows[0]["OrderID"], PayPlatID);
            SqlHelper.ExecuteNonQuery("UPDATE PayPlat SET OrderID=@p0 WHERE PayPlatID=@p1", plat.OrderID, dt.Rows[0]["PayPlatID"]);
        }

        public int DeleteByID(int PayPlatID)
        {
            // Returns rows deleted; the remaining OrderID values keep the gap.
            return SqlHelper.ExecuteNonQuery("DELETE FROM PayPlat WHERE PayPlatID=@p0", PayPlatID);
        }
    }
}
