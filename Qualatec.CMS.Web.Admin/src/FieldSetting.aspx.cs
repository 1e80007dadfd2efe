/*
 * Lets an administrator with system-configuration permission view and change three delete-related
 * options. The options are stored as one positional list in the system configuration. On first
 * load, LoadBase fetches the list and puts elements 1 to 3 into the three radio lists. On submit,
 * the handler fetches the list, overwrites those same three slots with the current selections and
 * saves the whole list back, so slot 0 and any slots after 3 go back as they were read. If either
 * fetch returns a missing or empty list, the browser is sent back to this same page.
 */
using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Qualatec.Base.Control;
using Qualatec.CMS.Config;
using Qualatec.CMS.Web.UI;
namespace Qualatec.CMS.Web.Admin
{
    public class FieldSetting : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected RadioButtonList rbtdefaultdelpage;
        protected RadioButtonList rbtdefaultdelimg;
        protected RadioButtonList rbtdefaultdelattr;
        protected Button btnSubmit;

        protected string m_Title = "附件删除设置";
        protected string m_strRefer = "FieldSetting.aspx";
        protected string m_ConfigTypeKey = SYSConfig.FieldSettingVar;
        protected string m_ParamKey = SYSConfig.FieldSettingTypeKey;
        /// <summary>
        /// Sets the system-configuration permission as the one this page requires.
        /// </summary>
        protected override void SubPageInit()
        {
            m_SubPagePermission = Plugin.PermissionKeys.PermissionEnum.CanSysConfig;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                LoadBase();
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The list is fetched again at submit time instead of being rebuilt from the form, so
            // slots with no control on this page keep their stored values.
            ArrayList aray = SYSConfig.GetVarValue(m_ConfigTypeKey, m_ConfigTypeKey);
            if (aray != null && aray.Count > 0)
            {
                aray[1] = rbtdefaultdelpage.SelectedValue;
                aray[2] = rbtdefaultdelimg.SelectedValue;
                aray[3] = rbtdefaultdelattr.SelectedValue;
                SubmitAlertAndThisNewLocation(SYSConfig.SaveVarValue(VarAray.GetFieldSettingAttribute(), aray, m_ConfigTypeKey), m_strRefer);
            }
            else
                ExecuteJs("window.location.href='" + m_strRefer + "'");
        }
        public void LoadBase()
        {

            ArrayList aray = SYSConfig.GetVarValue(m_ParamKey, m_ConfigTypeKey);
            if (aray != null && aray.Count > 0)
            {
                // Slot 0 has no control. Slots 1, 2 and 3 map to the page, image and attribute
                // radio lists in the same order that btnSubmit_Click writes them back, so the list
                // needs at least four elements.
                rbtdefaultdelpage.SelectedValue = aray[1].ToString().Trim();
                rbtdefaultdelimg.SelectedValue = aray[2].ToString().Trim();
                rbtdefaultdelattr.SelectedValue = aray[3].ToString().Trim();
            }
            else
            {
                // With no stored list, the page shows a warning and then sends the browser back to
                // this page by script.
                Alert("请通过正确的途径进入本页面");
                ExecuteJs("window.location.href='" + m_strRefer + "'");
            }
           
        }
    }
}
