/*
 * Loads the node named by the nodeid query value for the page to display. The id is read on every
 * request, but the node is fetched only on the first one. An id of 0 or less, or an id that is not
 * found, leaves an empty NodeInfo.
 */
using System;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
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
    public partial class Site_Recycle_Bin : BaseAdmin
    {
        #region 加载页面时的权限控制
        /// <summary>
        /// 页面通用权限编号
        /// </summary>
        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionKeys.PermissionEnum.Node_Del;
        }
        #endregion

        protected int m_intNodeId = 0;

        private NodeManage oNodeManage = new NodeManage();

        protected NodeInfo oNodeInfo = new NodeInfo();


        #region 加载页面时的权限控制
        protected void Page_Load(object sender, EventArgs e)
        {
            // RequestHelper.RequestInt gives an int, and an id of 0 or less skips the lookup in
            // LoadData.
            m_intNodeId = RequestHelper.RequestInt("nodeid");

            if (!IsPostBack)
            {
                LoadBase();
                LoadData();
            }
        }
        #endregion

        public void LoadBase()
        {
        }

        public void LoadData()
        {
            if (m_intNodeId > 0)
            {
                oNodeInfo = oNodeManage.GetInfoById(m_intNodeId);
                // An empty NodeInfo takes the place of a missing node, so oNodeInfo is never null
                // after LoadData.
                if (oNodeInfo == null)
                {
                    oNodeInfo = new NodeInfo();
                }
            }
        }
    }
}
