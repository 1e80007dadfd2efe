/*
 * Lists plugins on an admin page that is guarded by the "Plugin_List" extra permission key rather
 * than a permission enum value. The repeater is bound only on the first request, to the "//items"
 * entries of the "Plugin" configuration data source; postbacks do not rebind it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Qualatec.CMS.Business;
using Qualatec.CMS.Model;
using Qualatec.CMS.UserManage;
using Qualatec.CMS.Common;
using Qualatec.CMS.Web.UI;
using Qualatec.Base.Common;
using Qualatec.Base.Control;
using Qualatec.CMS.Config;


namespace Qualatec.CMS.Web.Admin
{
	public class Plugin_list : BaseAdmin
	{
		protected HtmlForm Form2;

		protected Qualatec.Base.Control.Repeater rptList;

		protected string m_title = "插件管理";


		protected override void SubPageInit()
		{
			m_strPagePermissionExtraKey = "Plugin_List";
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
				LoadBase();
			}
		}


		public void LoadBase()
		{
			rptList.DataSource = SYSConfig.GetDataSource("Plugin", "//items");
			rptList.DataBind();
		}



	}
}
