/*
 * Builds the admin left-hand section tree in two modes. In a full page load, LoadBase shows one
 * panel chosen by the menu query value, and BindTree writes JavaScript that creates the first
 * level of sections. When the xml query value is non-empty, GetNodeChildXml instead writes the
 * children of one section as <tree> elements and ends the response. Each item with children points
 * its child URL back at this page with an xml type, so expanding it in the browser comes back
 * through the XML mode. m_strView, taken from the query or overwritten by LoadBase, chooses which
 * action URLs and xml type the items carry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using Qualatec.Base.Common;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.Web.Admin
{
    /// <summary>
    /// LeftTree 的摘要说明
    /// </summary>
    public partial class LeftTree : Web.UI.BaseAdmin
    {
        #region 公共参数
        protected string m_strTitle = "";
        /// <summary>
        /// Menu and view keys are read from the query string on every request. LoadBase overwrites
        /// m_strView with the menu key for the plugin menus, so those menus need no separate view
        /// value.
        /// </summary>
        protected string m_strMenu = "";
        protected string m_strView = "";
        /// <summary>
        /// Script text that BindTree builds. It is reset at the start of BindTree and stays empty
        /// when no view case matches or BindTree is not called.
        /// </summary>
        protected string m_strJs = "";

        /// <summary>
        /// A non-empty value switches the request into XML mode and picks the case in
        /// GetNodeChildXml.
        /// </summary>
        private string m_strXmlType = "";
        /// <summary>
        /// One instance serves every section query made while this page handles the request.
        /// </summary>
        private Business.NodeManage oNodeManage = new Business.NodeManage();
        #endregion

        #region 子页面初始化方法InitPage
        /// <summary>
        /// 子页面初始化方法InitPage，用于重载父类的InitPage方法
        /// </summary>
        protected override void SubPageInit()
        {

        }
        #endregion
        #region Page_Load页面加载初始事件
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // These headers mark the response as already expired and not cacheable, so each panel
            // load and each tree expansion fetches current section data. ExpiresAbsolute is set
            // one second in the past.
            Response.Buffer = true;
            Response.ExpiresAbsolute = System.DateTime.Now.AddSeconds(-1);
            Response.Expires = 0;
            Response.CacheControl = "no-cache";
            Response.ClearContent();

            m_strMenu = RequestHelper.RequestString("menu");
            m_strView = RequestHelper.RequestString("view");
            m_strXmlType = RequestHelper.RequestString("xml");

            // XML mode is checked before IsPostBack so it answers any request. The return keeps
            // LoadBase from running, so no panel or script is produced alongside the XML.
            if (m_strXmlType != "") //节点XML路径
            {
                GetNodeChildXml();
                return;
            }

            if (!IsPostBack)
            {
                LoadBase();
            }
        }
        #endregion;
        #region LoadBase加载系统参数
        public void LoadBase()
        {

            // Shows one panel per menu key; an empty or unknown menu shows nothing and builds no
            // script. For the recommend and content-click menus, m_strView is set to the menu key
            // so BindTree takes the matching case. For tree_panel, the view query value decides
            // which tree is built.
            switch (m_strMenu)
            {
                case "setting_panel":
                    setting_panel.Visible = true;
                    break;
                case "plugin_recomment":
                    tbRecomment.Visible = true;
                    m_strView = m_strMenu;
                    BindTree();
                    break;
                case "plugin_advertisement":
                    // The advertisement panel calls no BindTree, so m_strJs stays empty.
                    tbAdvertisement.Visible = true;
                    m_strView = m_strMenu;
                    break;
                case "tree_panel":
                    tree_panel.Visible = true;
                    BindTree();
                    break;
                case "plugin_contentclick":
                    tbContentClick.Visible = true;
                    m_strView = m_strMenu;
                    BindTree();
                    break;
            }
        }
        #endregion

        #region BindTree 加载箭头
        private void BindTree()
        {
            m_strJs = string.Empty;
            StringBuilder str = new StringBuilder();
            // Loads top-level sections only: ParentId=0 and not hidden, ordered by highest
            // DisplayOrder first, with ties broken by nodeid ascending.
            List<NodeInfo> oCollNodes = oNodeManage.GetListByConditionWithoutUnLinked(0, " and IsHidde=0  and  ParentId=0 ", "   DisplayOrder desc  ,nodeid asc");
            NodeInfo oNodeInfo;
            // A view that matches no case leaves the builder empty, so m_strJs ends up as an empty
            // string.
            switch (m_strView)
            {
                case "site":
                    site_js.Visible = true;
                    str.Append(" var tree = new WebFXTree(\"站点根\");\n\t");
                    foreach (NodeInfo _oNodeInfo in oCollNodes)
                    {
                        oNodeInfo = _oNodeInfo;
                        // The child URL carries xml=site_xml, so expanding the item lands in the
                        // site_xml case of GetNodeChildXml. NodeTypeId 2 is passed as IsVirual,
                        // which adds the folder_2 icons.
                        str.Append(GetTreeItemJs(getNodeChildren(oNodeInfo.NodeId) > 0, oNodeInfo.NodeTypeId == 2, CheckIsHavePermission(oNodeInfo.NodeId), oNodeInfo.Name, "LeftTree.aspx?nodeid=" + oNodeInfo.NodeId + "&xml=site_xml", oNodeInfo.NodeId.ToString(), "node/Node_save.aspx?nodeid=" + oNodeInfo.NodeId, true));
                    }
                    break;
                case "publish":
                    publist_js.Visible = true;
                    str.Append(" var tree = new WebFXTree(\"站点根\");\n\t");
                    foreach (NodeInfo _oNodeInfo in oCollNodes)
                    {
                        oNodeInfo = _oNodeInfo;
                        str.Append(GetTreeItemJs(getNodeChildren(oNodeInfo.NodeId) > 0, oNodeInfo.NodeTypeId == 2, CheckIsHavePermission(oNodeInfo.NodeId), oNodeInfo.Name, "LeftTree.aspx?nodeid=" + oNodeInfo.NodeId + "&xml=publish_xml", oNodeInfo.NodeId.ToString(), "publish/admin_publish_list.aspx?nodeid=" + oNodeInfo.NodeId, true));
                    }
                    break;
                case "node_select":
                    // The section being moved is skipped, which also hides its whole subtree
                    // because its children are only reached through its own entry. The id is
                    // carried into every child URL so deeper levels skip it too.
                    int intMoveNodeId = RequestHelper.RequestInt("movenodeid");
                    // The root gets its own action, which selects target id 0.
                    str.Append(" var tree = new WebFXTree(\"站点根目录\",\"javascript:parent.setTargetNodeID('0')\");\n\t");
                    foreach (NodeInfo _oNodeInfo in oCollNodes)
                    {
                        oNodeInfo = _oNodeInfo;
                        if (oNodeInfo.NodeId == intMoveNodeId)
                            continue;
                        // IsVirual and isTargetMain are both false here, so items call
                        // parent.setTargetNodeID in place instead of opening a page in mainwin.
                        str.Append(GetTreeItemJs(getNodeChildren(oNodeInfo.NodeId) > 0, false, CheckIsHavePermission(oNodeInfo.NodeId), oNodeInfo.Name, "LeftTree.aspx?nodeid=" + oNodeInfo.NodeId + "&xml=node_select_xml&movenodeid=" + intMoveNodeId, oNodeInfo.NodeId.ToString(), "javascript:parent.setTargetNodeID('" + oNodeInfo.NodeId + "')", false));
                    }
                    break;
                case "plugin_recomment":
                    str.Append(" var tree = new WebFXTree(\"根结点\");\n\t");
                    foreach (NodeInfo _oNodeInfo in oCollNodes)
                    {
                        oNodeInfo = _oNodeInfo;

                        str.Append(GetTreeItemJs(getNodeChildren(oNodeInfo.NodeId) > 0, false, CheckIsHavePermission(oNodeInfo.NodeId), oNodeInfo.Name, "LeftTree.aspx?nodeid=" + oNodeInfo.NodeId + "&xml=recomment_xml", oNodeInfo.NodeId.ToString(), "recomment/recomment_list.aspx?nodeid=" + oNodeInfo.NodeId, true));
                    }
                    break;
                case "plugin_contentclick":
                    str.Append(" var tree = new WebFXTree(\"根结点\");\n\t");
                    foreach (NodeInfo _oNodeInfo in oCollNodes)
                    {
                        oNodeInfo = _oNodeInfo;

                        str.Append(GetTreeItemJs(getNodeChildren(oNodeInfo.NodeId) > 0, false, CheckIsHavePermission(oNodeInfo.NodeId), oNodeInfo.Name, "LeftTree.aspx?nodeid=" + oNodeInfo.NodeId + "&xml=contentclick_xml", oNodeInfo.NodeId.ToString(), "contentclick/ContentClick_list.aspx?nodeid=" + oNodeInfo.NodeId, true));
                    }
                    break;
            }

            m_strJs = str.ToString();
        }
        #endregion
        #region GetNodeChildXml 获取子节点XML数据
        private void GetNodeChildXml()
        {
            // The response is sent as UTF-8 XML because the tree script fetches it through the
            // child URL.
            Response.ContentType = "text/xml";
            Response.ContentEncoding = System.Text.Encoding.UTF8;

            string strRelUrl = string.Empty;

            //循环遍历待选栏的节点．生成树的xml格式
            StringBuilder str = new StringBuilder();

            int intNId = RequestHelper.RequestInt("nodeid");

            int intMoveNodeId = RequestHelper.RequestInt("movenodeid");

            List<NodeInfo> oCollNodes = null;

            // The recycle bin lists every hidden section regardless of parent, ordered by NodeId.
            // The other cases list the visible direct children of the nodeid query value.
            if (m_strXmlType == "site_recycle_bin_xml")
                oCollNodes = oNodeManage.GetListByConditionWithoutUnLinked(0, " and IsHidde=1 ", "   NodeId asc ");
            else
                oCollNodes = oNodeManage.GetListByConditionWithoutUnLinked(0, " and IsHidde=0 and  ParentId=" + intNId, "   DisplayOrder desc ,NodeId asc ");

            NodeInfo oNodeInfo;
            switch (m_strXmlType)
            {
                case "site_recycle_bin_xml":
                    foreach (NodeInfo _oNodeInfo in oCollNodes)//处理回收站
                    {
                        oNodeInfo = _oNodeInfo;
                        // Recycle-bin items pass no icon and no child URL, so they never expand.
                        // They are tagged with extra="recycle_bin".
                        str.Append(GetTreeItemXML(string.Empty, oNodeInfo.Name, "node/Site_Recycle_Bin.aspx?nodeid=" + oNodeInfo.NodeId, "mainwin", "recycle_bin", oNodeInfo.NodeId.ToString(), string.Empty, oNodeInfo.NodeId));
                    }
                    break;
                case "site_xml":
                    foreach (NodeInfo _oNodeInfo in oCollNodes)
                    {
                        oNodeInfo = _oNodeInfo;
                        // A child URL is written only when the section has visible children, so
                        // leaf sections render without an expand handle; the & is written as &amp;
                        // because it sits inside an XML attribute.
                        str.Append(GetTreeItemXML(oNodeInfo.NodeTypeId == 2 ? "tree/images/xp/folder_2.png" : string.Empty, oNodeInfo.Name, "node/Node_save.aspx?nodeid=" + oNodeInfo.NodeId, "mainwin", string.Empty, oNodeInfo.NodeId.ToString(), getNodeChildren(oNodeInfo.NodeId) > 0 ? "LeftTree.aspx?xml=" + m_strXmlType + "&amp;nodeid=" + oNodeInfo.NodeId : string.Empty, oNodeInfo.NodeId));
                    }
                    break;
                case "publish_xml":
                    foreach (NodeInfo _oNodeInfo in oCollNodes)
                    {
                        oNodeInfo = _oNodeInfo;
                        str.Append(GetTreeItemXML(oNodeInfo.NodeTypeId == 2 ? "tree/images/xp/folder_2.png" : string.Empty, oNodeInfo.Name, "publish/admin_publish_list.aspx?nodeid=" + oNodeInfo.NodeId, "mainwin", string.Empty, oNodeInfo.NodeId.ToString(), getNodeChildren(oNodeInfo.NodeId) > 0 ? "LeftTree.aspx?xml=" + m_strXmlType + "&amp;nodeid=" + oNodeInfo.NodeId : string.Empty, oNodeInfo.NodeId));
                    }
                    break;
                case "node_select_xml":
                    foreach (NodeInfo _oNodeInfo in oCollNodes)
                    {
                        oNodeInfo = _oNodeInfo;
                        if (oNodeInfo.NodeId == intMoveNodeId)
                            continue;
                        // The target is empty and the action calls parent.setTargetNodeID,
                        // matching the top-level items built for node_select in BindTree.
                        str.Append(GetTreeItemXML(oNodeInfo.NodeTypeId == 2 ? "tree/images/xp/folder_2.png" : string.Empty, oNodeInfo.Name, "javascript:parent.setTargetNodeID('" + oNodeInfo.NodeId + "')", "", "", oNodeInfo.NodeId.ToString(), getNodeChildren(oNodeInfo.NodeId) > 0 ? "LeftTree.aspx?xml=" + m_strXmlType + "&amp;nodeid=" + oNodeInfo.NodeId + "&amp;movenodeid=" + intMoveNodeId : string.Empty, oNodeInfo.NodeId));
                    }
                    break;
                case "recomment_xml":
                    foreach (NodeInfo _oNodeInfo in oCollNodes)
                    {
                        oNodeInfo = _oNodeInfo;
                        str.Append(GetTreeItemXML(string.Empty, oNodeInfo.Name, "recomment/recomment_list.aspx?nodeid=" + oNodeInfo.NodeId, "mainwin", "", oNodeInfo.NodeId.ToString(), getNodeChildren(oNodeInfo.NodeId) > 0 ? "LeftTree.aspx?xml=" + m_strXmlType + "&amp;nodeid=" + oNodeInfo.NodeId : string.Empty, oNodeInfo.NodeId));
                    }
                    break;
                case "contentclick_xml":
                    foreach (NodeInfo _oNodeInfo in oCollNodes)
                    {
                        oNodeInfo = _oNodeInfo;
                        str.Append(GetTreeItemXML(string.Empty, oNodeInfo.Name, "contentclick/ContentClick_list.aspx?nodeid=" + oNodeInfo.NodeId, "mainwin", string.Empty, oNodeInfo.NodeId.ToString(), getNodeChildren(oNodeInfo.NodeId) > 0 ? "LeftTree.aspx?xml=" + m_strXmlType + "&amp;nodeid=" + oNodeInfo.NodeId : string.Empty, oNodeInfo.NodeId));
                    }
                    break;
            }

            // When no case matched or no rows came back, the body is left empty rather than
            // holding an empty <tree> element.
            if (str.Length > 0)
            {
                Response.Write(str.Insert(0, "<tree> ").Append(" </tree> ").ToString());
            }
            End();
        }
        #endregion
        #region 有子节点的数量
        /// <summary>
        /// 有子节点的数量
        /// </summary>
        /// <param name="intNid"></param>
        /// <returns></returns>
        private int getNodeChildren(int intNid)
        {
            List<NodeInfo> oCollNodes = new List<NodeInfo>();
            // Counts the visible direct children of one section; callers only compare the count
            // with zero. Each call is a separate query, so listing a level of n sections issues n
            // extra queries.
            oCollNodes = oNodeManage.GetListByConditionWithoutUnLinked(0, " and IsHidde=0  and  ParentId=" + intNid, "   DisplayOrder desc ");

            return oCollNodes.Count;
        }
        #endregion
        #region GetTreeItemJs 取树节点Javascript
        /// <summary>
        /// GetTreeItemJs 取树节点Javascript
        /// </summary>
        private string GetTreeItemJs(bool IsHaveChild, bool IsVirual, bool IsHavePermission, string strTreeName, string strGetChildUrl, string strParent, string strActionUrl, bool isTargetMain)
        {
            string _str = string.Empty;
            // Without permission the item is still shown, but its action is replaced with a script
            // that does nothing.
            if (!IsHavePermission)
                strActionUrl = "javascript:void(0)NoPermission";

            if (IsHaveChild)
            {
                // An item with children becomes a WebFXLoadTreeItem. Its arguments, in order, are
                // name, child URL, action, target, id and optional icons. The placeholders are not
                // in numeric order: {5} is the target and {3} is the id. Example: name News, id 5
                // and a main-window target give tree.add(new WebFXLoadTreeItem("News",
                // "LeftTree.aspx?nodeid=5&xml=site_xml", "node/Node_save.aspx?nodeid=5",
                // "mainwin", "5")).
                string _strJs = " tree.add(new WebFXLoadTreeItem(\"{0}\", \"{1}\", \"{2}\", \"{5}\", \"{3}\"{4})); \t\n";
                // Only the name is JavaScript-string-encoded; the URLs and id are inserted as
                // given. IsVirual appends an empty argument followed by closed and open folder
                // icons.
                _str = string.Format(_strJs, new object[] { HttpUtility.JavaScriptStringEncode(strTreeName), strGetChildUrl, strActionUrl, strParent, IsVirual ? ",\"\",\"tree/images/xp/folder_2.png\",\"tree/images/xp/openfolder_2.png\"" : "", (isTargetMain ? "mainwin" : "") });
            }
            else
            {
                // A leaf becomes a WebFXTreeItem. Its arguments, in order, are name, action,
                // target ({4}), id ({2}) and, when IsVirual is set, one folder icon.
                string _strJs = " tree.add(new WebFXTreeItem(\"{0}\",     \"{1}\",        \"{4}\", \"{2}\"{3}));\t\n ";
                _str = string.Format(_strJs, new object[] { HttpUtility.JavaScriptStringEncode(strTreeName), strActionUrl, strParent, IsVirual ? ",\"\",\"tree/images/xp/folder_2.png\"" : "", (isTargetMain ? "mainwin" : ""), });
            }

            return _str;
        }
        #endregion

        #region GetTreeItemXML 获取子节点XML数据
        /// <summary>
        /// GetTreeItemXML 获取子节点XML数据
        /// </summary>
        private string GetTreeItemXML(string strIcon, string strText, string strAction, string strTarget, string strExtra, string strCID, string strSrc, int intNodeID)
        {
            // Builds one self-closing <tree> element. Icon, text, extra, cId and src are written
            // only when non-empty, while action and target are always written. Only the text is
            // escaped here, so every other value must arrive already XML-safe.
            StringBuilder str = new StringBuilder(" <tree  ");
            if (!TypeHelper.IsEmpty(strIcon))
                str.Append(" icon=\"" + strIcon + "\" ");
            if (!TypeHelper.IsEmpty(strText))
                str.Append(" text=\"" + System.Security.SecurityElement.Escape(strText) + "\" ");

            // Permission is checked per section here, not by the callers. Without permission the
            // action is replaced with a script that does nothing.
            if (!CheckIsHavePermission(intNodeID))//权限判断
                str.Append(" action=\"javascript:void(0)NoPermission\" ");
            else
            {
                str.Append(" action=\"" + strAction + "\" ");
            }
            str.Append(" target=\"" + strTarget + "\" ");
            if (!TypeHelper.IsEmpty(strExtra))
                str.Append(" extra=\"" + strExtra + "\" ");
            if (!TypeHelper.IsEmpty(strCID))
                str.Append(" cId=\"" + strCID + "\" ");
            if (!TypeHelper.IsEmpty(strSrc))
                str.Append(" src=\"" + strSrc + "\" ");
            str.Append(" />");

            return str.ToString();
        }
        #endregion

    }
}
