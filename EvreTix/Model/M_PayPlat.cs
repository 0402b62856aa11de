/*
 * One PayPlat row; OrderID gives its place in listings and is managed by Add and Swap in
 * B_PayPlat.
 */
namespace EvreTix.Model
{
    public class M_PayPlat
    {
        public int PayPlatID { get; set; }
        public string PayPlatName { get; set; } = "";
        public int PayClass { get; set; }
        public double Rate { get; set; }
        public int OrderID { get; set; }
        public bool IsDefault { get; set; }
        public bool IsDisabled { get; set; }
        public string PayGroup { get; set; } = "";
    }
}
