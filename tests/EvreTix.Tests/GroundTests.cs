/*
 * Tests of sign-in, the game list and adding a game, run against the live site. The first test
 * starts from a new client without a session. The other tests sign in first, and the rows they add
 * are marked J1 or J2 and removed in finally.
 */
using System.Threading.Tasks;
using Xunit;
using static EvreTix.Tests.Site;

namespace EvreTix.Tests
{
    public class GroundTests
    {
        [Fact]
        public async Task PageWithoutSignInLandsOnLogin_WrongPasswordIsRefused_RightOneReachesThePage()
        {
            var client = NewClient();
            var asked = await client.GetAsync(PlayGame + "GameManage.aspx");
            // The request ends on the login page, and its final URL, including ReturnUrl, becomes
            // the post target. A correct login then returns to the page that was asked for.
            string login = asked.RequestMessage.RequestUri.ToString();
            Assert.Contains("Login.aspx?ReturnUrl=", login);

            var wrong = await PostBack(client, login, ("txtName", "admin"), ("txtPassword", "wrong"), ("btnLogin", "登录"));
            Assert.Contains("用户名或密码错误", wrong.Html);
            Assert.Contains("Login.aspx", wrong.Url);

            var right = await PostBack(client, login, ("txtName", "admin"), ("txtPassword", "evretix"), ("btnLogin", "登录"));
            // Arriving at GameManage.aspx here shows that ReturnUrl was followed.
            Assert.EndsWith(PlayGame + "GameManage.aspx", right.Url);
            Assert.Contains("游戏管理", right.Html);
        }

        [Fact]
        public async Task GameListShowsTheGame_AndItsDeleteLinkDeletesIt()
        {
            int id = Insert("INSERT INTO GM_Game (gameName, gameComy) VALUES ('测试游戏J1', '测试公司')");
            try
            {
                var client = await SignIn();
                string html = await client.GetStringAsync(PlayGame + "GameManage.aspx");
                Assert.Contains("<td>测试游戏J1</td>", html);
                Assert.Contains("AreaList.aspx?gID=" + id, html);
                string delete = "GameManage.aspx?ID=" + id + "&delete=yes";
                Assert.Contains(delete, html);

                // A plain GET of the delete link removes the row; no confirming post is needed.
                await client.GetStringAsync(PlayGame + delete);
                Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM GM_Game WHERE ID=@p0", id));
            }
            finally { Exec("DELETE FROM GM_Game WHERE ID=@p0", id); }
        }

        [Fact]
        public async Task AddingAGameStoresWhatWasTyped()
        {
            try
            {
                var client = await SignIn();
                await PostBack(client, PlayGame + "AddGame.aspx", ("gameName", "测试游戏J2"), ("gameCom", "公司"), ("gTabName", "tab"), ("PointPart", "points"),
                    ("Infiled", "inf"), ("namefiled", "acc"), ("DataBasetxt", "db=x"), ("Sqlstr", "update x"), ("status", "close"), ("Doff", "1"), ("addBT", "添加"));
                // The posted status close is stored as 关. InOther and GMID, which are not posted,
                // are stored as 0.
                Assert.Equal("公司|tab|points|inf|acc|db=x|update x|关|1|0|0",
                    Scalar("SELECT CONCAT_WS('|', gameComy, gTabName, pointPart, Infiled, namefiled, DataBasetxt, Sqlstr, status, Doff, InOther, GMID) FROM GM_Game WHERE gameName='测试游戏J2'"));
            }
            finally { Exec("DELETE FROM GM_Game WHERE gameName='测试游戏J2'"); }
        }

        [Fact]
        public async Task TickingInOtherShowsTheFourRows()
        {
            var client = await SignIn();
            string html = await client.GetStringAsync(PlayGame + "AddGame.aspx");
            Assert.DoesNotContain("id=\"s1\"", html);

            // Posting with __EVENTTARGET set to the checkbox mimics its auto-postback. That
            // postback must reveal rows s1 to s4.
            var ticked = await PostBack(client, PlayGame + "AddGame.aspx", ("InOther", "on"), ("__EVENTTARGET", "InOther"));
            foreach (var row in new[] { "s1", "s2", "s3", "s4" })
                Assert.Contains("id=\"" + row + "\"", ticked.Html);
            Assert.Contains("帐号角色ID字段名", ticked.Html);
        }
    }
}
