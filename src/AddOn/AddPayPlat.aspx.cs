/*
 * Back-office form that creates or edits a payment platform, selected by the ID query value.
 * Page_Load checks the access rule and the login, binds the member-group checklist and, when ID is
 * positive, fills the controls from the stored record. btnSave_Click rebuilds the record from the
 * controls, then either updates it or adds it before returning to PayPlatManage.aspx.
 */
using System;
using System.Web.UI.WebControls;
using EvreTix.Common;

namespace EvreTix.WebSite.Manage.AddOn
{
    public partial class AddPayPlat : System.Web.UI.Page
    {
        EvreTix.BLL.B_PayPlat bll = new EvreTix.BLL.B_PayPlat();

        protected void Page_Load(object sender, EventArgs e)
        {
            function.AccessRule();
            EvreTix.BLL.B_Admin badmin = new EvreTix.BLL.B_Admin();
            badmin.CheckIsLogin();

            if (!Page.IsPostBack)
            {
                // The checklist must be bound before the ID branch below, because selecting the
                // stored groups walks its items.
                cblGroup.DataSource = new EvreTix.BLL.B_Group().GetGroupList();
                cblGroup.DataTextField = "GroupName";
                cblGroup.DataValueField = "GroupID";
                cblGroup.DataBind();

                int payPlatID = DataConverter.CLng(Request.QueryString["ID"]);
                if (payPlatID > 0)
                {
                    EvreTix.Model.M_PayPlat m_payplat = bll.GetPayPlatByid(payPlatID);
                    txtName.Text = m_payplat.PayPlatName;
                    DDLPayClass.SelectedValue = m_payplat.PayClass.ToString();
                    txtRate.Text = m_payplat.Rate.ToString();
                    chkDisabled.Checked = m_payplat.IsDisabled;
                    foreach (ListItem item in cblGroup.Items)
                    {
                        // PayGroup wraps group IDs in commas, as in ",3,7,". Searching for ",3,"
                        // therefore cannot match 13 or 31.
                        item.Selected = m_payplat.PayGroup.Contains("," + item.Value + ",");
                    }
                }
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Starting with "," and appending "value," for each ticked box gives the same ",3,7,"
            // form. With nothing ticked it stays ",", which the check below refuses.
            string payGroup = ",";
            foreach (ListItem item in cblGroup.Items)
            {
                if (item.Selected)
                {
                    payGroup += item.Value + ",";
                }
            }
            if (txtName.Text.Trim() == "" || payGroup == ",")
            {
                Response.Write("<script>alert('请输入名称并至少选择一个会员组！');</script>");
                return;
            }

            int payPlatID = DataConverter.CLng(Request.QueryString["ID"]);
            // An edit loads the stored record first, so columns that are not on this form keep
            // their values. An ID of 0 or below creates a new record.
            EvreTix.Model.M_PayPlat m_payplat = payPlatID > 0 ? bll.GetPayPlatByid(payPlatID) : new EvreTix.Model.M_PayPlat();
            m_payplat.PayPlatName = txtName.Text.Trim();
            m_payplat.PayClass = DataConverter.CLng(DDLPayClass.SelectedValue);
            m_payplat.Rate = DataConverter.CDouble(txtRate.Text);
            m_payplat.IsDisabled = chkDisabled.Checked;
            m_payplat.PayGroup = payGroup;
            if (payPlatID > 0)
            {
                bll.Update(m_payplat);
            }
            else
            {
                bll.Add(m_payplat);
            }
            Response.Redirect("PayPlatManage.aspx");
        }
    }
}
