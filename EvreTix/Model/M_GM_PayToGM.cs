/*
 * One GM_PayToGM row as read and rewritten by B_GM_PayToGM, with both money amounts as doubles.
 */
namespace EvreTix.Model
{
    public class M_GM_PayToGM
    {
        public int ID { get; set; }
        public int userID { get; set; }
        public string userName { get; set; }
        public double nonemoney { get; set; }
        public double almoney { get; set; }
        public System.DateTime payTime { get; set; }
    }
}
