/*
 * Admin action that re-synchronises the content of one node with the node it inherits from, then
 * redirects to that node's content list. Page_Load reads nodeid and runs the permission check for
 * positive ids. On first load LoadBase requires the node to exist with NodeTypeId 2, and requires
 * its InheritNodeID to resolve to an existing node. It then calls
 * ContentManage.UpdateAllSyncContent with both nodes and the current admin's id.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Qualatec.Base.Common;
using Qualatec.CMS.Business;
using Qualatec.CMS.Common;
using Qualatec.CMS.Model;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.UserManage;
using Qualatec.CMS.Web.UI;

namespace Qualatec.CMS.Web.Admin
{
    /// <summary>
    /// Node_syncContent 的摘要说明。
    /// </summary>
    public class Node_syncContent : BaseAdmin
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected int m_nodeid = 0;
        protected NodeInfo m_NodeInfo = new NodeInfo();
        protected NodeManage m_NodeManage = new NodeManage();

        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionKeys.PermissionEnum.NodeAdd;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The permission check runs only for positive ids; 0 or a missing value skips it.
            m_nodeid = RequestHelper.RequestInt("nodeid");
            if (m_nodeid > 0)
                this.AlertForNoPermission(this.CheckIsHavePermission(m_nodeid));

            if (!IsPostBack)
            {
                LoadBase();
            }
        }

        public void LoadBase()
        {
            m_NodeInfo = m_NodeManage.GetInfoById(m_nodeid);
            // Only nodes of type 2 are accepted; a missing node or any other type triggers the
            // alert script through ExecuteJsWidthEnd.
            if (m_NodeInfo == null || m_NodeInfo.NodeTypeId != 2)
            {
                this.ExecuteJsWidthEnd("alert('结点信息不正确');");
            }

            NodeInfo parentNodeInfo = m_NodeManage.GetInfoById(m_NodeInfo.InheritNodeID);
            if (parentNodeInfo == null)
            {
                this.ExecuteJsWidthEnd("alert('父节点不存在');");
            }
            // The acting admin's id is taken by casting the base user object to AdminUserInfo.
            new ContentManage().UpdateAllSyncContent(m_NodeInfo, parentNodeInfo, (base.m_IAdminUser.getUserBaseInfo() as AdminUserInfo).UserBaseId);
            this.Redirect("../publish/content_list.aspx?nodeid=" + m_NodeInfo.NodeId);
        }
    }
}
