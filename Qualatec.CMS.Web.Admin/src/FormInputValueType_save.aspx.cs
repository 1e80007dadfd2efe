/*
 * Edits or adds one form-input value type, which has a name, a keyword, a numeric Step and a
 * description. LoadBase runs only on the first request: it loads the record for the id, fills the
 * text boxes, caches the record in page view state, uses its name as the title and locks the
 * keyword box. The submit handler requires name, keyword and step. It then edits the cached record
 * if there is one, or a new record otherwise, strips HTML from the text fields and passes the Save
 * result to SubmitAlertAndParReset.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Qualatec.CMS.Business;
using Qualatec.Base.Common;
using Qualatec.Base.Control;
using Qualatec.CMS.Model;
using Qualatec.CMS.UserManage;
using Qualatec.CMS.Common;
using Qualatec.CMS.Web.UI;

namespace Qualatec.CMS.Web.Admin
{
    public class FormInputValueType_save : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Qualatec.Base.Control.TextBox txtName;
        protected Qualatec.Base.Control.TextBox txtKeyWord;
        protected Qualatec.Base.Control.TextBox txtStep;
        protected Qualatec.Base.Control.TextBox txtDescription;
        protected Qualatec.Base.Control.Button btnSubmit;

        FormInputValueTypeManage m_FormInputValueTypeManage = new FormInputValueTypeManage();
        protected int m_id = 0;
        /// <summary>
        /// Title shown while adding; LoadBase and the submit handler replace it with the record's
        /// name when editing.
        /// </summary>
        protected string m_title = "添加录入可选值类型";

        protected override void SubPageInit()
        {
            m_SubPagePermission = Qualatec.CMS.Plugin.PermissionKeys.PermissionEnum.录入可选值管理;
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
            // Passed by ref through all three CheckForm calls, which are short-circuited, so
            // checking stops at the first field that fails.
            string alerttxt = "名称 、Key或 级数";
            if (!CMS.Common.PageAssist.CheckForm(txtName, ref alerttxt) || !CMS.Common.PageAssist.CheckForm(txtKeyWord, ref alerttxt) || !CMS.Common.PageAssist.CheckForm(txtStep, ref alerttxt))
            {
                this.Alert(alerttxt);

                return;
            }
            #region 添加修改具体执行 
            int.TryParse(GetRequestViewState("id"), out m_id);

            // Whether this is an edit or an add depends on whether LoadBase cached a record, not
            // on the id; when nothing is cached, a new record is built.
            FormInputValueTypeInfo model = (FormInputValueTypeInfo)GetPageViewState("model");
            if (model == null)
                model = new FormInputValueTypeInfo();
            else
                m_title = model.Name;

            model.Name = Utils.RemoveHtml(txtName.TextTrim);
            model.KeyWord = Utils.RemoveHtml(txtKeyWord.TextTrim);
            model.Step = TypeHelper.ParseInt(txtStep.TextTrim);
            model.Description = Utils.RemoveHtml(txtDescription.TextTrim);

            this.SubmitAlertAndParReset(m_FormInputValueTypeManage.Save(model));
            #endregion


        }

        public void LoadBase()
        {
            int.TryParse(InitRequestViewState("id"), out m_id);
            FormInputValueTypeInfo model = m_FormInputValueTypeManage.GetInfoById(m_id);
            if (model != null)
            {

                txtName.Text = model.Name;
                txtKeyWord.Text = model.KeyWord;
                txtStep.Text = model.Step.ToString();
                txtDescription.Text = model.Description;

                InitPageViewState("model", model);
                m_title = model.Name;

                // The keyword box is locked only for existing records, so a new record is the only
                // case where the key is typed in.
                txtKeyWord.Enabled = false;
            }
        }


    }
}
