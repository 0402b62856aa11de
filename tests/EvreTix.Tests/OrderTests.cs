/*
 * Tests of the order pages: the payment list split by set, its searches and paging, the
 * dropped-order page with its restore link, and clearing old orders. AddOrder writes one GM_Pay
 * row whose GameUser is "u" plus the order number and whose amount is 10, with card list "c1,c2"
 * by default. Each test removes its rows by the T6, T7 or T8 prefix in finally.
 */
using System;
using System.Threading.Tasks;
using Xunit;
using static EvreTix.Tests.Site;

namespace EvreTix.Tests
{
    public class OrderTests
    {
        static int AddOrder(string num, int status, int isSend, int isChange, string time, string card = "c1,c2", int hidden = 0, int area = 0) =>
            Insert("INSERT INTO GM_Pay (PaymentNum, GameUser, CardNum, PayMoney, PayTime, Status, IsSend, IsChange, IsHidden, AreaID) VALUES (@p0, CONCAT('u', @p0), @p1, 10, @p2, @p3, @p4, @p5, @p6, @p7)",
                num, card, time, status, isSend, isChange, hidden, area);

        [Fact]
        public async Task EachSetListsOnlyItsOrders_WithTheResultText()
        {
            // T6B has a blank card number and send and change states of 2. The success set shows
            // it as 网银支付 with both failure texts. T6C, with status 0, must appear only under
            // notsend.
            AddOrder("T6A", 1, 1, 1, "2025-05-01 10:00:00"); AddOrder("T6B", 1, 2, 2, "2025-05-01 10:00:00", " "); AddOrder("T6C", 0, 0, 0, "2025-05-01 10:00:00");
            try
            {
                var client = await SignIn();
                string success = await client.GetStringAsync("User/Payment.aspx?set=success");
                // Card numbers are split on commas and joined with </br> inside the cell.
                Assert.Contains("<td>T6A</td><td>uT6A</td><td>c1</br>c2</td>", success);
                Assert.Contains("成功|已发送|已改库", Row(success, "T6A"));
                Assert.Contains("网银支付", Row(success, "T6B"));
                Assert.Contains("成功|发送失败|改库失败", Row(success, "T6B"));
                Assert.DoesNotContain("T6C", success);

                string notsend = await client.GetStringAsync("User/Payment.aspx?set=notsend");
                Assert.Contains("失败|未发送|未改库", Row(notsend, "T6C"));
                Assert.DoesNotContain("T6A", notsend);
            }
            finally { Exec("DELETE FROM GM_Pay WHERE PaymentNum LIKE 'T6%'"); }
        }

        [Fact]
        public async Task EachSearchFieldNarrowsTheOrders_AndAStartAfterTheEndIsAlerted()
        {
            AddOrder("T6D", 1, 1, 1, "2025-06-01 10:00:00", "card111"); AddOrder("T6E", 1, 1, 1, "2025-06-10 10:00:00", "card222");
            try
            {
                var client = await SignIn();
                const string page = "User/Payment.aspx?set=success";
                // Each field is tried on its own. The card search matches a substring ("d11" in
                // "card111"). The range 2025-05-31 to 2025-06-01 must include T6D at 10:00 on the
                // end day, so the end date covers that whole day.
                foreach (var field in new[] { ("paymentNum", "T6D"), ("GameNum", "uT6D"), ("cardNum", "d11"), ("startDate", "2025-05-31") })
                {
                    var found = await PostBack(client, page, field, ("endDate", field.Item1 == "startDate" ? "2025-06-01" : ""), ("search", "查询"));
                    Assert.Contains("T6D", found.Html);
                    Assert.DoesNotContain("T6E", found.Html);
                }
                var byDate = await PostBack(client, page, ("startDate", "2025-06-09"), ("endDate", "2025-06-10"), ("searchDate", "按时间查询"));
                Assert.Contains("T6E", byDate.Html);
                Assert.DoesNotContain("T6D", byDate.Html);

                // A number that matches nothing must show none of the set's orders, not the
                // unfiltered list.
                var none = await PostBack(client, page, ("paymentNum", "T6X"), ("search", "查询"));
                Assert.DoesNotContain("T6D", none.Html);

                var wrong = await PostBack(client, page, ("startDate", "2025-06-11"), ("endDate", "2025-06-09"), ("searchDate", "按时间查询"));
                Assert.Contains("开始时间大于结束时间", wrong.Html);
            }
            finally { Exec("DELETE FROM GM_Pay WHERE PaymentNum LIKE 'T6%'"); }
        }

        [Fact]
        public async Task PickingAPageGoesToThatPageOfTheSameSet()
        {
            // 41 paid rows give the success set a second page. seq_1_to_41 is a MariaDB sequence
            // table.
            Exec("INSERT INTO GM_Pay (PaymentNum, Status, PayTime) SELECT CONCAT('T6P', seq), 1, '2025-08-01' FROM seq_1_to_41");
            try
            {
                var client = await SignIn();
                var page = await PostBack(client, "User/Payment.aspx?set=success", ("DropDownList1", "2"), ("__EVENTTARGET", "DropDownList1"));
                // Picking a page redirects to a URL that carries both Currentpage and set, so the
                // set is kept.
                Assert.EndsWith("User/Payment.aspx?Currentpage=2&set=success", page.Url);
                Assert.Contains("<span id=\"Nowpage\">2</span>", page.Html);

                var found = await PostBack(client, page.Url, ("paymentNum", "T6P1"), ("search", "查询"));
                Assert.Contains("<td>T6P1</td>", found.Html);
                // The narrowed results fit on one page, so the page list offers no 2.
                Assert.DoesNotContain("value=\"2\"", Pages(found.Html));
            }
            finally { Exec("DELETE FROM GM_Pay WHERE PaymentNum LIKE 'T6P%'"); }
        }

        [Fact]
        public async Task DroppedOrdersListsOnlyHiddenPaidOrders_AndRestoreUnhidesOne()
        {
            int area = Insert("INSERT INTO GM_Game_Area (AreaName, Rules) VALUES ('一区J7', '<GameConfig><isopen>open</isopen></GameConfig>')");
            // Only T7A is both hidden and paid. T7B is unpaid and T7C is not hidden, so neither
            // may be listed.
            int shown = AddOrder("T7A", 1, 0, 0, "2025-07-01 10:00:00", hidden: 1, area: area);
            AddOrder("T7B", 0, 0, 0, "2025-07-01 10:00:00", hidden: 1); AddOrder("T7C", 1, 0, 0, "2025-07-01 10:00:00");
            try
            {
                var client = await SignIn();
                string html = await client.GetStringAsync(PlayGame + "DoffManage.aspx");
                // An order whose area has Rules of its own is labelled with 丢单规则 and links to that
                // area's rule page.
                Assert.Contains("<font color=green>丢单规则</font>", Row(html, "T7A"));
                Assert.Contains("GameConfig.aspx?areaid=" + area, Row(html, "T7A"));
                Assert.DoesNotContain("T7B", html);
                Assert.DoesNotContain("T7C", html);

                // Twenty-one hidden rows on a later day are added. Posting page 2 together with a
                // same-day range must still show T7A and none of them, so the date filter applies
                // and the picked page does not empty the result.
                Exec("INSERT INTO GM_Pay (PaymentNum, Status, IsHidden, PayTime) SELECT CONCAT('T7P', seq), 1, 1, '2025-07-05' FROM seq_1_to_21");
                var sameDay = await PostBack(client, PlayGame + "DoffManage.aspx", ("DropDownList1", "2"), ("startDate", "2025-07-01"), ("endDate", "2025-07-01"), ("searchDate", "查询"));
                Assert.Contains("T7A", sameDay.Html);
                Assert.DoesNotContain("T7P", sameDay.Html);

                // The del menu with a Payid unhides that order; it does not delete it.
                await client.GetStringAsync(PlayGame + "DoffManage.aspx?menu=del&Payid=" + shown);
                Assert.Equal(0, Scalar("SELECT IsHidden FROM GM_Pay WHERE ID=@p0", shown));
            }
            finally { Exec("DELETE FROM GM_Pay WHERE PaymentNum LIKE 'T7%'; DELETE FROM GM_Game_Area WHERE ID=@p0", area); }
        }

        [Fact]
        public async Task ClearingDeletesOnlyOrdersAndPaymentsOlderThanTheTimeGiven()
        {
            AddOrder("T8A", 1, 1, 1, "2001-01-01 10:00:00"); AddOrder("T8B", 1, 1, 1, "2001-03-01 10:00:00");
            Exec("INSERT INTO Payment (PaymentNum, PayTime) VALUES ('T8A', '2001-01-01 10:00:00'), ('T8B', '2001-03-01 10:00:00')");
            try
            {
                var client = await SignIn();
                // Choosing the first radio option fills the cut-off box with midnight seven days
                // ago, in the page's date format.
                var week = await PostBack(client, "Playgame/clearOrder.aspx", ("radio", "0"), ("__EVENTTARGET", "radio$0"));
                Assert.Contains("value=\"" + DateTime.Now.Date.AddDays(-7).ToString("yyyy/M/d H:mm:ss") + "\"", week.Html);

                // The cut-off of 1 February 2001 falls between the two orders, so only T8A is
                // removed, from both GM_Pay and Payment.
                await PostBack(client, "Playgame/clearOrder.aspx", ("dateTime", "2001/2/1 0:00:00"), ("deleteBT", "删除"));
                Assert.Equal("T8B", Scalar("SELECT GROUP_CONCAT(PaymentNum) FROM GM_Pay WHERE PaymentNum LIKE 'T8%'"));
                Assert.Equal("T8B", Scalar("SELECT GROUP_CONCAT(PaymentNum) FROM Payment WHERE PaymentNum LIKE 'T8%'"));
            }
            finally { Exec("DELETE FROM GM_Pay WHERE PaymentNum LIKE 'T8%'; DELETE FROM Payment WHERE PaymentNum LIKE 'T8%'"); }
        }
    }
}
