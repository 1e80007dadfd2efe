/*
 * Admin page for input limit types, each holding a name, a key and a regex string. It lists the
 * types from FormInputLimitTypeManage, adds a new one from the three text boxes, and deletes one
 * through each row's link button. Every add or delete is followed by LoadBase, which empties the
 * form and rebinds the repeater, so the list always shows the stored state.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Qualatec.Base;
using Qualatec.Base.Common;
using Qualatec.CMS.Business;
using Qualatec.CMS.Common;
using Qualatec.CMS.Config;
using Qualatec.CMS.Model;
using static Qualatec.CMS.Plugin.PermissionKeys;
using Qualatec.CMS.Web.UI;

namespace Qualatec.CMS.Web.Admin
{
    /// <summary>
    /// 录入限制管理
    /// </summary>
    public partial class FormInputLimitType_list : Qualatec.CMS.Web.UI.BaseAdmin
    {
        protected string m_strTitle = "录入限制管理";
        /// <summary>
        /// One manager instance is shared by the delete, submit and load paths of a request.
        /// </summary>
        FormInputLimitTypeManage m_FormInputLimitTypeManage = new FormInputLimitTypeManage();

        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionEnum.FormInputLimitType_List;
        }


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadBase();
            }
        }
        protected void lbtnDelete_Click(object sender, EventArgs e)
        {
            LinkButton lbtnDelete = (LinkButton)sender;
            int m_id = 0;
            // The row's id arrives as CommandArgument. If it is not an integer, TryParse leaves
            // m_id at 0, and that 0 is still passed to DeleteInfoById.
            int.TryParse(lbtnDelete.CommandArgument, out m_id);
            SubmitAlertDelete(m_FormInputLimitTypeManage.DeleteInfoById(m_id));
            LoadBase();
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // msg starts as the list of field labels and is passed by ref to each check. The ||
            // chain stops at the first failing box, and whatever msg holds at that point is shown.
            string msg = "名称 、Key或 正则内容";
            if (PageAssist.CheckForm(txtName, ref msg) == false || 
                PageAssist.CheckForm(txtKeyWord, ref msg) == false || 
                PageAssist.CheckForm(txtRegStr, ref msg) == false)
            {
                //出错
                Alert(msg);
                return;
            }
            FormInputLimitTypeInfo m_FormInputLimitTypeInfo = new FormInputLimitTypeInfo();
            m_FormInputLimitTypeInfo.KeyWord = Utils.RemoveHtml(txtKeyWord.TextTrim);
            // The regex text goes through RemoveUnsafeHtml, while the name and key go through
            // RemoveHtml.
            m_FormInputLimitTypeInfo.RegStr = Utils.RemoveUnsafeHtml(txtRegStr.TextTrim);
            m_FormInputLimitTypeInfo.Name = Utils.RemoveHtml(txtName.TextTrim);
            SubmitAlert(m_FormInputLimitTypeManage.Save(m_FormInputLimitTypeInfo));
            LoadBase();
        }

        public void LoadBase()
        {
            // Clearing the boxes here also resets the form after a successful add, since both
            // handlers end by calling this method.
            txtRegStr.Text = "";
            txtName.Text = "";
            txtKeyWord.Text = "";
            // The list is ordered by FormInputLimitTypeId ascending.
            rptList.DataSource = m_FormInputLimitTypeManage.GetListByCondition(0, "", " FormInputLimitTypeId asc");
            rptList.DataBind();
        }
    }
}
