/*
 * One GM_Game_Area row as read and updated by B_Game_Area; marked Serializable so the standard
 * serializers accept it.
 */
namespace EvreTix.Model
{
    [System.Serializable]
    public class M_Game_Area
    {
        public int ID { get; set; }
        public int gID { get; set; }
        /// <summary>
        /// String properties default to empty, so an unfilled instance carries no null text.
        /// </summary>
        public string AreaName { get; set; } = "";
        public string ServerIP { get; set; } = "";
        public string CommPort { get; set; } = "";
        public string CommPwd { get; set; } = "";
        public int ExchangeScale { get; set; }
        public string coinName { get; set; } = "";
        public int Condition { get; set; }
        public int PointMax { get; set; }
        public string Reward { get; set; } = "";
        public int GMID { get; set; }
        public string Rules { get; set; } = "";
        public string Sqlstr { get; set; } = "";
    }
}
