/*
 * Admin page that only sets its required permission to ModifyContent during sub-page
 * initialisation. Page_Load is empty, so the page adds nothing else of its own on the server.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
namespace Qualatec.CMS.Web.Admin
{
    public class ConfirmDestroyContent : Qualatec.CMS.Web.UI.BaseAdmin
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form;

        protected override void SubPageInit()
        {
            m_SubPagePermission =
                Qualatec.CMS.Plugin.PermissionKeys.PermissionEnum.ModifyContent;
        }
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
