/*
 * Signs the administrator out through the admin user access instance, then redirects to
 * Login.aspx. Passing false to Redirect lets the current request finish normally instead of ending
 * it with an exception.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;

using Qualatec.CMS.Web.UI;

using Qualatec.CMS.Common;
using Qualatec.CMS.Business;
using Qualatec.CMS.Model;

using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;

namespace Qualatec.CMS.Web.Admin
{
    /// <summary>
    /// 退出登录
    /// </summary>
    public partial class logout : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            IAdminUserAccess.GetInstance().LoginOut();
            Response.Redirect("Login.aspx",false);

           
        }
    }
}
