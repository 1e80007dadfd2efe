/*
 * Lists PSN entries for administration and lets a row be deleted. On the first request the page
 * fills the type drop-down and binds the whole list to the repeater. Postbacks keep both from view
 * state. A row's delete link writes a log entry, deletes by the id in its CommandArgument, hands
 * the result to SubmitAlertDelete and rebinds.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Qualatec.CMS.Business;
using Qualatec.CMS.Common;
using Qualatec.CMS.Model;
using Qualatec.CMS.Config;
using Qualatec.CMS.Publish;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;
using static Qualatec.CMS.Plugin.PermissionKeys;

namespace Qualatec.CMS.Web.Admin
{
    public partial class PSN_list : Qualatec.CMS.Web.UI.BaseAdmin
    {
        private Qualatec.CMS.Business.PSNManage mPSNManage = new Qualatec.CMS.Business.PSNManage();

        protected bool m_IsAdd = true;
        protected int m_id = 0;
        protected string m_Title = "";
        protected override void SubPageInit()
        {
            // Records the permission key for this page in the inherited field.
            m_SubPagePermission = PermissionEnum.PSN_List_View;
        }
        #region 事件
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request keeps postback values, and later rebinds happen
            // inside the event handlers.
            if (!IsPostBack)
            {
                LoadBase();
                BindData();
            }
        }

        protected void lbtnDelete_Click(object sender, EventArgs e)
        {
            LinkButton obtn = (LinkButton)sender;
            int id = 0;
            // When CommandArgument is not a number, TryParse leaves id at 0, so the log entry and
            // the delete both use 0.
            int.TryParse(obtn.CommandArgument, out id);


            SaveLog(LogKeys.OperObject.PSN, LogKeys.OperResult.Delete, id.ToString());


            SubmitAlertDelete(mPSNManage.DeleteInfoById(id));
            // Rebinding is needed because otherwise the repeater redraws the rows restored from
            // view state, including the deleted one.
            BindData();
        }
        #endregion

        #region 方法
        public void LoadBase()
        {
            this.ddlType.DataSource = PageAssist.GetAllPSNType(CMSConfig.AdminRoot);
            this.ddlType.DataBind();
        }

        public void BindData()
        {
            // There is no pager, so each bind fetches the full list.
            this.rptList.DataSource = this.mPSNManage.GetListByCondition(0, "", " psnid asc");
            this.rptList.DataBind();
        }
        #endregion
    }
}
