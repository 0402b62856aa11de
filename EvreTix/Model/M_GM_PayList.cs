/*
 * One GM_PayList payout record, inserted by B_GM_PayList.
 */
namespace EvreTix.Model
{
    public class M_GM_PayList
    {
        public int ID { get; set; }
        public int userID { get; set; }
        public string userName { get; set; }
        public double payMoney { get; set; }
        public System.DateTime payTime { get; set; }
        public string payRemark { get; set; }
        /// <summary>
        /// Bank fields start empty, so an insert without bank details stores empty strings, not
        /// nulls.
        /// </summary>
        public string BankName { get; set; } = "";
        public string BankNumber { get; set; } = "";
        public string BankUserName { get; set; } = "";
    }
}
