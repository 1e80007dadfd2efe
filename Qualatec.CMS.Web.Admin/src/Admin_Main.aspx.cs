/*
 * Builds the node dropdown for an admin page. On the first request, Page_Load reads the "nodeid"
 * query value and then calls LoadBase. LoadBase walks the node tree from NodeManage and appends
 * one option element per node to strOptions. The option whose id matches the requested node is
 * marked selected. BindData does nothing. Postbacks rebuild nothing.
 */
using Qualatec.Base.Common;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Qualatec.CMS.Config;
using Qualatec.CMS.Common;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;
using Qualatec.CMS.UserManage;
using Qualatec.CMS.Web.UI;
using Qualatec.Base;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Qualatec.CMS.Controls;
using Qualatec.Base.Control;
using Qualatec.CMS.Plugin;

namespace Qualatec.CMS.Web.Admin
{
    public class Admin_Main : BaseAdmin
    {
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
        protected string strOptions = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // The node id is read on every request, including postbacks, but it is only used when
            // the options are built on the first request.
            m_intNId = RequestHelper.RequestInt("nodeid");
            if (!IsPostBack)
            {
                LoadBase();
                BindData();
            }
        }

        public void LoadBase()
        {
            // Every node comes back in tree order, and each item carries a Level that controls its
            // indentation below.
            List<NodeInfoWithLevel> nodeNameTreeList = new NodeManage().GetNodeListTree(0, 0, " ");
            foreach (NodeInfoWithLevel dtl in nodeNameTreeList)
            {
                // At most one option per id is marked selected. If nodeid is absent or matches no
                // node, the list renders with no explicit selection.
                if (dtl.NodeId == m_intNId)
                {
                    // Names are HTML-encoded before being concatenated into markup.
                    strOptions += "<option value=\"" + dtl.NodeId + "\" selected=\"selected\">" +
                    PageAssist.AppendStr(dtl.Level, "&nbsp;&nbsp;&nbsp;&nbsp;") + " -" + HttpUtility.HtmlEncode(dtl.Name) + "</option>";
                }
                else
                {
                    // The prefix is PageAssist.AppendStr applied to the node's Level and a run of
                    // four non-breaking spaces, followed by " -", so deeper nodes are pushed
                    // further right.
                    strOptions += "<option value=\"" + dtl.NodeId + "\">" +
                    PageAssist.AppendStr(dtl.Level, "&nbsp;&nbsp;&nbsp;&nbsp;") + " -" + HttpUtility.HtmlEncode(dtl.Name) + "</option>";
                }
            }
        }

        public void BindData()
        {
        }
    }
}
