/*
 * Reads and updates game server areas in GM_Game_Area: one area by ID mapped onto M_Game_Area, or
 * all areas of one game as a table. The write path is fetch, edit, then updateGArea, since the
 * update overwrites every column it names with the object's values.
 */
using System.Data;
using EvreTix.Common;
using EvreTix.Model;

namespace EvreTix.BLL
{
    public class B_Game_Area
    {
        /// <summary>
        /// 取区服，不存在时返回空对象（Rules 为 ""）
        /// </summary>
        public M_Game_Area searchGArea(int ID)
        {
            // A miss leaves ID at 0, which callers can check.
            M_Game_Area area = new M_Game_Area();
            DataTable dt = SqlHelper.ExecuteTable("SELECT * FROM GM_Game_Area WHERE ID=@p0", ID);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                area.ID = DataConverter.CLng(dr["ID"]);
                area.gID = DataConverter.CLng(dr["gID"]);
                area.AreaName = dr["AreaName"].ToString();
                area.ServerIP = dr["ServerIP"].ToString();
                area.CommPort = dr["CommPort"].ToString();
                area.CommPwd = dr["CommPwd"].ToString();
                area.ExchangeScale = DataConverter.CLng(dr["ExchangeScale"]);
                area.coinName = dr["coinName"].ToString();
                // Condition, PointMax and ExchangeScale fall back to 0 when the column is null or
                // not a whole number, since CLng parses the value's text.
                area.Condition = DataConverter.CLng(dr["Condition"]);
                area.PointMax = DataConverter.CLng(dr["PointMax"]);
                area.Reward = dr["Reward"].ToString();
                area.GMID = DataConverter.CLng(dr["GMID"]);
                area.Rules = dr["Rules"].ToString();
                area.Sqlstr = dr["Sqlstr"].ToString();
            }
            return area;
        }

        public DataTable searchGAreaBygID(int gID)
        {
            // Areas come back in ascending ID order; an unknown gID gives an empty table.
            return SqlHelper.ExecuteTable("SELECT * FROM GM_Game_Area WHERE gID=@p0 ORDER BY ID", gID);
        }

        /// <summary>
        /// 更新区服（不改所属游戏 gID）
        /// </summary>
        public int updateGArea(M_Game_Area area)
        {
            // Condition needs backticks as a MySQL reserved word. Returns rows affected, 0 when
            // the ID matches nothing.
            return SqlHelper.ExecuteNonQuery("UPDATE GM_Game_Area SET AreaName=@p0, ServerIP=@p1, CommPort=@p2, CommPwd=@p3, ExchangeScale=@p4, coinName=@p5, `Condition`=@p6, PointMax=@p7, Reward=@p8, GMID=@p9, Rules=@p10, Sqlstr=@p11 WHERE ID=@p12",
                area.AreaName, area.ServerIP, area.CommPort, area.CommPwd, area.ExchangeScale, area.coinName, area.Condition, area.PointMax, area.Reward, area.GMID, area.Rules, area.Sqlstr, area.ID);
        }
    }
}
