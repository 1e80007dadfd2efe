/*
 * Edit-or-create page for a form input type record. On first load LoadBase reads the id through
 * InitRequestViewState and fills the three text boxes from the stored record. On submit,
 * btnSubmit_Click reads the id again through GetRequestViewState, loads that record or starts a
 * new one, overwrites its fields from the text boxes and saves it. m_id is parsed afresh on each
 * request rather than kept between requests.
 */
namespace Qualatec.CMS.Web.Admin
{
    using System;
    using System.Web.SessionState;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Qualatec.Base.Common;
    using Qualatec.CMS.Business;
    using Qualatec.CMS.Common;
    using Qualatec.CMS.Model;
    using Qualatec.CMS.Plugin;
    using Qualatec.CMS.UserManage;
    using Qualatec.CMS.Web.UI;

    /// <summary>
    /// FormInputType_save 的摘要说明。
    /// </summary>
    public class FormInputType_save : BaseAdmin
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Qualatec.Base.Control.TextBox txtName;
        protected Qualatec.Base.Control.TextBox txtFormItem;
        protected Qualatec.Base.Control.TextBox txtDescription;
        protected Qualatec.Base.Control.Button btnSubmit;

        private FormInputTypeManage m_FormInputTypeManage = new FormInputTypeManage();
        /// <summary>
        /// Stays 0 when the id is missing or not numeric, because int.TryParse yields 0 on failure;
        /// GetInfoById is then called with 0.
        /// </summary>
        protected int m_id = 0;

        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionKeys.PermissionEnum.ModifyFormInputType;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadBase();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // str carries the field labels into CheckForm by ref, and whatever it holds afterwards
            // is shown by Alert. Name and FormItem are required; Description is not checked.
            string str = "名称 、FORM元素名";
            if (!PageAssist.CheckForm(this.txtName, ref str)
                || !PageAssist.CheckForm(this.txtFormItem, ref str)
                )
            {
                Alert(str);
            }
            else
            {
                // A record that is not found, including id 0, produces a new FormInputTypeInfo, so
                // the same path handles both insert and update.
                int.TryParse(GetRequestViewState("id"), out m_id);
                FormInputTypeInfo FormInputTypeInfo = this.m_FormInputTypeManage.GetInfoById(m_id);
                if (FormInputTypeInfo == null)
                    FormInputTypeInfo = new FormInputTypeInfo();

                // AddTime and AddUserId are overwritten on every save, updates included, with the
                // current time and the logged-in admin.
                FormInputTypeInfo.AddTime = DateTime.Now;
                FormInputTypeInfo.AddUserId = this.mUserBaseInfo.UserBaseId;
                // All three values are trimmed and stripped of HTML before they are stored.
                FormInputTypeInfo.Description = Utils.RemoveHtml(txtDescription.TextTrim);
                FormInputTypeInfo.Name = Utils.RemoveHtml(txtName.TextTrim);
                FormInputTypeInfo.FormItem = Utils.RemoveHtml(txtFormItem.TextTrim);
                SubmitAlertAndParReset(m_FormInputTypeManage.Save(FormInputTypeInfo));
            }
        }

        public void LoadBase()
        {
            // If no record matches the id, the text boxes keep their empty defaults and the page
            // acts as an add form.
            int.TryParse(base.InitRequestViewState("id"), out m_id);
            FormInputTypeInfo FormInputTypeInfo = this.m_FormInputTypeManage.GetInfoById(m_id);
            if (FormInputTypeInfo != null)
            {
                this.txtName.Text = FormInputTypeInfo.Name;
                this.txtFormItem.Text = FormInputTypeInfo.FormItem;
                this.txtDescription.Text = FormInputTypeInfo.Description;
            }
        }
    }
}
