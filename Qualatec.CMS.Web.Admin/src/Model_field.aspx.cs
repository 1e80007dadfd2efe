/*
 * Adds or edits one field of a content model. On the first request, LoadBase checks that "cid"
 * names an existing model and keeps that model in view state. BindData then fills the type, input,
 * limit, value-type and picker dropdowns. If an "id" is present, it loads that field, keeps it in
 * view state and copies it into the controls. On submit, both objects are read back from view
 * state and the control values are copied onto the field object. The field is saved, an add or
 * update log entry is written, and the browser is sent back to the model's edit page.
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
    public class Model_field : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox txtName;
        protected TextBox txtFieldName;
        protected DropDownList ddlFieldTypeStr;
        protected TextBox txtFieldLength;
        protected TextBox txtDefaultValue;
        protected DropDownList ddlFormInputType;
        protected DropDownList ddlFormInputLimitType;
        protected DropDownList ddlFormInputValueType;
        protected DropDownList ddlFieldInputPicker;
        protected CheckBox chkIsContribute;
        protected CheckBox chkIsSearch;
        protected CheckBox chkIsCollect;
        protected CheckBox chkIsEdit;
        protected Button btnSubmit;

        protected override void SubPageInit()
        {
            this.m_SubPagePermission = PermissionKeys.PermissionEnum.Add | PermissionKeys.PermissionEnum.Edit;
        }
        protected bool m_IsAdd = true;
        protected int m_cid = 0;
        protected int m_id = 0;
        protected string m_Title = "";
        /// <summary>
        /// 本模型信息
        /// </summary>
        protected ModelInfo m_ModelInfo = new ModelInfo();
        /// <summary>
        /// 本模型字段信息
        /// </summary>
        protected ModelFieldInfo m_ModelFieldInfo = new ModelFieldInfo();
        protected ModelManage m_ModelManage = new ModelManage();
        protected ModelFieldManage m_ModelFieldManage = new ModelFieldManage();
        /// <summary>
        /// The {0} placeholder is filled with the model id. The field is reset to this template on
        /// every request, so formatting it once per request is safe.
        /// </summary>
        protected string m_strRefer = "Model_save.aspx?id={0}";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Enforces the content-model editing version limit before any loading or saving
            // happens.
            AlertForNoPermissionControl(VersionLimit.ContentModelEdit);

            if (!IsPostBack)
            {
                LoadBase();

                BindData();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string msg = "标识 、表字段名";
            if (!PageAssist.CheckForm(txtName, ref msg) || !PageAssist.CheckForm(txtFieldName, ref msg ))
            {
                Alert(msg);
                return;
            }

            // Both objects come from view state written during the first request: "modelinfo" in
            // LoadBase and "modelfield" in BindData, the latter only when editing.
            m_ModelInfo = GetPageViewState("modelinfo") as ModelInfo;
            m_ModelFieldInfo = GetPageViewState("modelfield") as ModelFieldInfo;
            // In add mode no field was stored, so a new field object is created and Save receives
            // one with no existing id.
            if (m_ModelFieldInfo == null)
            {
                m_ModelFieldInfo = new ModelFieldInfo();
            }

            m_ModelFieldInfo.ModelId = m_ModelInfo.ModelId;
            // Text inputs are first filtered through TextFilterSQL, then trimmed, and then
            // stripped of HTML.
            m_ModelFieldInfo.Name = Utils.RemoveHtml(txtName.TextFilterSQL.Trim());

            m_ModelFieldInfo.FieldName = Utils.RemoveHtml(txtFieldName.TextFilterSQL.Trim());
            m_ModelFieldInfo.FieldTypeStr = ddlFieldTypeStr.SelectedValue;
            // TypeHelper.ParseInt turns the length and the selected dropdown values into integers
            // for the saved field.
            m_ModelFieldInfo.FieldLength = TypeHelper.ParseInt(txtFieldLength.TextTrim);
            m_ModelFieldInfo.DefaultValue =Utils.RemoveHtml(txtDefaultValue.TextFilterSQL.Trim());

            m_ModelFieldInfo.FormInputTypeId = TypeHelper.ParseInt(ddlFormInputType.SelectedValue);
            m_ModelFieldInfo.FormInputLimitTypeId = TypeHelper.ParseInt(ddlFormInputLimitType.SelectedValue);
            m_ModelFieldInfo.FormInputValueTypeId = TypeHelper.ParseInt(ddlFormInputValueType.SelectedValue);
            m_ModelFieldInfo.FieldInputPicker = ddlFieldInputPicker.SelectedValue;
            m_ModelFieldInfo.IsContribute = chkIsContribute.Checked;
            m_ModelFieldInfo.IsSearch = chkIsSearch.Checked;
            m_ModelFieldInfo.IsCollect = chkIsCollect.Checked;
            m_ModelFieldInfo.IsEdit = chkIsEdit.Checked;
            m_strRefer = string.Format(m_strRefer, m_ModelInfo.ModelId);

            EnumSubmitResult esr = this.m_ModelFieldManage.Save(m_ModelFieldInfo);
            
            // The log entry is an update when the field object holds a positive ModelFieldId after
            // Save, and an add otherwise. Both entries record "modelId:fieldId".
            if (m_ModelFieldInfo.ModelFieldId > 0)
            {
                SaveLog(LogKeys.OperObject.Model, LogKeys.OperResult.Update, m_ModelFieldInfo.ModelId.ToString() + ":" + m_ModelFieldInfo.ModelFieldId);
            }
            else
            {
                SaveLog(LogKeys.OperObject.Model, LogKeys.OperResult.Add, m_ModelFieldInfo.ModelId.ToString() + ":" + m_ModelFieldInfo.ModelFieldId);
            }

            // After the alert, the browser goes to the owning model's edit page whatever the save
            // result was.
            SubmitAlertAndThisNewLocation(esr, "Model_save.aspx?id=" + m_ModelInfo.ModelId);
        }
        /// <summary>
        /// 加载基本信息
        /// </summary>
        public void LoadBase()
        {
            // Here "cid" is the model id and "id" is the field id. Both are kept in view state for
            // later postbacks.
            int.TryParse(InitRequestViewState("cid"), out m_cid);
            int.TryParse(InitRequestViewState("id"), out m_id);

            m_strRefer = string.Format(m_strRefer, m_cid);

            m_ModelInfo = m_ModelManage.GetInfoById(m_cid);
            // The page needs a positive model id that resolves to a model. Otherwise it alerts and
            // skips storing "modelinfo".
            if (m_cid <= 0 || m_ModelInfo == null)
            {
                Alert("请通过正确的途径进入本页面");
                return;
            }
            m_Title = m_ModelInfo.Name + "模型";

            InitPageViewState("modelinfo", m_ModelInfo);
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            // The dropdowns must be bound before the edit branch sets SelectedValue. Setting a
            // value that is not among a list's items makes ASP.NET throw.
            ddlFieldTypeStr.DataSource = PageAssist.GetAllFieldType(CMSConfig.AdminRoot);
            ddlFieldTypeStr.DataBind();

            ddlFormInputType.DataSource = new FormInputTypeManage().GetListByCondition(0, "", " FormInputTypeId asc");
            ddlFormInputType.DataBind();
            ddlFormInputLimitType.DataSource = new FormInputLimitTypeManage().GetListByCondition(0, "", "FormInputLimitTypeId asc ");
            ddlFormInputLimitType.DataBind();
            ddlFormInputValueType.DataSource = new FormInputValueTypeManage().GetListByCondition(0, "", " FormInputValueTypeId asc ");
            ddlFormInputValueType.DataBind();
            ddlFieldInputPicker.DataSource = PageAssist.GatAllFieldInputPicker();
            // The picker source is a key/value collection: each item's "value" is shown as the
            // text and its "key" is saved.
            ddlFieldInputPicker.DataTextField = "value";
            ddlFieldInputPicker.DataValueField = "key";
            ddlFieldInputPicker.DataBind();
            
       
            // A positive id means edit mode. Zero or an unparsable id leaves the form blank for a
            // new field.
            int.TryParse(GetRequestViewState("id"), out m_id);
            if (m_id > 0)//编辑
            {
                m_IsAdd = false;
                m_ModelFieldInfo = m_ModelFieldManage.GetInfoById(m_id);
                // The loaded field is stored so that the postback updates this same object, with
                // its id, instead of creating a new one.
                InitPageViewState("modelfield", m_ModelFieldInfo);
                //基本信息
                txtName.Text = m_ModelFieldInfo.Name;

                txtFieldName.Text = m_ModelFieldInfo.FieldName;
                ddlFieldTypeStr.SelectedValue = m_ModelFieldInfo.FieldTypeStr;
                txtFieldLength.Text = m_ModelFieldInfo.FieldLength.ToString();
                txtDefaultValue.Text = m_ModelFieldInfo.DefaultValue;

                ddlFormInputType.SelectedValue = m_ModelFieldInfo.FormInputTypeId.ToString();
                ddlFormInputLimitType.SelectedValue = m_ModelFieldInfo.FormInputLimitTypeId.ToString();
                ddlFormInputValueType.SelectedValue = m_ModelFieldInfo.FormInputValueTypeId.ToString();
                chkIsContribute.Checked = m_ModelFieldInfo.IsContribute;

                ddlFieldInputPicker.SelectedValue = m_ModelFieldInfo.FieldInputPicker;
                chkIsSearch.Checked = m_ModelFieldInfo.IsSearch;
                chkIsCollect.Checked = m_ModelFieldInfo.IsCollect;
                chkIsEdit.Checked = m_ModelFieldInfo.IsEdit;
            }
        }
    }
}
