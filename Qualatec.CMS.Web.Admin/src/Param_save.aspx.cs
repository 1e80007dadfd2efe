/*
 * Adds or edits one system parameter that belongs to a parameter type selected by the cid query
 * value. On the first request LoadBase reads cid and VarKey, loads the type and, when VarKey names
 * an existing parameter, fills the form and locks the key. The submit handler reads cid and VarKey
 * back by the same keys, where an empty VarKey means add and a non-empty one means edit. Each
 * parameter is kept as a five-item ArrayList, and the submit builds it in the same order that
 * LoadBase reads it.
 */
using System;
using System.Collections;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;
using Qualatec.CMS.Config;
using Qualatec.CMS.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;
using Qualatec.Base.Common;
using Qualatec.Base;
using Qualatec.Base.Control;
using Qualatec.CMS.Web.UI;

namespace Qualatec.CMS.Web.Admin
{
    public partial class Param_save : BaseAdmin
    {
        #region 加载页面时的权限控制
        /// <summary>
        /// 页面通用权限编号
        /// </summary>
        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionKeys.PermissionEnum.SystemManage_SysParam;
        }
        #endregion

        protected bool m_IsAdd = true;
        protected int m_cid = 0;
        protected string m_VarKey = "";

        private ParamTypeManage m_ParamTypeManage = new ParamTypeManage();
        


        #region 变量


        protected string m_Title = "系统设置";
        protected string m_strRefer = "admin_setting.aspx?cid={0}";

        #endregion

        #region 加载页面时的权限控制
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadBase();
            }
        } 
        #endregion
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string ParamCheck = "参数名 、关键字或参数值";
            // All three text boxes must pass PageAssist.CheckForm, and ParamCheck, passed by ref,
            // is what the alert shows when any of them fails.
            if (!PageAssist.CheckForm(txtVarName, ref ParamCheck) || !PageAssist.CheckForm(txtVarKey, ref ParamCheck) || !PageAssist.CheckForm(txtVarValue, ref ParamCheck))
            {
                Alert(ParamCheck);
                return;
            }
            //保存值
            int.TryParse(GetRequestViewState("cid"), out m_cid);
            ParamTypeInfo oParamTypeInfo = m_ParamTypeManage.GetInfoById(m_cid);
            if (oParamTypeInfo != null)
            {
                //保存属性
                ArrayList arry = new ArrayList();
                // This is the decoded key that LoadBase stored, so an empty value means the form
                // is adding a parameter.
                m_VarKey = GetRequestViewState("VarKey").Trim();
                if (TypeHelper.IsEmpty(m_VarKey))
                {
                    // A non-null result means a parameter with this key already exists under the
                    // type's KeyWord, so the add is refused.
                    arry = SYSConfig.GetVarValue(txtVarKey.Text.Trim(), oParamTypeInfo.KeyWord);
                    if (arry != null)
                    {
                        Alert("操作出错，要添加的参数“" + txtVarKey.Text.Trim() + "”已经存在。");
                        return;
                    }
                    // GetVarValue returned null here, so a new list is needed before the values
                    // are appended.
                    arry = new ArrayList();

                }
                // The order here is key, name, value, value type, delete type, the same as indexes
                // 0 to 4 in LoadBase.
                arry.Add(txtVarKey.Text);
                arry.Add(txtVarName.Text);
                arry.Add(txtVarValue.Text);
                arry.Add(rbtValType.SelectedValue.Trim());
                arry.Add(rbtDelType.SelectedValue.Trim());
                // Fills the cid into the return address, and a cid of 0 or less gives
                // "admin_setting.aspx?cid=1".
                if (m_cid > 0)
                    m_strRefer = string.Format(m_strRefer, m_cid);
                else
                    m_strRefer = string.Format(m_strRefer, 1);
                SaveLog(LogKeys.OperObject.SysteParam, LogKeys.OperResult.Edit);

                // The save runs with the attribute list from VarAray.GetVarAttribute, and its
                // result decides what SubmitAlertAndThisNewLocation reports before it moves to the
                // settings page for this cid.
                SubmitAlertAndThisNewLocation(Config.SYSConfig.SaveVarValue(Config.VarAray.GetVarAttribute(), arry, oParamTypeInfo.KeyWord),
            "admin_setting.aspx?cid=" + m_cid);

            }
        }

        #region 用户控制方法
        public void LoadBase()
        {
            // A missing or non-numeric cid leaves m_cid at 0.
            int.TryParse(InitRequestViewState("cid"), out m_cid);
            if (m_cid > 0)
                m_strRefer = string.Format(m_strRefer, m_cid);
            else
                m_strRefer = string.Format(m_strRefer, 1);
            ParamTypeInfo oParamTypeInfo = m_ParamTypeManage.GetInfoById(m_cid);

            rbtValType.DataSource = PageAssist.GetAllVarInputType();
            rbtValType.DataTextField = "Key";
            rbtValType.DataValueField = "Value";
            rbtValType.DataBind();

            // The first input type is the default, and an existing parameter overrides it further
            // down.
            rbtValType.SelectedIndex = 0;

            if (oParamTypeInfo != null)
            {
                m_Title = oParamTypeInfo.Name;
                m_VarKey = InitRequestViewState("VarKey").Trim();

                // The key arrives escaped, so it is decoded with JScript unescape, and the decoded
                // form is stored so that the submit handler sees the same key.
                this.ViewState["VarKey"] = m_VarKey = Microsoft.JScript.GlobalObject.unescape(m_VarKey);
                ArrayList arry;
                if (!m_VarKey.Equals(string.Empty))
                {
                    // Items 0 to 4 of the result map to the five form fields in the order the
                    // submit handler writes them.
                    arry = Config.SYSConfig.GetVarValue(m_VarKey, oParamTypeInfo.KeyWord);
                    if (arry != null)
                    {
                        txtVarKey.Text = arry[0].ToString();
                        txtVarName.Text = arry[1].ToString();
                        txtVarValue.Text = arry[2].ToString();
                        rbtValType.SelectedValue = arry[3].ToString();
                        rbtDelType.SelectedValue = arry[4].ToString();
                        // In edit mode the key text box is disabled, so the key a parameter is
                        // found by cannot change.
                        txtVarKey.Enabled = false;
                        m_IsAdd = false;
                    }
                    else
                    {
                        Alert("操作出错，要修改的参数不存在");
                        // A key that is not found blocks submitting, so the form cannot save for
                        // it.
                        btnSubmit.Enabled = false;
                    }
                }

            }
            else
            {
                Alert("请通过正确的途径进入本页面");
            }
        }
        #endregion
    }
}
