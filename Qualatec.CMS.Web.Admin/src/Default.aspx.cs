/*
 * Admin entry page with no content of its own: on every load, postback or not, Page_Load sends the
 * browser on to Admin_Index.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Qualatec.Base.Common;
using Qualatec.CMS.Config;
using static Qualatec.CMS.Plugin.PermissionKeys;
using Qualatec.CMS.Common;
using Qualatec.CMS.Web.UI;
using Qualatec.Base;
using Qualatec.CMS.Business;
using Qualatec.CMS.Model;
namespace Qualatec.CMS.Web.Admin
{
    public partial class Default : BaseAdmin
    {

        #region 控件

        protected HtmlHead Head1;
        protected HtmlForm form1;

        #endregion
        
        #region 核心

        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect is not a Page member, so this is a helper inherited through BaseAdmin.
            Redirect("Admin_Index.aspx");
        }
        #endregion

    }
}
