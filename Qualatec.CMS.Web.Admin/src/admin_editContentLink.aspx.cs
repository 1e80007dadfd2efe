/*
 * Builds a node picker as HTML option markup. Page_Load reads the nodeid query value on every
 * request. On first load, LoadBase walks the full node tree and appends one option per node to
 * strOptions, marking the requested node as selected. Each option shows the node's depth as
 * indentation followed by its HTML-encoded name.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Qualatec.Base;
using Qualatec.Base.Common;
using Qualatec.Base.Control;
using Qualatec.CMS.Model;
using Qualatec.CMS.Common;
using Qualatec.CMS.Business;
using Qualatec.CMS.Web.UI;
namespace Qualatec.CMS.Web.Admin
{
    public class admin_editContentLink : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;

        protected bool m_IsAdd = true;
        protected int m_intNId = 0;
        protected int m_intId = 0;
        protected string m_strParentName = "";
        protected string m_strNodeName = "";
       
        protected NodeInfo m_NodeInfo = new NodeInfo();
        protected NodeManage m_NodeManage = new NodeManage();
        protected string m_strAction = "";
        protected int m_intRecordCount = 0;
        protected override void SubPageInit()
        {
            m_SubPagePermission = Plugin.PermissionKeys.PermissionEnum.CanContentChange;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            m_intNId = RequestHelper.RequestInt("nodeid");
            if (!Page.IsPostBack)
            {
                LoadBase();
                BindData();
            }
        }
        /// <summary>
        /// Starts empty on every request and is filled only by LoadBase, so a postback renders no
        /// options.
        /// </summary>
        protected string strOptions = "";
        public void LoadBase()
        {
            // PageAssist.AppendStr builds each node's indent from its Level and the four-space
            // non-breaking spacer.
            List<NodeInfoWithLevel> list = new NodeManage().GetNodeListTree(0, 0, "");         
            foreach (var v in list)
            {
                // Only the node whose id equals nodeid gets selected="selected". If no node
                // matches, no option is preselected.
                if (v.NodeId == m_intNId)
                    strOptions += "<option value=\"" + v.NodeId + "\" selected=\"selected\">" + PageAssist.AppendStr(v.Level, "&nbsp;&nbsp;&nbsp;&nbsp;") + " -" + Server.HtmlEncode(v.Name) + "</option>";
                else
                    strOptions += "<option value=\"" + v.NodeId + "\">" + PageAssist.AppendStr(v.Level, "&nbsp;&nbsp;&nbsp;&nbsp;") + " -" + Server.HtmlEncode(v.Name) + "</option>";
            }
        }
        public void BindData()
        {
        }
    }
}
