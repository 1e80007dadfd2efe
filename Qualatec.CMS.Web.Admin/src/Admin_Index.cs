/*
 * Renders the admin home page's plugin menu on every request, postbacks included. The markup that
 * ltPlugin starts with is used as a format template, and one copy is appended per row of the
 * Plugin configuration's items, with {0} taking the row's PluginControlAction and {1} its
 * PluginName.
 */
namespace Qualatec.CMS.Web.Admin
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Qualatec.CMS.Plugin;
    using Qualatec.CMS.Model;
    using Qualatec.CMS.Business;
    using Qualatec.CMS.Config;
    using Qualatec.CMS.Common;
    using Qualatec.CMS.Web.UI;
    using Dt = Qualatec.Base.Common;

    public class Admin_Index : Qualatec.CMS.Web.UI.BaseAdmin
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected Qualatec.Base.Control.Literal ltPlugin;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            this.LoadBase();
        }

        protected void LoadBase()
        {
            // Saved before clearing so that each row formats the original template rather than the
            // output built up so far.
            string tempcontent = ltPlugin.Text;
            ltPlugin.Text = "";
            DataTable dt = SYSConfig.GetDataSource("Plugin", "//items");
            foreach (DataRow dr in dt.Rows)
            {
                ltPlugin.Text += string.Format(tempcontent, new object[] {
				dr["PluginControlAction"],
				dr["PluginName"]
			});
            }
        }
    }
}
