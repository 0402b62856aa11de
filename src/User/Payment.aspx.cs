/*
 * Admin page that lists payment orders twenty to a page. The list is narrowed by the set query
 * value ("success" or "notsend") and by optional search fields. search_Click and searchDate_Click
 * build a where clause, B_GM_Pay.SelectOrder runs it, and Bind pages the result and writes page
 * links that keep set. GetResult and GetCardNum format order columns for the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EvreTix.BLL;
using EvreTix.Common;

namespace EvreTix.WebSite.User
{
    public partial class Payment : System.Web.UI.Page
    {
        /// <summary>
        /// Shared B_GM_Pay instance that runs the order queries for every handler on this page.
        /// </summary>
        B_GM_Pay bll = new B_GM_Pay();

        public string areaName = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            function.AccessRule();
            B_Admin badmin = new B_Admin();
            badmin.CheckIsLogin();

            if (!Page.IsPostBack)
            {
                DataTable dt = new DataTable();
                // "success" selects orders with Status=1, and "notsend" selects orders with
                // IsSend=0.
                if (Request.QueryString["set"] == "success")
                {
                    dt = bll.SelectOrder(" where Status=1");
                }
                else if (Request.QueryString["set"] == "notsend")
                {
                    dt = bll.SelectOrder(" where IsSend=0");
                }

                // With any other set value the table stays empty, so nothing is bound on first
                // load.
                if (dt.Rows.Count > 0)
                {
                    Bind(dt);
                }
                if (Request.QueryString["Currentpage"] != null)
                {
                    //id为DropDownList1控件赋值
                    this.DropDownList1.SelectedValue = Request.QueryString["Currentpage"];
                }
                if (dt != null) { dt.Dispose(); }

            }
        }
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void search_Click(object sender, EventArgs e)
        {
            string Sql = "";
            // The base clause repeats the set filter from Page_Load. Each search field below is
            // appended with " and".
            if (Request.QueryString["set"] == "success")
            {
                Sql = " where Status=1";
            }
            else if (Request.QueryString["set"] == "notsend")
            {
                Sql = " where IsSend=0";
            }

            if (this.paymentNum.Text.Trim() != "")
            {
                // The payment number and game user must match exactly, while the card number below
                // matches as a substring.
                Sql = Sql + " and paymentNum='" + paymentNum.Text.Trim().Replace("'", "''") + "'";
            }
            if (this.GameNum.Text.Trim() != "")
            {
                Sql = Sql + " and GameUser='" + GameNum.Text.Trim().Replace("'", "''") + "'";
            }
            if (this.cardNum.Text.Trim() != "")
            {
                Sql = Sql + " and CardNum LIKE '%" + cardNum.Text.Trim().Replace("'", "''") + "%'";
            }
            if (this.startDate.Text.Trim() != "" && this.endDate.Text.Trim() != "")
            {
                // The start bound compares the full timestamp, while the end bound compares only
                // the date part, so the whole end day is included.
                if (Convert.ToDateTime(startDate.Text) <= Convert.ToDateTime(endDate.Text))
                {
                    Sql = Sql + " and PayTime >='" + Convert.ToDateTime(startDate.Text) + "' and CAST(PayTime AS DATE)<='" + Convert.ToDateTime(endDate.Text) + "'";
                }
                else
                {
                    // When the dates are reversed, only an alert is written. The search still
                    // runs, without any date filter.
                    Response.Write("<script>alert('开始时间大于结束时间,请重新输入时间！');</script>");
                }
            }
            else if (this.startDate.Text.Trim() != "" && this.endDate.Text.Trim() == "")
            {
                Sql = Sql + " and PayTime >='" + Convert.ToDateTime(startDate.Text) + "'";
            }
            else if (this.startDate.Text.Trim() == "" && this.endDate.Text.Trim() != "")
            {
                Sql = Sql + " and CAST(PayTime AS DATE)<='" + Convert.ToDateTime(endDate.Text) + "'";
            }

            DataTable dt = bll.SelectOrder(Sql);
            if (dt != null)
            {
                Bind(dt);
            }
            if (dt != null) { dt.Dispose(); }
        }

        /// <summary>
        /// Same paging scheme as the other list pages: the page comes from the posted drop-down or
        /// the query string, then is clamped to between 1 and the page count, with 20 rows per
        /// page.
        /// </summary>
        private void Bind(DataTable dd)
        {
            int showCurrentPage;
            if (Request.Form["DropDownList1"] != null)
            {
                showCurrentPage = Convert.ToInt32(Request.Form["DropDownList1"]);
            }
            else
            {
                showCurrentPage = Convert.ToInt32(Request.QueryString["CurrentPage"]);
            }
            if (showCurrentPage <= 0)
            {
                showCurrentPage = 1;
            }

            PagedDataSource MyPg = new PagedDataSource();
            MyPg.DataSource = dd.DefaultView;
            MyPg.AllowPaging = true;
            MyPg.PageSize = 20;
            // Clamps to the last page, e.g. 45 rows gives 3 pages, so a requested page 9 shows
            // page 3.
            if (showCurrentPage > MyPg.PageCount)
            {
                showCurrentPage = MyPg.PageCount;
            }
            MyPg.CurrentPageIndex = showCurrentPage - 1;
            this.gvCard.DataSource = MyPg;
            this.gvCard.DataBind();

            this.Allnum.Text = dd.DefaultView.Count.ToString();
            int sheetnum = MyPg.PageCount;
            int quedown = showCurrentPage - 1;
            int qyup = showCurrentPage + 1;

            int endpage = sheetnum;
            if (sheetnum <= showCurrentPage)
            {
                qyup = sheetnum;
                Downpage.Enabled = false;
            }
            else
            {
                Downpage.Enabled = true;
            }

            if (quedown <= 0)
            {
                quedown = 0;
                Nextpage.Enabled = false;
            }
            else
            {
                Nextpage.Enabled = true;
            }

            // set is URL-encoded into each link so the status filter survives paging.
            // Currentpage=0 maps to page 1.
            Toppage.Text = "<a href=?Currentpage=0" + "&set=" + HttpUtility.UrlEncode(Request.QueryString["set"]) + ">首页</a>";
            Nextpage.Text = "<a href=?Currentpage=" + quedown + "&set=" + HttpUtility.UrlEncode(Request.QueryString["set"]) + ">上一页</a>";
            Downpage.Text = "<a href=?Currentpage=" + qyup + "&set=" + HttpUtility.UrlEncode(Request.QueryString["set"]) + ">下一页</a>";
            Endpage.Text = "<a href=?Currentpage=" + endpage + "&set=" + HttpUtility.UrlEncode(Request.QueryString["set"]) + ">尾页</a>";
            Nowpage.Text = showCurrentPage.ToString();
            PageSize.Text = sheetnum.ToString();
            pagess.Text = MyPg.PageSize.ToString();


            DropDownList1.Items.Clear();
            for (int i = 1; i <= sheetnum; i += 1)
            {
                DropDownList1.Items.Add(i.ToString());
            }
            DropDownList1.SelectedValue = showCurrentPage.ToString();
        }

        /// <summary>
        /// Joins three labels with "|": overall status ("0" failed, "1" succeeded), send state ("0"
        /// not sent, "1" sent, "2" send failed) and change state ("0" not changed, "1" changed, "2"
        /// change failed). Combinations not listed return "", e.g. IsSend "0" with IsChange "1".
        /// </summary>
        public string GetResult(string Status, string IsSend, string IsChange)
        {
            string result = "";
            if (Status == "0")
            {
                if (IsSend == "0")
                {
                    if (IsChange == "0")
                    {
                        result = "失败" + "|" + "未发送" + "|" + "未改库";
                    }
                }
                else if (IsSend == "1")
                {
                    if (IsChange == "0")
                    {
                        result = "失败" + "|" + "已发送" + "|" + "未改库";
                    }
                    else if (IsChange == "1")
                    {
                        result = "失败" + "|" + "已发送" + "|" + "已改库";
                    }
                    else if (IsChange == "2")
                    {
                        result = "失败" + "|" + "已发送" + "|" + "改库失败";
                    }
                }
                else if (IsSend == "2")
                {
                    if (IsChange == "0")
                    {
                        result = "失败" + "|" + "发送失败" + "|" + "未改库";
                    }
                    else if (IsChange == "1")
                    {
                        result = "失败" + "|" + "发送失败" + "|" + "已改库";
                    }
                    else if (IsChange == "2")
                    {
                        result = "失败" + "|" + "发送失败" + "|" + "改库失败";
                    }
                }
            }
            else if (Status == "1")
            {
                if (IsSend == "0")
                {
                    if (IsChange == "0")
                    {
                        result = "成功" + "|" + "未发送" + "|" + "未改库";
                    }
                }
                else if (IsSend == "1")
                {
                    if (IsChange == "0")
                    {
                        result = "成功" + "|" + "已发送" + "|" + "未改库";
                    }
                    else if (IsChange == "1")
                    {
                        result = "成功" + "|" + "已发送" + "|" + "已改库";
                    }
                    else if (IsChange == "2")
                    {
                        result = "成功" + "|" + "已发送" + "|" + "改库失败";
                    }
                }
                else if (IsSend == "2")
                {
                    if (IsChange == "0")
                    {
                        result = "成功" + "|" + "发送失败" + "|" + "未改库";
                    }
                    else if (IsChange == "1")
                    {
                        result = "成功" + "|" + "发送失败" + "|" + "已改库";
                    }
                    else if (IsChange == "2")
                    {
                        result = "成功" + "|" + "发送失败" + "|" + "改库失败";
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Filters only by the date range, and only when both dates are filled in, using the same
        /// inclusive end-day rule as search_Click.
        /// </summary>
        protected void searchDate_Click(object sender, EventArgs e)
        {
            string Sql = "";
            if (Request.QueryString["set"] == "success")
            {
                Sql = " where Status=1";
            }
            else if (Request.QueryString["set"] == "notsend")
            {
                Sql = " where IsSend=0";
            }
            if (this.startDate.Text.Trim() != "" && this.endDate.Text.Trim() != "")
            {
                if (Convert.ToDateTime(startDate.Text) <= Convert.ToDateTime(endDate.Text))
                {
                    Sql = Sql + " and PayTime >='" + Convert.ToDateTime(startDate.Text) + "' and CAST(PayTime AS DATE)<='" + Convert.ToDateTime(endDate.Text) + "'";
                }
                else
                {
                    Response.Write("<script>alert('开始时间大于结束时间,请重新输入时间！');</script>");
                }

            }
            DataTable dt = bll.SelectOrder(Sql);
            if (dt != null)
            {
                Bind(dt);
            }
        }

        /// <summary>
        /// A single space stands for a payment with no card and shows the online-banking label.
        /// Otherwise each comma becomes a line break, e.g. "A,B" becomes "A&lt;/br&gt;B".
        /// </summary>
        public string GetCardNum(string cardNum)
        {
            string num = "";
            if (cardNum == " ")
            {
                num = "网银支付";
            }
            else
            {
                num = cardNum.Replace(",", "</br>");
            }
            return num;
        }
        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Redirects with the chosen page and the raw set value, so the status filter is kept.
            this.Page.Response.Redirect("Payment.aspx" + "?Currentpage=" + DropDownList1.SelectedValue + "&set=" + Request.QueryString["set"]);
        }
    }
}
