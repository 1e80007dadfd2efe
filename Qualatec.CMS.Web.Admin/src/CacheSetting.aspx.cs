/*
 * Admin page that switches caching on or off and purges cached entries. On the first request
 * LoadBase fills the on/off radio list from slot 1 of the stored cache settings and binds the
 * purge checkboxes to the known cache key patterns. Submit writes the chosen flag back into that
 * slot, removes every entry matching each ticked pattern and saves the settings. Clear All empties
 * the whole cache and saves the settings unchanged. Both handlers log the operation first and end
 * by alerting and reloading this page.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Qualatec.CMS.Config;
using Qualatec.CMS.Model;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Web.UI;
namespace Qualatec.CMS.Web.Admin
{
    public partial class CacheSetting : BaseAdmin
    {
        protected string m_Title = "缓存";
		protected string m_strRefer = "CacheSetting.aspx";
        protected string m_ConfigTypeKey = SYSConfig.CacheSettingVar;
        protected string m_ParamKey = SYSConfig.CacheSettingParamTypeKey;
   
        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionKeys.PermissionEnum.Edit;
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
            base.SaveLog(LogKeys.OperObject.Cache, LogKeys.OperResult.Edit);

                ArrayList list = SYSConfig.GetVarValue(m_ConfigTypeKey, m_ConfigTypeKey);
                if (list != null && list.Count > 0)
                {
                    // Slot 1 is the same entry LoadBase shows in the radio list, so the on/off
                    // flag round-trips through one position of the stored list.
                    list[1] = rbtCacheEnable.SelectedValue;
                    foreach (ListItem item in chkClearCacheList.Items)
                    {
                        // Each checkbox value is a pattern bound from CacheKeys, so one tick can
                        // drop many entries; unticked patterns leave their entries in place.
                        if (item.Selected)
                            ICacheAccess.GetInstance().RemoveByRegexp(item.Value);

                    }
                    base.SubmitAlertAndThisNewLocation(SYSConfig.SaveVarValue(VarAray.GetCacheSettingAttribute(), list, m_ConfigTypeKey), m_strRefer);
                }
                else
                    base.ExecuteJs("window.location.href='" + m_strRefer + "'");
            
        }
        protected void btnClearAll_Click(object sender, EventArgs e)
        {
            base.SaveLog(LogKeys.OperObject.Cache, LogKeys.OperResult.Edit);
            //清所有缓存
            ICacheAccess.GetInstance().Clear();
            // The settings are re-read and saved as they are, so this handler ends on the same
            // save-and-alert path as Submit.
            ArrayList list = SYSConfig.GetVarValue(m_ConfigTypeKey, m_ConfigTypeKey);
            base.SubmitAlertAndThisNewLocation(SYSConfig.SaveVarValue(VarAray.GetCacheSettingAttribute(), list, m_ConfigTypeKey), m_strRefer);
        }
    
        public void LoadBase()
        {
            ArrayList CacheSetList = SYSConfig.GetVarValue(m_ParamKey, m_ConfigTypeKey);
            if (CacheSetList != null && CacheSetList.Count > 0)
            {
                rbtCacheEnable.SelectedValue = CacheSetList[1].ToString().Trim();
                chkClearCacheList.DataSource =CacheKeys.GetAllCacheClearKeys();
                chkClearCacheList.DataTextField = "key";
                chkClearCacheList.DataValueField = "value";
                chkClearCacheList.DataBind();
            }
            else
            {
                base.Alert("请通过正确的途径进入本页面");
                base.ExecuteJs("window.location.href='" + m_strRefer + "'");
            }
        }
    }
}
