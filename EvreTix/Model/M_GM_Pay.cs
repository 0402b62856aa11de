/*
 * One GM_Pay order row as filled and written back by B_GM_Pay; flag and ID columns are integers,
 * read with 0 as fallback.
 */
namespace EvreTix.Model
{
    public class M_GM_Pay
    {
        public int ID { get; set; }
        public string PaymentNum { get; set; }
        public string GameUser { get; set; }
        public string CardNum { get; set; }
        public double PayMoney { get; set; }
        public System.DateTime PayTime { get; set; }
        public int Status { get; set; }
        public int IsSend { get; set; }
        public int IsChange { get; set; }
        public int IsHidden { get; set; }
        public int GMID { get; set; }
        public int PlatID { get; set; }
        public int gID { get; set; }
        public int AreaID { get; set; }
    }
}
