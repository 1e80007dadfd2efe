/*
 * Code-behind for the site publish admin page. It requires ModifyContent permission and declares a
 * content_num text box, but Page_Load is empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
namespace Qualatec.CMS.Web.Admin
{
    public class admin_sitePublish : Qualatec.CMS.Web.UI.BaseAdmin
    {
        protected System.Web.UI.HtmlControls.HtmlForm form;
        protected Qualatec.Base.Control.TextBox content_num;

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
