/*
 * Lists time zones one page at a time, with deletion of a single row or a batch. BindData asks the
 * manager for the pager's current page and page size, binds the repeater, then gives the total
 * back to the pager. PageChanged and both delete handlers end by calling BindData, so the grid
 * always reflects the last change. Batch delete passes the posted "delid" value to DeleteInfoByIds
 * as one string.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Qualatec.CMS.Common;
using Qualatec.CMS.Config;
using Qualatec.CMS.Plugin;
using static Qualatec.CMS.Plugin.PermissionKeys;

namespace Qualatec.CMS.Web.Admin
{
    public partial class TimeZone_list : Qualatec.CMS.Web.UI.BaseAdmin
    {
        protected string m_strTitle = "时区管理";
        protected int m_cid = 0;
        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionEnum.TimeZone_List_View;
        }

        Qualatec.CMS.Business.TimeZoneManage m_TimeZoneManage = new Qualatec.CMS.Business.TimeZoneManage();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Later requests rely on view state or on the handlers' own BindData calls.
            if (!IsPostBack)
                BindData();
        }


        protected void lbtnDelete_Click(object sender, EventArgs e)
        {

            LinkButton obtn = (LinkButton)sender;
            int id = int.Parse(obtn.CommandArgument);
            // The delete result goes to SubmitAlertDelete before the list is rebound.
            SubmitAlertDelete(m_TimeZoneManage.DeleteInfoById(id));
            BindData();
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {

            string ids = Qualatec.Base.Common.RequestHelper.RequestString("delid");
            // An empty "delid" means nothing was selected, so the page alerts and rebinds without
            // deleting.
            if (ids.Length == 0)
            {
                base.Alert("请先选中要删除的信息");
                BindData();
                return;
            }
            else
            {
                SubmitAlertDelete(m_TimeZoneManage.DeleteInfoByIds(ids));
                BindData();
            }

        }

        protected void PageChanged(object sender, EventArgs e)
        {
            // The pager has already moved CurrentPage, so rebinding shows the new page.
            BindData();
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            int intTotlecount = 0;
            // An empty condition string lists all rows. intTotlecount receives the count across
            // all pages, not just this page.
            this.rptList.DataSource = m_TimeZoneManage.GetListByPager(UC_Pager.CurrentPage, UC_Pager.PageSize, "", " TimeZoneId ", out intTotlecount);
            this.rptList.DataBind();
            // This must come after the query, because the total only arrives through the out
            // parameter.
            this.UC_Pager.RecordCount = intTotlecount;
        }

    }
}
