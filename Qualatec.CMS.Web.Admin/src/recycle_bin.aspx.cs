/*
 * Shows the content items of one node whose PubStatus is -1, one pager page at a time. The node id
 * comes from the nodeid query value on every request, so postbacks from the pager still know which
 * node to load. BindData fetches the page that Pager1 is on and passes the total row count back to
 * it, and PageChanged calls BindData again.
 */
using System;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Qualatec.CMS.Config;
using Qualatec.CMS.Business;
using Qualatec.CMS.Model;
using Qualatec.CMS.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;
using Qualatec.Base;
using Qualatec.Base.Common;
using Qualatec.Base.Control;
using Qualatec.CMS.Web.UI;

namespace Qualatec.CMS.Web.Admin
{
    public partial class recycle_bin : BaseAdmin
    {
        #region 加载页面时的权限控制
        /// <summary>
        /// 页面通用权限编号
        /// </summary>
        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionKeys.PermissionEnum.Content_Del;
        } 
        #endregion

        protected bool m_IsAdd = true;
        protected int m_intNId = 0;
        protected int m_intId = 0;
        protected string m_strParentName = "";
        protected string m_strNodeName = "";
        protected NodeInfo m_NodeInfo = new NodeInfo();
        protected NodeManage m_NodeManage = new NodeManage();
        protected string m_strAction = "";
        protected int m_intRecordCount = 0;

        #region 加载页面时的权限控制
        protected void Page_Load(object sender, EventArgs e)
        {
            // Read outside the IsPostBack check, because PageChanged calls BindData on postbacks
            // and needs the node id.
            m_intNId = RequestHelper.RequestInt("nodeid");//显示栏目的ID
            m_strAction = RequestHelper.RequestString("ac");
            if (!IsPostBack)
            {
                LoadBase();
                BindData();

            }

        }
        #endregion

        public void LoadBase()
        {
        }

        protected void PageChanged(object sender, EventArgs e)
        {
            BindData();
        }

        public void BindData()
        {
            // With no positive node id, nothing is bound, and the repeater and pager keep their
            // state.
            if (m_intNId > 0)
            {
                // The filter keeps items with PubStatus -1 in this node, sorted newest id first,
                // and the total number of matching rows comes back in m_intRecordCount.
                rptrecyclelist.DataSource = new ContentManage().GetListByPager(Pager1.CurrentPage, Pager1.PageSize, " and PubStatus=-1  and NodeId=" + m_intNId, " ContentId desc", out m_intRecordCount);

                rptrecyclelist.DataBind();
                // The pager needs the total count, not only the rows of this page, to work out its
                // number of pages.
                Pager1.RecordCount = m_intRecordCount;
            }
        }
    }
}
