/*
 * Backs an admin page that runs no code of its own on load and only declares its required
 * permission, SiteAdd, through SubPageInit.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Qualatec.CMS.Web.UI;
using static Qualatec.CMS.Plugin.PermissionKeys;

namespace Qualatec.CMS.Web.Admin
{
    public partial class PublishFileFormat : BaseAdmin
    {

        #region 控件

        protected HtmlForm form1;

        #endregion

        #region 重写

        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionEnum.SiteAdd;            
        }

        #endregion

        #region 核心

        /// <summary>
        /// Nothing is loaded or bound here, so the page shows only what its markup contains.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
