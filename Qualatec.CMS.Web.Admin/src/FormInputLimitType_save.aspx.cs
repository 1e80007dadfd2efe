/*
 * Edits or creates one form input limit type record: a name, a key word and a regular expression
 * string. On the first request, LoadBase takes the "id" from the request and stores it in view
 * state, then fills the text boxes if a record exists. On submit, the three fields are required.
 * The id is read back from view state, the existing record is loaded or a new one is created, the
 * cleaned values are copied in, and the result of Save is passed to SubmitAlertAndParReset.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Qualatec.Base;
using Qualatec.Base.Common;
using Qualatec.Base.Control;
using Qualatec.CMS.Business;
using Qualatec.CMS.Common;
using Qualatec.CMS.Config;
using Qualatec.CMS.Controls;
using Qualatec.CMS.Model;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.UserManage;
using Qualatec.CMS.Web.UI;

namespace Qualatec.CMS.Web.Admin
{
    public class FormInputLimitType_save : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox txtName;
        protected TextBox txtKeyWord;
        protected TextBox txtRegStr;
        protected Button btnSubmit;

        private FormInputLimitTypeManage m_FormInputLimitTypeManage = new FormInputLimitTypeManage();

        protected int m_id = 0;

        protected override void SubPageInit()
        {
            // Opening the page requires either the Add or the Edit permission.
            this.m_SubPagePermission = PermissionKeys.PermissionEnum.Add | PermissionKeys.PermissionEnum.Edit;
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
            string msg = "名称 、Key或 正则内容";
            if (!PageAssist.CheckForm(txtName, ref msg) || !PageAssist.CheckForm(txtKeyWord, ref msg) || !PageAssist.CheckForm(txtRegStr, ref msg))
            {
                Alert(msg);
                return;
            }
            // The id comes from view state written by InitRequestViewState in LoadBase, not from
            // the current query string. If parsing fails, m_id becomes 0.
            int.TryParse(GetRequestViewState("id"), out m_id);

            FormInputLimitTypeInfo info = m_FormInputLimitTypeManage.GetInfoById(m_id);

            // An id that matches no record, including 0, causes a new record to be saved instead
            // of an update.
            if (info == null)
                info = new FormInputLimitTypeInfo();

            info.KeyWord = Utils.RemoveHtml(txtKeyWord.TextTrim);
            // The regex text goes through RemoveUnsafeHtml, while the name and key word go through
            // RemoveHtml, so the pattern is filtered by a different rule than the plain text
            // fields.
            info.RegStr = Utils.RemoveUnsafeHtml(txtRegStr.TextTrim);
            info.Name = Utils.RemoveHtml(txtName.TextTrim);
            SubmitAlertAndParReset(this.m_FormInputLimitTypeManage.Save(info));

        }

        /// <summary>
        /// 初始化基本信息
        /// </summary>
        public void LoadBase()
        {
            // InitRequestViewState both reads the request id and keeps it for the postback. A
            // missing or non-numeric id leaves m_id at 0 and the form empty.
            int.TryParse(InitRequestViewState("id"), out m_id);
            
            FormInputLimitTypeInfo info = m_FormInputLimitTypeManage.GetInfoById(m_id);
            if (info != null)
            {
                txtName.Text = info.Name;
                txtKeyWord.Text = info.KeyWord;
                txtRegStr.Text = info.RegStr;
                
            }
        }
    }
}
