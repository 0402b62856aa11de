/*
 * Admin page that lists payment platform records, filtered by the platform class chosen in
 * DDLPayPlat, and lets the user edit, reorder, enable or disable, delete and mark one record as
 * default. The filter comes from the platClass query value on first load and from the drop-down on
 * postback. In both cases the rows go through Bind, which pages them 20 at a time and writes page
 * links that carry platClass, so the filter survives navigation between pages. Row commands call
 * the B_PayPlat business object and then either rebind the full list or redirect. The Get* helpers
 * format column values for the grid markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using EvreTix.Common;

namespace EvreTix.WebSite.Manage.AddOn
{
    public partial class PayPlatManage : System.Web.UI.Page
    {
        /// <summary>
        /// Shared B_PayPlat instance that every handler on this page uses for lookups and updates.
        /// </summary>
        EvreTix.BLL.B_PayPlat bll = new EvreTix.BLL.B_PayPlat();

        protected void Page_Load(object sender, EventArgs e)
        {
            // These access and login checks run on every request, postbacks included, before any
            // handler acts.
            function.AccessRule();
            EvreTix.BLL.B_Admin badmin = new EvreTix.BLL.B_Admin();
            badmin.CheckIsLogin();

            if (!Page.IsPostBack)
            {
                EvreTix.BLL.B_Admin bb = new EvreTix.BLL.B_Admin();
                // The multi-login check runs only on the first load, not on postbacks.
                bb.CheckMultiLogin();

                // Values "1" to "8" are the platform class ids passed to GetPayPlatByClassid.
                // Value "0" is handled separately as "all".
                DDLPayPlat.Items.Add(new ListItem("支付宝支付接口", "1"));
                DDLPayPlat.Items.Add(new ListItem("快钱支付接口", "2"));
                DDLPayPlat.Items.Add(new ListItem("网银在线支付接口", "3"));
                DDLPayPlat.Items.Add(new ListItem("财富通支付接口", "4"));
                DDLPayPlat.Items.Add(new ListItem("易宝网银支付接口", "5"));
                DDLPayPlat.Items.Add(new ListItem("51卡支付接口", "6"));
                DDLPayPlat.Items.Add(new ListItem("易宝--支付卡支付接口", "7"));
                DDLPayPlat.Items.Add(new ListItem("15173支付接口", "8"));
                DDLPayPlat.Items.Add(new ListItem("所有支付接口", "0"));

                // A missing platClass converts to 0 and selects the "all" entry. A non-numeric
                // value makes Convert.ToInt32 throw. The result must match one of the values added
                // above.
                DDLPayPlat.SelectedValue = Convert.ToInt32(Request.QueryString["platClass"]).ToString();
                if (DDLPayPlat.SelectedValue == "0")
                {
                    DataTable dt = bll.GetPayPlatListAll();

                    // If the query returns no rows, Bind is skipped, so the grid and pager
                    // controls stay unbound on first load.
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        Bind(dt);
                    }
                }
                else
                {
                    DataTable dt = bll.GetPayPlatByClassid(Convert.ToInt32(DDLPayPlat.SelectedValue));

                    if (dt != null && dt.Rows.Count > 0)
                    {
                        Bind(dt);
                    }
                }
            }
        }

        /// <summary>
        /// For each data row, chooses which action links are enabled, based on the stored state of
        /// that row's platform.
        /// </summary>
        protected void Egv_RowCreated(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The record id is read from the text of the first cell and looked up again, so
                // each row costs one query.
                int payPlatID = DataConverter.CLng(e.Row.Cells[0].Text);
                EvreTix.Model.M_PayPlat m_payplat = bll.GetPayPlatByid(payPlatID);

                // The default platform cannot be edited, moved down, re-set as default or deleted,
                // so all four links are turned off.
                if (m_payplat.IsDefault == true)
                {
                    LinkButton lbtn_Edit = (LinkButton)e.Row.FindControl("LinkButton1");
                    LinkButton lbtn_MoveDown = (LinkButton)e.Row.FindControl("LinkButton3");
                    LinkButton lbtn_SetDefault = (LinkButton)e.Row.FindControl("LinkButton4");
                    LinkButton lbtn_Delete = (LinkButton)e.Row.FindControl("LinkButton5");

                    lbtn_Edit.Enabled = false;
                    lbtn_MoveDown.Enabled = false;
                    lbtn_SetDefault.Enabled = false;
                    lbtn_Delete.Enabled = false;
                }
                else
                {
                    // For non-default rows, LinkButton1 acts as the enable/disable toggle rather
                    // than the edit link.
                    LinkButton lbtn_Disable = (LinkButton)e.Row.FindControl("LinkButton1");
                    LinkButton lbtn_MoveDown = (LinkButton)e.Row.FindControl("LinkButton3");
                    LinkButton lbtn_SetDefault = (LinkButton)e.Row.FindControl("LinkButton4");
                    LinkButton lbtn_Delete = (LinkButton)e.Row.FindControl("LinkButton5");

                    lbtn_Disable.Enabled = true;
                    lbtn_MoveDown.Enabled = true;
                    lbtn_SetDefault.Enabled = true;
                    lbtn_Delete.Enabled = true;

                    // The label shows the action the click will perform, which is the opposite of
                    // the current IsDisabled state.
                    if (m_payplat.IsDisabled == true)
                    {
                        lbtn_Disable.Text = "启用";
                    }
                    else
                    {
                        lbtn_Disable.Text = "禁用";
                    }
                }
            }
        }

        /// <summary>
        /// Runs grid commands by name. CommandArgument carries the platform id, which
        /// DataConverter.CLng turns into an int.
        /// </summary>
        protected void Lnk_Click(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                // Response.Redirect ends the response here, so none of the later command checks
                // run.
                Page.Response.Redirect("AddPayPlat.aspx?ID=" + e.CommandArgument.ToString());
            }

            if (e.CommandName == "SetDef")
            {
                string payplatID = e.CommandArgument.ToString();
                bll.SetDefault(DataConverter.CLng(payplatID));

                // Rebinds the unfiltered list, whatever class DDLPayPlat currently shows.
                Bind(bll.GetPayPlatListAll());
            }
            if (e.CommandName == "Disabled")
            {
                int payplatID = DataConverter.CLng(e.CommandArgument.ToString());
                EvreTix.Model.M_PayPlat m_payplat = bll.GetPayPlatByid(payplatID);

                // Flips IsDisabled on the loaded model. Update then writes the whole model back.
                if (m_payplat.IsDisabled == true)
                {
                    //是禁用状态，将设置为启用状态
                    m_payplat.IsDisabled = false;
                }
                else
                {
                    //不是禁用状态，将设置为禁用状态
                    m_payplat.IsDisabled = true;
                }

                bll.Update(m_payplat);

                Bind(bll.GetPayPlatListAll());
            }
            if (e.CommandName == "MovePre")
            {
                int payplatID = DataConverter.CLng(e.CommandArgument.ToString());
                bll.MovePre(payplatID);

                Bind(bll.GetPayPlatListAll());
            }

            if (e.CommandName == "MoveNext")
            {
                int payplatID = DataConverter.CLng(e.CommandArgument.ToString());
                bll.MoveNext(payplatID);

                Bind(bll.GetPayPlatListAll());
            }

            if (e.CommandName == "Delete")
            {
                int payplatID = DataConverter.CLng(e.CommandArgument.ToString());
                bll.DeleteByID(payplatID);

                // The redirect carries no query string, so the reload shows all classes starting
                // at page 1.
                Response.Redirect("PayPlatManage.aspx");
            }
        }

        /// <summary>
        /// Returns grid markup: a green tick when the value converts to true, a red cross
        /// otherwise.
        /// </summary>
        public string GetDefault(string IsDefault)
        {
            bool isDefault = DataConverter.CBool(IsDefault);
            if (!isDefault)
            {
                return "<font color=red>×</font>";
            }
            else
            {
                return "<font color=green>√</font>";
            }
        }

        /// <summary>
        /// Inverse colouring of GetDefault: a disabled platform gets the red cross.
        /// </summary>
        public string GetDisabled(string IsDisabled)
        {
            bool isDisabled = DataConverter.CBool(IsDisabled);

            if (isDisabled)
            {
                return "<font color=red>×</font>";
            }
            else
            {
                return "<font color=green>√</font>";
            }
        }

        /// <summary>
        /// Formats a stored rate for display, e.g. "2.5" becomes "2.5%".
        /// </summary>
        public string GetRate(string Rate)
        {
            float rate = DataConverter.CFloat(Rate);
            return rate + "%";
        }

        /// <summary>
        /// Expects group ids wrapped in one delimiter character at each end, e.g. ",3,5,". That
        /// value is trimmed to "3,5", and each id's GroupName is appended followed by "&lt;br&gt;".
        /// A value shorter than two characters, or an empty id between commas, throws.
        /// </summary>
        public string GetGroupName(string group)
        {
            string groupName = "";
            string groupN = group.Substring(1, group.Length - 2);

            string[] groupIDList = groupN.Split(',');

            // This local variable hides the page's B_PayPlat field inside this method.
            EvreTix.BLL.B_Group bll = new EvreTix.BLL.B_Group();

            for (int i = 0; i < groupIDList.Length; i++)
            {
                groupName = groupName + bll.GetByID(Convert.ToInt32(groupIDList[i])).GroupName + "<br>";
            }

            return groupName;
        }

        /// <summary>
        /// Pages the table 20 rows at a time and fills the grid, the first/previous/next/last
        /// links, the counters and the page drop-down.
        /// </summary>
        private void Bind(DataTable dd)
        {
            int showCurrentPage;

            PagedDataSource pds = new PagedDataSource();
            pds.DataSource = dd.DefaultView;
            pds.PageSize = 20;

            // When the page drop-down is in the posted form, its value wins over the query string.
            if (Request.Form["DropDownList1"] != null)
            {
                if (dd.Rows.Count > pds.PageSize)
                {
                    // Clamps to the last page, e.g. 45 rows gives (45+19)/20 = 3 pages, so a
                    // posted 5 becomes 3. With 20 rows or fewer the page is always 1.
                    showCurrentPage = Math.Min(Convert.ToInt32(Request.Form["DropDownList1"]), (dd.Rows.Count + pds.PageSize - 1) / pds.PageSize);
                }
                else
                {
                    showCurrentPage = 1;
                }
            }
            else
            {
                // A missing CurrentPage converts to 0, which the check below turns into page 1.
                showCurrentPage = Convert.ToInt32(Request.QueryString["CurrentPage"]);

            }


            if (showCurrentPage <= 0)
            {
                showCurrentPage = 1;
            }

            pds.CurrentPageIndex = showCurrentPage - 1;
            pds.AllowPaging = true;
            Egv.DataSource = pds;
            Egv.DataKeyNames = new string[] { "PayPlatID" };
            Egv.DataBind();

            int quedown = showCurrentPage - 1;
            int qyup = showCurrentPage + 1;

            // On or past the last page the "next" link is disabled.
            if (pds.PageCount <= showCurrentPage)
            {
                qyup = Egv.PageCount;
                Downpage.Enabled = false;
            }
            else
            {
                Downpage.Enabled = true;
            }

            // On page 1 the "previous" link is disabled, and its target is clamped to 0.
            if (quedown <= 0)
            {
                quedown = 0;
                Nextpage.Enabled = false;
            }
            else
            {
                Nextpage.Enabled = true;
            }

            // A Currentpage of 0 is mapped to page 1 by Bind. Every link repeats platClass so the
            // class filter is kept.
            Toppage.Text = "<a href=?Currentpage=0" + "&platClass=" + DDLPayPlat.SelectedValue + ">首页</a>";
            Nextpage.Text = "<a href=?Currentpage=" + quedown + "&platClass=" + DDLPayPlat.SelectedValue + ">上一页</a>";
            Downpage.Text = "<a href=?Currentpage=" + qyup + "&platClass=" + DDLPayPlat.SelectedValue + ">下一页</a>";
            Endpage.Text = "<a href=?Currentpage=" + pds.PageCount + "&platClass=" + DDLPayPlat.SelectedValue + ">尾页</a>";
            Nowpage.Text = showCurrentPage.ToString();
            PageSize.Text = pds.PageCount.ToString();
            pagess.Text = pds.PageSize.ToString();
            Allnum.Text = dd.DefaultView.Count.ToString();

            // The page list is rebuilt on every bind, so its entries always match the current page
            // count.
            DropDownList1.Items.Clear();

            for (int k = 1; k <= pds.PageCount; k++)
            {
                DropDownList1.Items.Add(new ListItem(k.ToString(), k.ToString()));
            }


            DropDownList1.SelectedValue = showCurrentPage.ToString();

        }

        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Navigates by redirect instead of rebinding, carrying both the page number and the
            // class filter.
            Response.Redirect("PayPlatManage.aspx" + "?Currentpage=" + DropDownList1.SelectedValue + "&platClass=" + DDLPayPlat.SelectedValue);
        }

        protected void DDLPayPlat_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DDLPayPlat.SelectedValue == "0")
            {
                // The "all" query may run up to three times here. Nothing is bound when the list
                // is empty.
                if (bll.GetPayPlatListAll() != null && bll.GetPayPlatListAll().Rows.Count > 0)
                {
                    Bind(bll.GetPayPlatListAll());
                }
            }
            else
            {
                DataTable dt = bll.GetPayPlatByClassid(Convert.ToInt32(DDLPayPlat.SelectedValue));

                // For a specific class, any non-null table is bound, even an empty one, so the
                // grid is cleared.
                if (dt != null)
                {
                    Bind(dt);
                }
            }
        }

    }
}
