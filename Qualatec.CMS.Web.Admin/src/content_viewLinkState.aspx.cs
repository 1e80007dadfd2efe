/*
 * Shows, for one content item, which link rows share its ExtendId, grouped by link type. Page_Load
 * reads the content and node ids from the query string on every request, but LoadBase and BindData
 * run only on the first request. BindData labels the item's own link type and adds a view link. It
 * then runs one query per link type and appends an HTML fragment per row to strLink1, strLink0 or
 * strLink2. Each fragment shows the node name and a javascript action that carries the content id
 * and node id.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Qualatec.CMS.Web.UI;
using Qualatec.CMS.Plugin;
using static Qualatec.CMS.Plugin.PermissionKeys;
using Qualatec.CMS.Common;
using Qualatec.CMS.Business;
using Qualatec.CMS.Model;
using Qualatec.Base.Common;

namespace Qualatec.CMS.Web.Admin
{
    /// <summary>
    /// 内容-链接状态查看
    /// </summary>
    public partial class content_viewLinkState : BaseAdmin
    {
        #region 属性
        private int m_intNodeId = 0;
        private int m_intContentId = 0;
        #endregion

        #region 页面逻辑

        protected override void SubPageInit()
        {
            // Query permission is requested, and BindData only reads data and builds display
            // strings.
            m_SubPagePermission = PermissionEnum.Query;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            m_intContentId = RequestHelper.RequestInt("contentid");
            m_intNodeId = RequestHelper.RequestInt("nodeid");
            
            if (!IsPostBack)
            {
                // On postback neither method runs, so the protected link strings keep their empty
                // initial values.
                LoadBase();
                BindData();
            }
        }
        #region 绑定页面内容
        /// <summary>
        /// 加载界面基本内容
        /// </summary>
        public void LoadBase()
        {
        }

        /// <summary>
        /// 绑定
        /// </summary>
        public void BindData()
        {
            // Without a content id the page renders with every link string empty.
            if (m_intContentId > 0)
            {
                ContentManage oContentManage = new ContentManage();
                // Node names are fetched with one GetNodeNameById call for each listed row.
                NodeManage oNodeManage = new NodeManage();
                int extendId = 0;
                ContentInfo oContentInfo = oContentManage.GetInfoById(m_intContentId);
                // When no content is found, extendId stays 0 and the three queries below still run
                // with ExtendId=0.
                if (oContentInfo != null)
                {
                    // Links are grouped by ExtendId, so every content row sharing it counts as a
                    // link of the same item.
                    extendId = oContentInfo.ExtendId;
                    // A Type other than 0, 1 or 2 leaves the label empty, but the view link is
                    // still appended.
                    if (oContentInfo.Type == 0)
                    {
                        strCurrentLinkType = "虚链接";
                    }
                    else if (oContentInfo.Type == 1)
                    {
                        strCurrentLinkType = "实链接";
                    }
                    else if (oContentInfo.Type == 2)
                    {
                        strCurrentLinkType = " 索引链接";
                    }
                    // The URL is placed into the href unencoded.
                    strCurrentLinkType += "[<a href=\"" + oContentInfo.Url + "\"  target=\"_blank\">查看</a>]";
                }

                List<ContentInfo> oContentInfoList = new List<ContentInfo>();


                // The link type enum is cast to int to match the integer [Type] column, and rows
                // come back in ascending ContentId order.
                oContentInfoList = oContentManage.GetListByCondition(0, " AND ExtendId=" + extendId + "  AND [Type]=" + (int)ContentInfo.LinkTypeEnum.RealLink, " ContentId asc");
                // Fragments accumulate with +=, so two real links in nodes A and B give "<b>A</b>
                // [编辑]<b>B</b> [编辑]", each with its javascript href.
                foreach(ContentInfo oItem in oContentInfoList)
                {
                    // Rows with a deleted publish status are left out of all three lists.
                    if (oItem.PubStatus == (int)ContentInfo.ContentPubStatus.已删除) continue;
                    // Real links get an edit action and other link types get a delete action.
                    // Real-link entries have no line break between them.
                    strLink1 +="<b>" + oNodeManage.GetNodeNameById(oItem.NodeId) + "</b> [<a href=\"javascript:doing('edit','" + oItem.ContentId + "','" + oItem.NodeId + "');\">编辑</a>]";
                
                }


                oContentInfoList = oContentManage.GetListByCondition(0, " AND ExtendId=" + extendId + "   AND [Type]=" + (int)ContentInfo.LinkTypeEnum.VirtualLink, " ContentId asc");
                foreach (ContentInfo oItem in oContentInfoList)
                {
                    if (oItem.PubStatus == (int)ContentInfo.ContentPubStatus.已删除) continue;
                    // Each virtual-link entry ends with <br/>, so these entries render one per
                    // line.
                    strLink0 +="<b>" + oNodeManage.GetNodeNameById(oItem.NodeId) + "</b> [<a href=\"javascript:doing('del','" + oItem.ContentId + "','" + oItem.NodeId + "');\">删除</a>]<br/>";

                }


                oContentInfoList = oContentManage.GetListByCondition(0, " AND ExtendId=" + extendId + "  AND [Type]=" + (int)ContentInfo.LinkTypeEnum.IndexLink, " ContentId asc");
                foreach (ContentInfo oItem in oContentInfoList)
                {
                    if (oItem.PubStatus == (int)ContentInfo.ContentPubStatus.已删除) continue;
                    strLink2 +="<b>" + oNodeManage.GetNodeNameById(oItem.NodeId) + "</b> [<a href=\"javascript:doing('del','" + oItem.ContentId + "','" + oItem.NodeId + "');\">删除</a>]<br/>";

                }
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// These protected strings are filled only by BindData, and the Type label is set only when
        /// the content exists.
        /// </summary>
        protected string strCurrentLinkType = "";

        protected string strLink1 =  "";
        protected string strLink0 = "";
        protected string strLink2 = "";
    }
}
