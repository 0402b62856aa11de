/*
 * Purges Payment rows whose PayTime is earlier than the given time and returns how many were
 * deleted.
 */
using System;
using EvreTix.Common;

namespace EvreTix.BLL
{
    public class B_Payment
    {
        /// <summary>
        /// 删除该时间之前的支付记录
        /// </summary>
        public int Del_Payment(DateTime time)
        {
            return SqlHelper.ExecuteNonQuery("DELETE FROM Payment WHERE PayTime<@p0", time);
        }
    }
}
