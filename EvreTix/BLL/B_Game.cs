/*
 * Lists, adds and deletes games in GM_Game, and looks up a game name by ID. The delete reports its
 * outcome as a success or failure message string instead of a row count.
 */
using System.Data;
using EvreTix.Common;
using EvreTix.Model;

namespace EvreTix.BLL
{
    public class B_Game
    {
        public DataTable searchAllGame()
        {
            return SqlHelper.ExecuteTable("SELECT * FROM GM_Game ORDER BY ID DESC");
        }

        public string deleGame(int ID)
        {
            // Any deleted row yields the success message; an ID with no row yields the failure
            // message.
            return SqlHelper.ExecuteNonQuery("DELETE FROM GM_Game WHERE ID=@p0", ID) > 0 ? "删除成功" : "删除失败";
        }

        public void addGame(M_Game game)
        {
            // Condition is wrapped in backticks because it is a reserved word in MySQL; the ID
            // column is left to the database.
            SqlHelper.ExecuteNonQuery("INSERT INTO GM_Game (gameName, gameComy, gTabName, pointPart, search, GMID, Infiled, InOther, namefiled, searchTable, ChargeIndex, DataBase1, DataBasetxt, PointMax, `Condition`, status, Sqlstr, Doff) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17)",
                game.gameName, game.gameComy, game.gTabName, game.pointPart, game.search, game.GMID, game.Infiled, game.InOther, game.namefiled, game.searchTable,
                game.ChargeIndex, game.DataBase1, game.DataBasetxt, game.PointMax, game.Condition, game.status, game.Sqlstr, game.Doff);
        }

        public string getGameNameBygID(int gID)
        {
            DataTable dt = SqlHelper.ExecuteTable("SELECT gameName FROM GM_Game WHERE ID=@p0", gID);
            // Returns an empty string when no game has this ID.
            return dt.Rows.Count > 0 ? dt.Rows[0]["gameName"].ToString() : "";
        }
    }
}
