/*
 * Holds the columns of one GM_Game row that B_Game.addGame inserts; ID is not inserted.
 */
namespace EvreTix.Model
{
    public class M_Game
    {
        public int ID { get; set; }
        public string gameName { get; set; }
        public string gameComy { get; set; }
        public string gTabName { get; set; }
        public string pointPart { get; set; }
        public string search { get; set; }
        /// <summary>
        /// GMID is a string here, while the area and order models store GMID as an int.
        /// </summary>
        public string GMID { get; set; }
        public string Infiled { get; set; }
        public int InOther { get; set; }
        public string namefiled { get; set; }
        public string searchTable { get; set; }
        public string ChargeIndex { get; set; }
        public string DataBase1 { get; set; }
        public string DataBasetxt { get; set; }
        public int PointMax { get; set; }
        public int Condition { get; set; }
        public string status { get; set; }
        public string Sqlstr { get; set; }
        public int Doff { get; set; }
    }
}
