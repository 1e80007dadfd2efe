/*
 * Admin page that sets ChangePublishStatus as its required permission in SubPageInit, for the
 * UI.BaseAdmin base to use; its load handler does nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Qualatec.CMS.Web.Admin
{
    public partial class admin_publish_list : UI.BaseAdmin
    {
        protected override void SubPageInit()
        {
            m_SubPagePermission = Qualatec.CMS.Plugin.PermissionKeys.PermissionEnum.ChangePublishStatus;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
