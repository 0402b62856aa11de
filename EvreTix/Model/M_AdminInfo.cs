/*
 * Holds an administrator's ID, name and login key.
 */
namespace EvreTix.Model
{
    public class M_AdminInfo
    {
        public int AdminID { get; set; }
        public string AdminName { get; set; }
        public string LoginKey { get; set; }
    }
}
