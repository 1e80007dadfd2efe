/*
 * Lists the entries of one parameter type's config and deletes them singly or in bulk. The type id
 * arrives as cid on the first request and is kept in view state, so each postback re-reads it,
 * looks up the parameter type and uses its KeyWord to address the config store. After each delete
 * LoadBase rebinds the repeater from that store.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Qualatec.CMS.Config;
using Qualatec.CMS.Web.UI;
using Qualatec.CMS.Business;
using Qualatec.CMS.Model;
using Qualatec.CMS.Plugin;
using Qualatec.Base.Common;
using Qualatec.CMS.Common;
namespace Qualatec.CMS.Web.Admin
{
    public partial class Param_list : BaseAdmin
    {
        ParamTypeManage oParamTypeManage = new ParamTypeManage();
        protected string m_strTitle = "";
		protected int m_cid = 0;
		protected override void SubPageInit()
		{
			m_SubPagePermission = PermissionKeys.PermissionEnum.Del;
		}
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				base.InitRequestViewState("cid");
				LoadBase();
			}
		}
        protected void lbtnDelete_Click(object sender, EventArgs e)
        {
            LinkButton btn = (LinkButton)sender;
            ArrayList list = new ArrayList();
            // A single-row delete sends a one-item list, so it shares DelConfigValue with the bulk
            // path.
            list.Add(btn.CommandArgument);
            int.TryParse(base.GetRequestViewState("cid"), out m_cid);
            ParamTypeInfo paramType = new ParamTypeInfo();
            paramType = oParamTypeManage.GetInfoById(m_cid);
            base.SubmitAlertDelete(SYSConfig.DelConfigValue(list, paramType.KeyWord));
            this.LoadBase();
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // delid holds the ticked ids joined by commas; "3,5" becomes the list ["3", "5"], each
            // item added as the raw string.
            string strid = RequestHelper.RequestString("delid");
            if (strid.Length == 0)
            {
                base.Alert("请先选中要删除的信息");
                this.LoadBase();
                return;
            }
            ArrayList list = new ArrayList();
            string[] ArrIdStr = strid.Split(',');
            foreach (string idstr in ArrIdStr)
            {
                list.Add(idstr);
            }
			int.TryParse (base.GetRequestViewState ("cid"), out m_cid);
            ParamTypeInfo paramType = new ParamTypeInfo();
            paramType = oParamTypeManage.GetInfoById(m_cid);
            base.SubmitAlertDelete(SYSConfig.DelConfigValue(list, paramType.KeyWord));
            // Only the bulk path writes a log entry, and it does so after the delete result has
            // been shown.
            base.SaveLog(LogKeys.OperObject.Param, LogKeys.OperResult.Del);
            
            this.LoadBase();
        }

        //加载数据
        public void LoadBase()
        {
			int.TryParse(base.GetRequestViewState("cid"), out m_cid);
            // With no valid cid the repeater is left unbound and the title stays empty; an unknown
            // type returns the same way.
            if (m_cid > 0)
            {
                ParamTypeInfo paramType = new ParamTypeInfo();
                paramType = oParamTypeManage.GetInfoById(m_cid);
                if (paramType == null)
                {
                    return;
                }
                m_strTitle = paramType.Name;
                rptList.DataSource = SYSConfig.GetDataSource(paramType.KeyWord, "//items");
                rptList.DataBind();
            }
        }
    }
}
