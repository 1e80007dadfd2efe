/*
 * Settings page for the advertisement plugin. It reads the plugin's configuration from SYSConfig
 * as an ArrayList and shows each entry in a form control. On submit it writes the edited values
 * back into the same positions and saves the array. Positions come from the
 * VarAray.AdvertisementConfig enum, and both loading and saving pass the array through CheckConfig
 * first.
 */
using System;
using System.Collections;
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
using Qualatec.CMS.Plugin;
using static Qualatec.CMS.Plugin.PermissionKeys;
using Qualatec.CMS.Web.UI;

namespace Qualatec.CMS.Web.Admin
{
    public partial class advertisement_setting : Qualatec.CMS.Web.UI.BaseAdmin
    {
        protected string m_Title = "编辑插件信息";
        protected string m_strRefer = "advertisement_list.aspx";
        /// <summary>
        /// Together these two keys locate the config entry for both GetVarValue calls.
        /// m_ConfigTypeKey is also the save target and the detail written to the log.
        /// </summary>
        protected string m_ConfigTypeKey = SYSConfig.AdsVar;
        protected string m_ParamKey = SYSConfig.AdsParamTypeKey;
        protected override void SubPageInit()
        {
            m_strPagePermissionExtraKey = "Plugin_Advertisement";
        }


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                //载入信息
                LoadBase();
            }
        }


        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string m_RootDir = txtAdvertisementRoot.Text.Trim();
            string m_subPSNDir = txtAdvertisementUpLoadRootPSN.Text.Trim();

            // An empty root becomes "/", and any root not starting with "/" gets one prepended.
            // For example, "ads" becomes "/ads", while "/ads" is kept as is.
            if (m_RootDir == "")
            {
                m_RootDir = "/";

            }
            else if (m_RootDir.IndexOf("/") != 0)
            {
                m_RootDir = "/" + m_RootDir;
            }

            if (m_subPSNDir == "")
            {
                m_subPSNDir = "/";
            }
            else if (m_subPSNDir.IndexOf("{PSN") != 0)
            {
                if (m_subPSNDir.IndexOf("/") != 0)
                {
                    m_subPSNDir = "/" + m_subPSNDir;
                }
            }


            // The stored array is read again, and only the seven entries assigned below are
            // replaced, so positions not assigned here keep their saved values.
            ArrayList m_VarArray = SYSConfig.GetVarValue(m_ParamKey, m_ConfigTypeKey);
            CheckConfig(m_VarArray);
            m_VarArray[(int)VarAray.AdvertisementConfig.AdvertisementDynamicAccessUrl] = txtAdvertisementDynamicAccessUrl.Text.Trim();
            m_VarArray[(int)VarAray.AdvertisementConfig.AdvertisementRoot] = m_RootDir;
            m_VarArray[(int)VarAray.AdvertisementConfig.AdvertisementDel] = rbtAdvertisementDel.SelectedValue;
            m_VarArray[(int)VarAray.AdvertisementConfig.AdvertisementTypeDefault] = rbtAdvertisementTypeDefault.SelectedValue;
            m_VarArray[(int)VarAray.AdvertisementConfig.AdvertisementUpLoadRootPSN] = m_subPSNDir;
            m_VarArray[(int)VarAray.AdvertisementConfig.AdvertisementSkipURL] = txtAdvertisementSkipURL.Text.Trim();
            m_VarArray[(int)VarAray.AdvertisementConfig.AdvertisementUpLoadRootUrl] = txtAdvertisementUpLoadRootUrl.Text.Trim();
            // The log is written before SaveVarValue runs, so it is recorded whatever the save
            // result. That result and m_strRefer are then passed to SubmitAlertAndThisNewLocation.
            SaveLog(LogKeys.OperObject.Plugin, LogKeys.OperResult.Plugin_SetConfig, m_ConfigTypeKey);
            SubmitAlertAndThisNewLocation(SYSConfig.SaveVarValue(VarAray.GetAdvertisementAttribute(), m_VarArray, m_ConfigTypeKey), m_strRefer);
        }

        public void LoadBase()
        {
            ArrayList m_VarArray = SYSConfig.GetVarValue(m_ParamKey, m_ConfigTypeKey);
            CheckConfig(m_VarArray);
            // The enable switch is set from the lowercased text of SYSConfig.AdsEnable rather than
            // from the array, and btnSubmit_Click does not save it.
            rbtAdvertisementEnable.SelectedValue = SYSConfig.AdsEnable.ToString().ToLower();
            // Each entry is converted with ToString and trimmed for display, so surrounding spaces
            // in stored values do not show in the boxes.
            txtAdvertisementDynamicAccessUrl.Text = m_VarArray[(int)VarAray.AdvertisementConfig.AdvertisementDynamicAccessUrl].ToString().Trim();
            txtAdvertisementRoot.Text = m_VarArray[(int)VarAray.AdvertisementConfig.AdvertisementRoot].ToString().Trim();
            rbtAdvertisementDel.SelectedValue = m_VarArray[(int)VarAray.AdvertisementConfig.AdvertisementDel].ToString().Trim();
            rbtAdvertisementTypeDefault.SelectedValue = m_VarArray[(int)VarAray.AdvertisementConfig.AdvertisementTypeDefault].ToString().Trim();
            txtAdvertisementUpLoadRootPSN.Text = m_VarArray[(int)VarAray.AdvertisementConfig.AdvertisementUpLoadRootPSN].ToString().Trim();
            txtAdvertisementSkipURL.Text = m_VarArray[(int)VarAray.AdvertisementConfig.AdvertisementSkipURL].ToString().Trim();
            txtAdvertisementUpLoadRootUrl.Text = m_VarArray[(int)VarAray.AdvertisementConfig.AdvertisementUpLoadRootUrl].ToString().Trim();
        }

        /// <summary>
        /// When GetVarValue returned null, shows an alert and runs script that sends the browser to
        /// m_strRefer. A non-null array passes through with no effect.
        /// </summary>
        public void CheckConfig(ArrayList oVarArray)
        {
            if (oVarArray == null)
            {
                Alert("请通过正确的途径进入本页面");
                ExecuteJs("window.location.href='" + m_strRefer + "'");
            }
        }
    }
}
