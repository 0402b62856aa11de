/*
 * Integration tests for the game-area pages, run against the live site and database through the
 * Site helpers. They cover the area list, the area edit page, and the per-area and global rule
 * pages. Each test inserts its own rows with marked names (J3, J4, J5) and deletes them in a
 * finally block. The global-rules test also puts back the config file it rewrites.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using static EvreTix.Tests.Site;

namespace EvreTix.Tests
{
    public class AreaTests
    {
        /// <summary>
        /// Builds reward XML with one element per listed key, each holding 1, so saved values can
        /// be told apart from the starting ones.
        /// </summary>
        static readonly string Reward = "<xml>" + string.Concat("payOnline szx sdk ztk jwk qqb jyk wmk shk msk zfk w517 rxk ltk sxk wyk y YPCARD".Split(' ').Select(k => $"<{k}>1</{k}>")) + "</xml>";

        /// <summary>
        /// Every test area gets ExchangeScale 10 and GMID 7. The edit test checks that GMID is
        /// still 7 after a save.
        /// </summary>
        static int AddArea(int gID, string name, string rules = "") =>
            Insert("INSERT INTO GM_Game_Area (gID, AreaName, ExchangeScale, Reward, GMID, Rules, Sqlstr) VALUES (@p0, @p1, 10, @p2, 7, @p3, 'sql')", gID, name, Reward, rules);

        [Fact]
        public async Task AreaListShowsTheGamesAreasAndNoOthers()
        {
            // Two games are needed: the second game's area proves that the list filters by gID.
            int game = Insert("INSERT INTO GM_Game (gameName) VALUES ('测试游戏J3')"), other = Insert("INSERT INTO GM_Game (gameName) VALUES ('其他游戏J3')");
            int area = AddArea(game, "一区J3"), otherArea = AddArea(other, "二区J3");
            try
            {
                string html = await (await SignIn()).GetStringAsync(PlayGame + "AreaList.aspx?gID=" + game);
                Assert.Contains("测试游戏J3", html);
                Assert.Contains("一区J3", html);
                Assert.Contains("updateGM.aspx?ID=" + area, html);
                Assert.Contains("GameConfig.aspx?areaid=" + area, html);
                Assert.DoesNotContain("二区J3", html);
            }
            finally { Exec("DELETE FROM GM_Game WHERE ID IN (@p0, @p1); DELETE FROM GM_Game_Area WHERE ID IN (@p2, @p3)", game, other, area, otherArea); }
        }

        [Fact]
        public async Task EditingAnAreaSavesItsFieldsAndRewards_AndKeepsGameGmAndRules()
        {
            int area = AddArea(42, "一区J4", "<GameConfig><isopen>open</isopen></GameConfig>");
            try
            {
                var client = await SignIn();
                // The field posted as wyqk is stored in Reward as w517 and is shown again under
                // the name wyqk. The field wyk keeps its own name in both places.
                var saved = await PostBack(client, PlayGame + "updateGM.aspx?ID=" + area, ("areaName", "新一区J4"), ("exchangeScale", "20"), ("PointMax", "5000"),
                    ("payOnline", "5"), ("wyqk", "6"), ("wyk", "8"), ("sqlTxt", "new sql"), ("updateBT", "修改"));
                Assert.Contains("AreaList.aspx?gID=42", saved.Html);
                // gID, GMID and Rules are not on the form, so they must come through the save
                // unchanged.
                Assert.Equal("新一区J4|20|5000|new sql|42|7|<GameConfig><isopen>open</isopen></GameConfig>",
                    Scalar("SELECT CONCAT_WS('|', AreaName, ExchangeScale, PointMax, Sqlstr, gID, GMID, Rules) FROM GM_Game_Area WHERE ID=@p0", area));
                string reward = (string)Scalar("SELECT Reward FROM GM_Game_Area WHERE ID=@p0", area);
                Assert.Contains("<payOnline>5</payOnline>", reward);
                Assert.Contains("<w517>6</w517>", reward);

                string reopened = await client.GetStringAsync(PlayGame + "updateGM.aspx?ID=" + area);
                Assert.Contains("value=\"8\" name=\"wyk\"", reopened);
                Assert.Contains("value=\"6\" name=\"wyqk\"", reopened);
            }
            finally { Exec("DELETE FROM GM_Game_Area WHERE ID=@p0", area); }
        }

        [Fact]
        public async Task AnAreasRulesAreSavedAndShownAgain_AndAnAreaWithoutRulesShowsTheGlobalOnes()
        {
            int area = AddArea(43, "一区J5");
            try
            {
                var client = await SignIn();
                // An area without Rules of its own shows the shared config file's values. The
                // expected ratio is therefore read from that file rather than fixed here.
                string global = File.ReadAllText(RepoFile("src/config/GameConfig.config"));
                string ratio = System.Text.RegularExpressions.Regex.Match(global, "<ratio>(.*)</ratio>").Groups[1].Value;
                Assert.Contains("value=\"" + ratio + "\" name=\"ratio\"", await client.GetStringAsync(PlayGame + "GameConfig.aspx?areaid=" + area));

                var saved = await PostBack(client, PlayGame + "GameConfig.aspx?areaid=" + area, ("isopen", "open"), ("ratio", "77"), ("unit", "day"), ("submit", "保存"));
                Assert.Contains("AreaList.aspx?gID=43", saved.Html);
                string rules = (string)Scalar("SELECT Rules FROM GM_Game_Area WHERE ID=@p0", area);
                // The saved rules keep the posted fields in form order, with isopen directly
                // before ratio.
                Assert.Contains("<isopen>open</isopen><ratio>77</ratio>", rules);
                Assert.Contains("<unit>day</unit>", rules);

                string shown = await client.GetStringAsync(PlayGame + "GameConfig.aspx?areaid=" + area);
                Assert.Contains("value=\"77\" name=\"ratio\"", shown);
                Assert.Matches("<option selected=\"selected\" value=\"day\">", shown);
            }
            finally { Exec("DELETE FROM GM_Game_Area WHERE ID=@p0", area); }
        }

        [Fact]
        public async Task SavingTheGlobalRulesRewritesTheFile()
        {
            // The file's text is kept so the finally block can write it back for the other tests.
            string file = RepoFile("src/config/GameConfig.config"), before = File.ReadAllText(file);
            try
            {
                // Without areaid, the page edits the shared config file instead of a database row.
                await PostBack(await SignIn(), PlayGame + "GameConfig.aspx", ("isopen", "open"), ("ratio", "55"), ("degree", "9"), ("submit", "保存"));
                string after = File.ReadAllText(file);
                Assert.Contains("<isopen>open</isopen><ratio>55</ratio>", after);
                Assert.Contains("<degree>9</degree>", after);
            }
            finally { File.WriteAllText(file, before); }
        }
    }
}
