/*
 * Code-behind with an empty load handler, so the page renders only its markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Qualatec.CMS.Web.Admin
{
    public partial class admin_node_task : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
