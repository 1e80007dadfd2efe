/*
 * Builds the HTML option list of all nodes for a node selector when the ac query value is "add" or
 * "edit". Nodes come in tree order, each indented according to its Level, and the node named by
 * nodeid is preselected. The query values are read on every request, but strOptions is filled only
 * on the first GET, so it stays empty on postbacks and for other actions. The "resetnode" branch
 * does nothing.
 */
using System;

using System.Collections.Generic;

using Qualatec.Base.Common;
using Qualatec.CMS.Business;
using Qualatec.CMS.Common;
using Qualatec.CMS.Model;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Web.UI;

namespace Qualatec.CMS.Web.Admin
{
    public class admin_publish_eidt : BaseAdmin
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected bool m_IsAdd = true;
        protected int m_intNId = 0;
        protected int m_intId = 0;
        protected string m_strParentName = "";
        protected string m_strNodeName = "";
        protected NodeInfo m_NodeInfo = new NodeInfo();
        protected NodeManage m_NodeManage = new NodeManage();
        protected string m_strAction = "";
        protected int m_intRecordCount = 0;

        /// <summary>
        /// Collects the option markup; it starts empty and is only appended to.
        /// </summary>
        protected string strOptions = "";
        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionKeys.PermissionEnum.Publish;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Read on every request, so these values are set before LoadBase runs.
            m_intNId = RequestHelper.RequestInt("nodeid");
            m_strAction = RequestHelper.RequestString("ac");
            if (!IsPostBack)
            {
                LoadBase();
            }
        }
        /// <summary>
        /// 页面加载
        /// </summary>
        public void LoadBase()
        {

            if (m_strAction == "add" || m_strAction == "edit")
            {
                List<NodeInfoWithLevel> m_NodeTreeList = m_NodeManage.GetNodeListTree(0, 0, "");
                // A null result is swapped for an empty list, so no options are produced instead
                // of failing in the loop.
                if (m_NodeTreeList == null) m_NodeTreeList = new List<NodeInfoWithLevel>();
                foreach (NodeInfoWithLevel oNode in m_NodeTreeList)
                {
                    if (oNode.NodeId == m_intNId)
                    {
                        // NodeId is an int and the name is HTML-encoded, and the indent is built
                        // from oNode.Level by PageAssist.AppendStr. When nodeid matches no node,
                        // no option carries selected.
                        strOptions += "<option value=\"" + oNode.NodeId + "\" selected=\"selected\">" + PageAssist.AppendStr(oNode.Level, "&nbsp;&nbsp;&nbsp;&nbsp;") + " -" + Server.HtmlEncode(oNode.Name) + "</option>";
                    }
                    else
                    {
                        strOptions += "<option value=\"" + oNode.NodeId + "\">" + PageAssist.AppendStr(oNode.Level, "&nbsp;&nbsp;&nbsp;&nbsp;") + " -" + Server.HtmlEncode(oNode.Name) + "</option>";
                    }
                }
            }
            else if (m_strAction == "resetnode")
            {
            }
        }
    }
}
