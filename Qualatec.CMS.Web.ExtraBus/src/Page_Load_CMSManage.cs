/*
 * Redirects to Default.aspx under the configured CMS admin root; when that setting is empty,
 * nothing is done here.
 */
using System;

using System.Web;
using Qualatec.Base.Common;

namespace Qualatec.CMS.Web.ExtraBus
{
    /// <summary>
    /// cms后台的入口
    /// </summary>
    public class Page_Load_CMSManage : BasePage
    {
        protected override void OnInit(EventArgs e)
        {
            string strAdminPath = Qualatec.CMS.Config.CMSConfig.AdminRoot;
            if (!TypeHelper.IsEmpty(strAdminPath))
                Response.Redirect(strAdminPath + "/Default.aspx");
        }


    }
}
