/*
 * Tests of the payment-platform pages: the row commands on PayPlatManage.aspx, the
 * one-session-per-admin rule, and AddPayPlat.aspx. Each test creates its own member group and
 * stores platforms with PayGroup in the ",id," form. Rows named 平台J12 or 平台J13 are removed in
 * finally.
 */
using System.Threading.Tasks;
using Xunit;
using static EvreTix.Tests.Site;

namespace EvreTix.Tests
{
    public class PayPlatTests
    {
        const string Manage = "AddOn/PayPlatManage.aspx";

        static int AddPlat(string name, int payClass, int order, int group) =>
            Insert("INSERT INTO PayPlat (PayPlatName, PayClass, OrderID, PayGroup) VALUES (@p0, @p1, @p2, CONCAT(',', @p3, ','))", name, payClass, order, group);

        /// <summary>
        /// Reads one column of one platform. The column name is joined into the SQL, and the tests
        /// pass only fixed names.
        /// </summary>
        static object Plat(int id, string column) => Scalar("SELECT " + column + " FROM PayPlat WHERE PayPlatID=@p0", id);

        [Fact]
        public async Task EachCommandDoesWhatItSays_AndTheDefaultPlatformsButtonsAreOff()
        {
            int group = Insert("INSERT INTO UserGroups (GroupName) VALUES ('会员组J12')");
            int p1 = AddPlat("平台J12a", 8, 9001, group), p2 = AddPlat("平台J12b", 8, 9002, group), p3 = AddPlat("平台J12c", 7, 9003, group);
            try
            {
                var client = await SignIn();
                // Each click reloads the list and posts the event target found in that row for the
                // given button, so it acts on the list as it is at that moment.
                async Task<string> Click(int id, string button)
                {
                    string html = await client.GetStringAsync(Manage);
                    return (await PostBack(client, Manage, ("__EVENTTARGET", RowTarget(html, id, button)))).Html;
                }
                Assert.Contains("会员组J12<br>", Row(await client.GetStringAsync(Manage), p1));

                // LinkButton1 toggles IsDisabled. The first click disables the row and relabels
                // the link 启用; the second click enables it again.
                Assert.Contains(">启用</a>", Row(await Click(p1, "LinkButton1"), p1));
                Assert.Equal(true, Plat(p1, "IsDisabled"));
                await Click(p1, "LinkButton1");
                Assert.Equal(false, Plat(p1, "IsDisabled"));

                // Trace from 9001, 9002, 9003. LinkButton6 on p3 swaps it with p2, giving 9001,
                // 9003, 9002. LinkButton3 on p1 swaps it with p3, giving 9002, 9003, 9001.
                // LinkButton3 on p2 leaves it at 9003.
                await Click(p3, "LinkButton6");
                Assert.Equal("9003|9002", Plat(p2, "OrderID") + "|" + Plat(p3, "OrderID"));
                await Click(p1, "LinkButton3");
                await Click(p2, "LinkButton3");
                Assert.Equal("9002|9003|9001", Plat(p1, "OrderID") + "|" + Plat(p2, "OrderID") + "|" + Plat(p3, "OrderID"));

                // Making p2 the default clears IsDefault on every other platform. It also removes
                // p2's own default and delete links, so their targets are empty.
                string afterDefault = await Click(p2, "LinkButton4");
                Assert.Equal(true, Plat(p2, "IsDefault"));
                Assert.Equal(0m, Scalar("SELECT SUM(IsDefault) FROM PayPlat WHERE PayPlatID<>@p0", p2));
                Assert.Equal("", RowTarget(afterDefault, p2, "LinkButton4"));
                Assert.Equal("", RowTarget(afterDefault, p2, "LinkButton5"));

                // The DDLPayPlat auto-postback filters the list by PayClass. None of the test rows
                // has class 5.
                var kind = await PostBack(client, Manage, ("DDLPayPlat", "7"), ("__EVENTTARGET", "DDLPayPlat"));
                Assert.Contains("平台J12c", kind.Html);
                Assert.DoesNotContain("平台J12a", kind.Html);
                var none = await PostBack(client, Manage, ("DDLPayPlat", "5"), ("__EVENTTARGET", "DDLPayPlat"));
                Assert.DoesNotContain("平台J12", none.Html);

                await Click(p3, "LinkButton5");
                Assert.Null(Plat(p3, "PayPlatID"));

                // Adds 25 class-6 rows and 20 class-5 rows. Filtering to class 6 from page 3 must
                // show page 2 with class-6 rows, not an empty page 3.
                Exec("INSERT INTO PayPlat (PayPlatName, PayClass, PayGroup) SELECT CONCAT('平台J12p', seq), IF(seq <= 25, 6, 5), CONCAT(',', @p0, ',') FROM seq_1_to_45", group);
                var fewer = await PostBack(client, Manage + "?Currentpage=3", ("DDLPayPlat", "6"), ("__EVENTTARGET", "DDLPayPlat"));
                Assert.Contains("<span id=\"Nowpage\">2</span>", fewer.Html);
                Assert.Contains("平台J12p", fewer.Html);

            }
            finally { Exec("DELETE FROM PayPlat WHERE PayPlatName LIKE '平台J12%'; DELETE FROM UserGroups WHERE GroupID=@p0", group); }
        }

        [Fact]
        public async Task ASecondSignInSendsTheFirstSessionToLogin()
        {
            var first = await SignIn();
            // The second SignIn writes a new LoginKey. The first client's next request gets the
            // alert script with the site-root login path. With its session cleared, that client's
            // following request is redirected with ReturnUrl.
            Assert.DoesNotContain("已在别处登录", await first.GetStringAsync(Manage));
            await SignIn();
            string html = await first.GetStringAsync(Manage);
            Assert.Contains("已在别处登录", html);
            Assert.Contains("location.href='/Login.aspx'", html);
            Assert.Contains("Login.aspx?ReturnUrl=", (await first.GetAsync(Manage)).RequestMessage.RequestUri.ToString());
        }

        [Fact]
        public async Task AddingAndEditingStoreTheFields_AndAnEmptyNameStoresNothing()
        {
            int group = Insert("INSERT INTO UserGroups (GroupName) VALUES ('会员组J13')");
            try
            {
                var client = await SignIn();
                string html = await client.GetStringAsync("AddOn/AddPayPlat.aspx");
                string box = System.Text.RegularExpressions.Regex.Match(html, "name=\"(cblGroup\\$\\d+)\" value=\"" + group + "\"").Groups[1].Value;
                // The checkbox name for the test group is taken from the form so the post can tick
                // it. With an empty name nothing is stored, even though a group is ticked.
                var empty = await PostBack(client, "AddOn/AddPayPlat.aspx", ("txtName", ""), (box, group.ToString()), ("btnSave", "保存"));
                Assert.Contains("请输入名称", empty.Html);
                Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM PayPlat WHERE PayGroup=CONCAT(',', @p0, ',')", group));

                var added = await PostBack(client, "AddOn/AddPayPlat.aspx", ("txtName", "平台J13"), ("DDLPayClass", "3"), ("txtRate", "2.5"), (box, group.ToString()), ("chkDisabled", "on"), ("btnSave", "保存"));
                Assert.EndsWith("PayPlatManage.aspx", added.Url);
                int id = (int)Scalar("SELECT PayPlatID FROM PayPlat WHERE PayPlatName='平台J13'");
                Assert.Equal("3|2.5|1|0|," + group + ",|1", Scalar("SELECT CONCAT_WS('|', PayClass, Rate, IsDisabled, IsDefault, PayGroup, OrderID=(SELECT MAX(OrderID) FROM PayPlat)) FROM PayPlat WHERE PayPlatID=@p0", id));

                // The class is not posted here yet still saves as 3. The unposted checkbox saves
                // IsDisabled as 0.
                await PostBack(client, "AddOn/AddPayPlat.aspx?ID=" + id, ("txtName", "平台J13改"), ("txtRate", "3"), ("chkDisabled", null), ("btnSave", "保存"));
                Assert.Equal("平台J13改|3|3|0|," + group + ",", Scalar("SELECT CONCAT_WS('|', PayPlatName, PayClass, Rate, IsDisabled, PayGroup) FROM PayPlat WHERE PayPlatID=@p0", id));
            }
            finally { Exec("DELETE FROM PayPlat WHERE PayPlatName LIKE '平台J13%'; DELETE FROM UserGroups WHERE GroupID=@p0", group); }
        }
    }
}
