/*
 * Shows the current display order of the node named by the nodeid query value in the SortWeight
 * box. It runs on every request, postbacks included, and nothing here saves a changed value.
 */
using System;
using Qualatec.Base.Control;
using Qualatec.Base.Common;
using Qualatec.CMS.Business;
using Qualatec.CMS.Model;

using Qualatec.CMS.Plugin;
using Qualatec.CMS.Web.UI;

namespace Qualatec.CMS.Web.Admin
{
    public class Sort_Node : BaseAdmin
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Qualatec.Base.Control.TextBox SortWeight;

        /// <summary>
        /// 扩展权限KEY
        /// </summary>
        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionKeys.PermissionEnum.Catalog;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            int nodeid=RequestHelper.RequestInt("nodeid");
            // Values of 0 or less skip the lookup and leave the box as rendered.
            if (nodeid > 0)
            {
                NodeManage oNodeManage = new NodeManage();
                NodeInfo oNodeInfo = oNodeManage.GetInfoById(nodeid);
                // An id with no matching node also leaves the box unchanged.
                if (oNodeInfo != null) SortWeight.Text = oNodeInfo.DisplayOrder.ToString();
            }
        }
    }
}
