/*
 * Tests of the GM settlement pages. The first test types amounts into two of three GM rows on
 * Pay.aspx, then checks the moved balances and the payout rows, which carry each user's bank
 * details. The theory runs the same name, date and paging checks on ShowPayList.aspx over
 * GM_Balance and on AllPay.aspx over GM_PayList. Rows are marked GMJ9 or GMJ10 and removed in
 * finally.
 */
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static EvreTix.Tests.Site;

namespace EvreTix.Tests
{
    public class SettlementTests
    {
        [Fact]
        public async Task PayingTwoRowsOfThreeMovesEachAmountAndWritesTwoPayoutsWithTheBank()
        {
            // Each of the three users gets one UserBank row and one account with nonemoney 100 and
            // almoney 10.
            int[] users = new int[3], accounts = new int[3];
            for (int i = 0; i < 3; i++)
            {
                users[i] = Insert("INSERT INTO Users (UserName) VALUES (@p0)", "GMJ9_" + i);
                Exec("INSERT INTO UserBank (UserID, BankName, BankNumber, BankUserName) VALUES (@p0, '工商银行', @p1, '张三')", users[i], "62220" + i);
                accounts[i] = Insert("INSERT INTO GM_PayToGM (userID, userName, nonemoney, almoney, payTime) VALUES (@p0, @p1, 100, 10, '2025-01-01')", users[i], "GMJ9_" + i);
            }
            try
            {
                var client = await SignIn();
                string html = await client.GetStringAsync("Playgame/Manage_GM/playgame/Pay.aspx");
                // Finds the amount box that follows a user's name in the page, so boxes are
                // matched to rows by name rather than by position.
                string Box(int i) => Regex.Match(html.Substring(html.IndexOf("GMJ9_" + i)), "name=\"([^\"]*TextBox1)\"").Groups[1].Value;
                // Row 1 is left empty to show that a blank box pays nothing.
                await PostBack(client, "Playgame/Manage_GM/playgame/Pay.aspx", (Box(0), "30"), (Box(2), "20.5"), ("Button1", "支付"));

                // Trace: 30 moves from nonemoney to almoney, giving 100-30=70 and 10+30=40. Row 2
                // gives 100-20.5=79.50 and 10+20.5=30.50. Row 1 keeps its amounts and payTime.
                Assert.Equal("70.00|40.00", Scalar("SELECT CONCAT_WS('|', nonemoney, almoney) FROM GM_PayToGM WHERE ID=@p0", accounts[0]));
                Assert.Equal("100.00|10.00|2025-01-01 00:00:00", Scalar("SELECT CONCAT_WS('|', nonemoney, almoney, payTime) FROM GM_PayToGM WHERE ID=@p0", accounts[1]));
                Assert.Equal("79.50|30.50", Scalar("SELECT CONCAT_WS('|', nonemoney, almoney) FROM GM_PayToGM WHERE ID=@p0", accounts[2]));
                // There is one GM_PayList row for each paid user, with the amount and the bank
                // name, number and holder taken from UserBank.
                Assert.Equal("GMJ9_0|30.00|工商银行|622200|张三,GMJ9_2|20.50|工商银行|622202|张三",
                    Scalar("SELECT GROUP_CONCAT(CONCAT_WS('|', userName, payMoney, BankName, BankNumber, BankUserName) ORDER BY userName) FROM GM_PayList WHERE userName LIKE 'GMJ9%'"));

                // The first-page link on a uid page must keep that filter, so GMJ9_0 stays out.
                string first = Regex.Match(await client.GetStringAsync("Playgame/Manage_GM/playgame/Pay.aspx?uid=" + users[1]), "<a href=([^>]*)>首页").Groups[1].Value;
                string firstPage = await client.GetStringAsync("Playgame/Manage_GM/playgame/Pay.aspx" + first);
                Assert.Contains("GMJ9_1", firstPage);
                Assert.DoesNotContain("GMJ9_0", firstPage);
            }
            finally { Exec("DELETE FROM Users WHERE UserName LIKE 'GMJ9%'; DELETE FROM UserBank WHERE BankNumber LIKE '62220%'; DELETE FROM GM_PayToGM WHERE userName LIKE 'GMJ9%'; DELETE FROM GM_PayList WHERE userName LIKE 'GMJ9%'"); }
        }

        [Theory]
        [InlineData("Playgame/ShowPayList.aspx", "GM_Balance (UserID, UserName, BalMoney, BalTime)")]
        [InlineData(PlayGame + "AllPay.aspx", "GM_PayList (userID, userName, payMoney, payTime)")]
        public async Task TheNameAndTheDateRangeEachNarrowTheRecords(string page, string table)
        {
            int a = Insert("INSERT INTO Users (UserName) VALUES ('GMJ10A')"), b = Insert("INSERT INTO Users (UserName) VALUES ('GMJ10B')");
            // Inserts GMJ10A records on 1 and 5 March, the second at 23:30, and a GMJ10B record on
            // 3 March. The column list comes from the table argument, so one insert serves both
            // tables.
            Exec("INSERT INTO " + table + " VALUES (@p0, 'GMJ10A', 111.11, '2021-03-01 10:00'), (@p0, 'GMJ10A', 222.22, '2021-03-05 23:30'), (@p1, 'GMJ10B', 333.33, '2021-03-03 10:00')", a, b);
            Exec("INSERT INTO UserBank (UserID, BankName, BankNumber, BankUserName) VALUES (@p0, '建设银行', '6227J10', '李四')", a);
            try
            {
                var client = await SignIn();
                // An end date of 2021-03-05 must include the 23:30 record, so the end date covers
                // that whole day.
                var byName = await PostBack(client, page, ("txtName", "GMJ10A"), ("txtStartTime", "2021-03-01"), ("txtEndTime", "2021-03-05"), ("Button1", "查询"));
                Assert.Contains("111.11", byName.Html);
                Assert.Contains("222.22", byName.Html);
                Assert.DoesNotContain("333.33", byName.Html);

                var byDate = await PostBack(client, page, ("txtName", ""), ("txtStartTime", "2021-03-02"), ("txtEndTime", "2021-03-04"), ("Button1", "查询"));
                Assert.Contains("333.33", byDate.Html);
                Assert.DoesNotContain("111.11", byDate.Html);
                Assert.DoesNotContain("222.22", byDate.Html);

                var unknown = await PostBack(client, page, ("txtName", "没有这个GM"), ("Button1", "查询"));
                Assert.Contains("暂无记录", unknown.Html);
                string first = Regex.Match(await client.GetStringAsync(page + "?uid=" + b), "<a href=([^>]*)>首页").Groups[1].Value;
                Assert.DoesNotContain("111.11", await client.GetStringAsync(page + first));

                // Ten more GMJ10A rows are added. Searching for GMJ10B from page 2 must return its
                // one record with no page 2 on offer.
                Exec("INSERT INTO " + table + " SELECT @p0, 'GMJ10A', 1, '2021-04-01' FROM seq_1_to_10", a);
                var another = await PostBack(client, page + "?Currentpage=2", ("txtName", "GMJ10B"), ("Button1", "查询"));
                Assert.Contains("333.33", another.Html);
                Assert.DoesNotContain("value=\"2\"", Pages(another.Html));
                // AllPay.aspx also shows the user's bank holder, bank and number beside each
                // record.
                if (page.EndsWith("AllPay.aspx"))
                    Assert.Contains("<td>李四</td><td>建设银行</td><td>6227J10</td>", byName.Html);
            }
            finally { Exec("DELETE FROM Users WHERE UserID IN (@p0, @p1); DELETE FROM UserBank WHERE UserID=@p0; DELETE FROM " + table.Split(' ')[0] + " WHERE UserName LIKE 'GMJ10%'", a, b); }
        }
    }
}
