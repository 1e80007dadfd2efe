/*
 * Builds the JSON job lists that a client page uses to run batch publishing and refreshing of
 * nodes, their content items and their node additional-publish entries. Page_Load sends any
 * request whose "ac" contains "ajax" to AjaxMethod. AjaxMethod returns either a per-node job list
 * with a clamped batch size, or one page of content IDs, or one node's additional-publish IDs.
 * Other first-load requests that carry an action go to LoadBase, which sets index, content and
 * extra flags for that action and returns one item per node. GetContentids, GetContentIds and
 * GetExtraids turn query results into comma-joined ID strings, and the content helpers append
 * virtual-link IDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Qualatec.Base;
using Qualatec.CMS.Plugin;
using Qualatec.Base.Common;
using Qualatec.CMS.Model;
using Qualatec.CMS.Config;
using Qualatec.CMS.Common;
using Qualatec.CMS.Publish;
using Qualatec.CMS.Business;
using Newtonsoft.Json;
using Qualatec.CMS.Web.UI;

namespace Qualatec.CMS.Web.Admin
{
    public partial class admin_taskanalysis : BasePage
    {
        /// <summary>
        /// Used for paged ID queries and virtual-link lookups; the two content-ID helpers create
        /// their own ContentManage for the main list query.
        /// </summary>
        ContentManage m_ContentManage = new ContentManage();
        NodeManage m_NodeManage = new NodeManage();
        /// <summary>
        /// Set from "ac" in Page_Load before AjaxMethod runs; AjaxMethod lowercases it before
        /// matching.
        /// </summary>
        private string m_strAction = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            m_strAction = RequestHelper.RequestString("ac");
            // IndexOf is case-sensitive, so "ajax_nodepub" reaches AjaxMethod but "Ajax_nodepub"
            // falls through to LoadBase.
            if (m_strAction.IndexOf("ajax") > -1)
            {
                AjaxMethod();
            }
            else
            {
                // Postbacks that are not ajax requests write nothing.
                if (!IsPostBack)
                {
                    LoadBase();
                }
            }
        }
        /// <summary>
         /// （extraid为空。没有推荐位取消）【操作】1：发布内容；2：重新发布；3：发布结点；4：发布整站；5：更新结点；6：整站；7：取消发布。
         /// </summary>
         public void LoadBase()
         {
             string nodeid = RequestHelper.RequestString("nodeid").Trim(); //栏目的ID对应contentid表的nodeid字段
             string contentid = RequestHelper.RequestString("contentid").Trim();//内容Id    是多个时用逗号隔开   
             string strAction = RequestHelper.RequestString("ac").Trim();//操作类型
             int onceOper = TypeHelper.ParseInt(RequestHelper.RequestString("onceOper").Trim());  //执行条数限制
             if (!TypeHelper.IsEmpty(strAction))
             {
                 bool blnNode = false;//是否重新发布结点   
                 bool blnContent = false;//是否重新内容 除重新发布，外是否重新发布主要内容 ../Content_95.shtml
                 bool blnExtra = false;//extra  混合发布 推荐位内容
                 // Only the exact value "1" turns on subnode inclusion; here it is read from
                 // include_sub, and allnodepub and allnoderefresh override it.
                 bool blnIsSub = RequestHelper.RequestString("include_sub").Trim() == "1" ? true : false;   //是否包含子类       
                 // The batch size is capped at 2 unless the action is noderefresh. For example,
                 // onceOper=5 gives 2 for pubnode but 5 for noderefresh, and onceOper=0 gives 1.
                 int perExecCount = (onceOper >= 2) ? 2 : 1;
                 //发布状态 1:发布，0:拒绝
                 PubStatus.EnumElement enumPubStatus = PubStatus.EnumElement.发布;
                 string extraids = GetExtraids(RequestHelper.RequestString("nodeid").Trim());
                 switch (strAction.Trim().ToLower())
                 {
                     case "repubcontent": //整站覆盖发布
                         blnContent = true;
                         // repubcontent keeps only the requested items that have 发布 status, while
                         // pubcontent keeps those with 拒绝 status. In both cases contentid stays
                         // unchanged when either list is empty or not purely numeric.
                         GetContentids(ref contentid, nodeid, PubStatus.EnumElement.发布);
                         break;
                     case "pubcontent": //发布结点内容
                         blnContent = true;
                         GetContentids(ref contentid, nodeid, PubStatus.EnumElement.拒绝);
                         break;
                     // pubnode and repubnode only set the index flag, so items get empty
                     // "contents" unless contentid was passed in.
                     case "pubnode": //发布当前结点->custom/N/index/INDEX.htm
                         blnNode = true;
                         break;
                     case "puball":  //发布当前结点    
                         blnNode = true;
                         blnContent = true;
                         break;
                     case "repubnode"://覆盖发布当前结点
                         blnNode = true;
                         break;
                     case "repuball":
                         blnNode = true;
                         blnContent = true;
                         enumPubStatus = PubStatus.EnumElement.发布;
                         break;
                     case "noderefresh":  //结点更新
                         // noderefresh and allnoderefresh take every flag from the request, so a
                         // request without refresh_* values produces items with nothing to do.
                         blnNode = RequestHelper.RequestString("refresh_index").Trim() == "1" ? true : false;
                         blnContent = RequestHelper.RequestString("refresh_content").Trim() == "1" ? true : false;
                         enumPubStatus = PubStatus.EnumElement.发布;
                         blnExtra = RequestHelper.RequestString("refresh_extra").Trim() == "1" ? true : false;
                         int intOnceOper = 0;
                         int.TryParse(RequestHelper.RequestString("onceOper").Trim(), out intOnceOper);
                         // A positive onceOper replaces the capped value, so onceOper=8 yields an
                         // "onceoper" of 8 instead of 2.
                         if (intOnceOper > 0) perExecCount = intOnceOper;
                         break;
                     case "nodepub": //结点发布
                         blnNode = true;
                         blnContent = true;
                         enumPubStatus = PubStatus.EnumElement.拒绝;
                         break;
                     case "allnodepub":
                         // allnodepub always starts from node 0 and forces subnode inclusion;
                         // blnNode stays false, so indexbln is 0.
                         nodeid = "0";
                         enumPubStatus = PubStatus.EnumElement.拒绝;
                         blnContent = true;
                         blnIsSub = true;
                         break;
                     case "allnoderefresh":
                         nodeid = "0";
                         blnNode = RequestHelper.RequestString("refresh_index").Trim() == "1" ? true : false;
                         blnContent = RequestHelper.RequestString("refresh_content").Trim() == "1" ? true : false;
                         enumPubStatus = PubStatus.EnumElement.发布;
                         blnExtra = RequestHelper.RequestString("refresh_extra").Trim() == "1" ? true : false;
                         blnIsSub = true;
                         break;
                 }
                 // The response lists one item per node ID and adds global flags that tell the
                 // client which parts to publish for every item.
                 JavaScriptObject oResultCode = new JavaScriptObject();
                 oResultCode.Add("action", strAction);
                 JavaScriptObject oItemCode = new JavaScriptObject();

                 // The flags are sent as 1/0 integers rather than booleans.
                 int nodeIndexBln = blnNode ? 1 : 0;
                 int nodeExtraBln = blnExtra ? 1 : 0;
                 int nodeContentBln = blnContent ? 1 : 0;
                 int NodeIDInt = 0;
                 // An unparsable or comma-separated nodeid leaves NodeIDInt at 0.
                 int.TryParse(nodeid, out NodeIDInt);
                 NodeInfo oNodeInfo = m_NodeManage.GetInfoById(NodeIDInt);
                 // The start node is added first, and the tree nodes follow it when subnodes are
                 // included.
                 if (oNodeInfo != null)
                     //第一个置顶结点
                     oItemCode.Add(oNodeInfo.NodeId.ToString(), GetOneJSobject(oNodeInfo, blnExtra, blnContent, enumPubStatus, contentid));
                 //是否执行子栏目
                 if (blnIsSub)
                 {
                     // Every tree node receives the same contentid value, so a non-empty contentid
                     // replaces per-node content lookup for all of them.
                     List<NodeInfoWithLevel> nlist = new NodeManage().GetNodeListTree(NodeIDInt, 0, "");
                     foreach (NodeInfoWithLevel oitem in nlist)
                     {
                         oItemCode.Add(oitem.NodeId.ToString(), GetOneJSobject(oitem, blnExtra, blnContent, enumPubStatus, contentid));
                     }
                 }
                 oResultCode.Add("items", oItemCode);
                 oResultCode.Add("extrabln", nodeExtraBln);
                 oResultCode.Add("indexbln", nodeIndexBln);
                 oResultCode.Add("contentbln", nodeContentBln);
                 // listpagecount comes from configuration, while onceoper is the perExecCount
                 // worked out above.
                 oResultCode.Add("listpagecount", SYSConfig.listPageCount);
                 oResultCode.Add("onceoper", perExecCount);
                 oResultCode.Add("result", "1");
                 oResultCode.Add("ac", strAction);
                 oResultCode.Add("bind", "0");
                 Response.Write(JavaScriptConvert.SerializeObject(oResultCode));
                 End();
             }
         }
        /// <summary>
         /// 得到多个栏目id所有单个内容Id
         /// </summary>
         /// <param name="strNodeids"></param>
         /// <param name="EnumPublish"></param>
         /// <returns></returns>
         public string GetContentIds(string strNodeids, PubStatus.EnumElement EnumPublish)
         {
             // An empty node list skips both queries and returns "".
             bool blnNodeids = !TypeHelper.IsEmpty(strNodeids.Trim());
             string contentIds = "";  //存放栏目ids
             if (blnNodeids)
             {
                 // strNodeids goes straight into the IN clause, so it may hold several IDs, such
                 // as "3,4".
                 string strCondition = string.Format("and  NodeId in  ({0}) and PubStatus={1}", strNodeids, (int)EnumPublish);

                 // The ordering is status, top weight, publish time, then display order, all
                 // descending.
                 List<ContentInfo> noInfoArrayList = new ContentManage().GetListByCondition(300, strCondition, "  PubStatus desc,TopWeight desc,PubTime desc,DisplayOrder desc ");
                 contentIds = "";
                 foreach (ContentInfo item in noInfoArrayList)
                 {
                     contentIds += (item as ContentInfo).ContentId.ToString() + ",";
                 }
                 // The trailing comma is removed only when at least one ID was added; for example
                 // "11,12," becomes "11,12".
                 if (!(contentIds.Length < 1))
                     contentIds = contentIds.Remove(contentIds.Length - 1);

             }
             // Virtual-link IDs are looked up only for a non-empty list and appended after the
             // real IDs.
             if (contentIds != "")
             {
                 string virtualids = "";
                 List<ContentInfo> noVirtualInfoList = m_ContentManage.GetVirtualLink(contentIds);

                 foreach (ContentInfo item in noVirtualInfoList)
                 {
                     virtualids += (item as ContentInfo).ContentId.ToString() + ",";
                 }
                 if (!(virtualids.Length < 1))
                     virtualids = virtualids.Remove(virtualids.Length - 1);


                 if (virtualids != "")
                 {
                     // For example, content "11,12" plus virtual link 20 gives "11,12,20".
                     contentIds = contentIds + "," + virtualids;
                 }
             }
             return contentIds;
         }
        /// <summary>
         /// 得到所有单个内容Id
         /// </summary>
         /// <param name="strContentids"></param>
         /// <param name="strNodeids"></param>
        /// <param name="EnumPublish"></param>
         public void GetContentids(ref string strContentids, string strNodeids, PubStatus.EnumElement EnumPublish)
         {
             // Both lists must be present and pass IsIdList; otherwise the ref value goes back to
             // the caller as it was.
             if (TypeHelper.IsEmpty(strContentids) || TypeHelper.IsEmpty(strNodeids)) return;
             if (!IsIdList(strContentids) || !IsIdList(strNodeids)) return;
             // An item is kept only if it is in the requested ID list, has the given status and
             // belongs to one of the given nodes.
             string strCondition = string.Format("and    contentid in  ({0}) and PubStatus={1} and  nodeid in ({2}) ", strContentids, (int)EnumPublish, strNodeids);
             List<ContentInfo> noInfoArrayList = new ContentManage().GetListByCondition(0, strCondition, "  PubStatus desc,TopWeight desc,PubTime desc,DisplayOrder desc ");
             // The caller's list is cleared before it is rebuilt. If no row matches, the else
             // branch returns with strContentids left as "".
             strContentids = string.Empty;
             foreach (ContentInfo item in noInfoArrayList)
             {
                 strContentids += (item as ContentInfo).ContentId.ToString() + ",";
             }
             if (!(strContentids.Length < 1))
                 strContentids = strContentids.Remove(strContentids.Length - 1);
             else return;

             if (strContentids != "")
             {
                 string virtualids = "";
                 List<ContentInfo> noVirtualInfoList = m_ContentManage.GetVirtualLink(strContentids);

                 foreach (ContentInfo item in noVirtualInfoList)
                 {
                     virtualids += (item as ContentInfo).ContentId.ToString() + ",";
                 }
                 if (!(virtualids.Length < 1))
                     virtualids = virtualids.Remove(virtualids.Length - 1);


                 if (virtualids != "")
                 {
                     strContentids = strContentids + "," + virtualids;
                 }
             }
         }
        /// <summary>
         /// 判断是否为逗号隔开的数字Id
         /// </summary>
         /// <param name="strIds"></param>
         /// <returns></returns>
         private static bool IsIdList(string strIds)
         {
             // Each piece is trimmed and must parse as an int. "5, 7" passes, while "5,,7" and
             // "5,a" fail because of the empty and non-numeric pieces.
             foreach (string strId in strIds.Split(','))
             {
                 int id;
                 if (!int.TryParse(strId.Trim(), out id)) return false;
             }
             return true;
         }
        /// <summary>
         /// 得到一个Nodeinfo的JSON对象
         /// </summary>
         /// <param name="oNodeInfo"></param>
         /// <returns></returns>
         public JavaScriptObject GetOneJSobject(NodeInfo oNodeInfo, bool blnExtra, bool blnContent, PubStatus.EnumElement oPubStatus, string strCntentids)
         {
             JavaScriptObject oItemCode = new JavaScriptObject();
             // The "indexs" value is simply the node's own ID, which marks that node's index for
             // publishing.
             oItemCode.Add("nodeid", oNodeInfo.NodeId);
             oItemCode.Add("nodename", oNodeInfo.Name);
             oItemCode.Add("indexs", oNodeInfo.NodeId);
             // Extras are looked up only when the extra flag is on; otherwise the value is "".
             oItemCode.Add("extras", blnExtra ? GetExtraids(oNodeInfo.NodeId.ToString()) : "");
             // Contents are computed per node from its status-filtered items only when no explicit
             // list was given and blnContent is true. An explicit list is copied as-is.
             if (TypeHelper.IsEmpty(strCntentids))
             {
                 oItemCode.Add("contents", blnContent ? GetContentIds(oNodeInfo.NodeId.ToString(), oPubStatus) : "");
             }
             else
             {
                 oItemCode.Add("contents", strCntentids);
             }
             return oItemCode;
         }
        /// <summary>
         /// 根据nodeids获取多个extraid
         /// </summary>
         /// <param name="strNodeid"></param>
         /// <returns></returns>
         public string GetExtraids(string strNodeid)
         {
             int nodeid = 0;
             int.TryParse(strNodeid, out nodeid);
             // A non-numeric, zero or negative ID returns "" without querying.
             if (nodeid <= 0) return "";
             NodeAddionalPubManage manager = new Qualatec.CMS.Business.NodeAddionalPubManage();
             List<NodeAddionalPubInfo> noInfoList = manager.GetListByCondition(0, " and  NodeId=" + nodeid + " ", "");
             if (noInfoList == null || noInfoList.Count <= 0) return "";
             string addanalpubids = "";
             foreach (NodeAddionalPubInfo item in noInfoList)
                 addanalpubids += item.NodeAddionalPubId + ",";
             // Removing from the last comma drops the trailing separator, so entries 4 and 9 give
             // "4,9".
             if (addanalpubids.Length > 0) addanalpubids = addanalpubids.Remove(addanalpubids.LastIndexOf(','));
             return addanalpubids;
         }
        private void AjaxMethod()
        {
            JavaScriptObject oJSO = new JavaScriptObject();
            JavaScriptObject oOneJSO = new JavaScriptObject();
            JavaScriptObject oItemCode = new JavaScriptObject();
            // Lowercasing lets mixed-case suffixes such as "ajax_NodePub" still match a case.
            m_strAction = m_strAction.ToLower();
            switch (m_strAction)
            {
                case "ajax_noderefresh":
                    int nodeid_refresh = RequestHelper.RequestInt("nodeid");
                    int blnRefresh_index = RequestHelper.RequestInt("refresh_index");                //是否重新发布栏目（添加修改的较少）html
                    int blnRefresh_content = RequestHelper.RequestInt("refresh_content");
                    int blnRefresh_extra = RequestHelper.RequestInt("refresh_extra");
                    int blnIsSub_refresh = RequestHelper.RequestInt("include_sub");  //是否包含子类
                    int onceOper = RequestHelper.RequestInt("onceOper"); //执行条数限制
                    // The batch size is clamped to 1–100, and anything not positive defaults to
                    // 10. For example, 0→10, 150→100 and 37→37.
                    if (onceOper <= 0) onceOper = 10;  //执行条数限制
                    if (onceOper > 100) onceOper = 100;  //执行条数限制  
                    // A node ID of 0 or less means the whole site. In that case every node with
                    // IsHidde=0 is queued, except those whose ContentPubTypeId is 内容推荐.
                    if (nodeid_refresh <= 0)
                    {
                        //使所有前台处于隐藏状态的结点强制不显示 稿件 跳转
                        foreach (NodeInfo noinfo in m_NodeManage.GetListByCondition(0, " And IsHidde=0 And ContentPubTypeId<>" + (int)ContentPubType.EnumElement.内容推荐, ""))
                        {
                            oOneJSO = new JavaScriptObject();
                            oOneJSO.Add("nodeid", noinfo.NodeId);
                            oOneJSO.Add("ac", "refresh");
                            oOneJSO.Add("name", noinfo.Name);
                            oOneJSO.Add("refresh_index", blnRefresh_index);
                            oOneJSO.Add("refresh_content", blnRefresh_content);
                            oOneJSO.Add("refresh_extra", blnRefresh_extra);
                            oOneJSO.Add("onceOper", onceOper);
                            oOneJSO.Add("htmlpagecount", SYSConfig.listPageCount);
                            oOneJSO.Add("exec", "0");
                            // The ContainsKey check keeps the first entry for a node ID and skips
                            // any later duplicate.
                            if (!oItemCode.ContainsKey(noinfo.NodeId.ToString()))
                                oItemCode.Add(noinfo.NodeId.ToString(), oOneJSO);
                        }
                        oJSO.Add("des", "整站更新");
                        oJSO.Add("items", oItemCode);
                    }
                    else
                    {
                        List<NodeInfo> noInfoArray;
                        // With include_sub=1 the nodes come from GetNodeListByParentID. Otherwise
                        // only the requested node is fetched, and only if it is not of type 内容推荐.
                        if (blnIsSub_refresh == 1)
                        {
                            noInfoArray = m_NodeManage.GetNodeListByParentID(nodeid_refresh);
                        }
                        else
                        {
                            noInfoArray = m_NodeManage.GetListByCondition(1, " And  NodeId=" + nodeid_refresh + " And ContentPubTypeId<>" + (int)ContentPubType.EnumElement.内容推荐, "");
                        }
                        foreach (NodeInfo noInfo in noInfoArray)
                        {
                            // This loop check is what excludes 内容推荐 nodes from the parent-based
                            // list, because that query does not filter them.
                            if (noInfo.ContentPubTypeId == (int)ContentPubType.EnumElement.内容推荐)
                                continue;
                            oOneJSO = new JavaScriptObject();
                            oOneJSO.Add("nodeid", noInfo.NodeId);
                            oOneJSO.Add("ac", "refresh");
                            oOneJSO.Add("name", noInfo.Name);
                            oOneJSO.Add("refresh_index", blnRefresh_index);
                            oOneJSO.Add("refresh_content", blnRefresh_content);
                            oOneJSO.Add("refresh_extra", blnRefresh_extra);
                            oOneJSO.Add("onceOper", onceOper);
                            oOneJSO.Add("htmlpagecount", SYSConfig.listPageCount);
                            oOneJSO.Add("exec", "0");
                            if (!oItemCode.ContainsKey(noInfo.NodeId.ToString()))
                                oItemCode.Add(noInfo.NodeId.ToString(), oOneJSO);
                        }
                        oJSO.Add("des", "结点批量更新");
                        oJSO.Add("items", oItemCode);
                    }
                    oJSO.Add("bind", "0");
                    oJSO.Add("result", "1");
                    oJSO.Add("msg", "ok");
                    break;
                case "ajax_contentrefresh":
                    int nodeid = RequestHelper.RequestInt("nodeid");
                    int pageSize = RequestHelper.RequestInt("pageSize");
                    int currtentPage = RequestHelper.RequestInt("currtentPage");
                    int rowCount = 0;
                    // The list starts with "0", so "ids" is never empty. A page with items 12 and
                    // 15 gives "0,12,15".
                    string contentids = "0";
                    foreach (ContentInfo oInfo in m_ContentManage.GetContetnIDListByPager(currtentPage, 
                        pageSize, 
                        " and Nodeid=" + nodeid + " and  PubStatus=" + (int)PubStatus.EnumElement.发布,
                        " PubStatus desc,TopWeight desc,PubTime desc,DisplayOrder desc ", out rowCount))
                    {
                        contentids += "," + oInfo.ContentId;
                    }
                    oJSO.Add("ids", contentids);
                    // The page count is (rowCount + pageSize) / pageSize in integer arithmetic.
                    // For example, 25 rows with a page size of 10 give 35/10 = 3, and 0 rows give
                    // 1.
                    oJSO.Add("totalPage", (rowCount + pageSize) / pageSize);
                    oJSO.Add("bind", "0");
                    oJSO.Add("result", "1");
                    oJSO.Add("msg", "ok");
                    break;
                case "ajax_extrarefresh":
                    int nodeid_extra = RequestHelper.RequestInt("nodeid");
                    // This uses the same "0" prefix as the content lists, so a node with entries 4
                    // and 9 returns "0,4,9". This response has no "bind" key.
                    string addanalpubids_extra = "0";
                    NodeAddionalPubManage nodeaddManager = new NodeAddionalPubManage();
                    foreach (NodeAddionalPubInfo oInfo in nodeaddManager.GetListByCondition(0, " And Nodeid=" + nodeid_extra, ""))
                    {
                        addanalpubids_extra += "," + oInfo.NodeAddionalPubId;
                    }
                    oJSO.Add("ids", addanalpubids_extra);
                    oJSO.Add("result", "1");
                    oJSO.Add("msg", "ok");
                    break;
                case "ajax_nodepub":   //发布所有结点
                    int nodeid_pub = RequestHelper.RequestInt("nodeid");
                    int blnIsSub_pub = RequestHelper.RequestInt("include_sub");  //是否包含子类
                    int onceOper_pub = RequestHelper.RequestInt("onceOper"); //执行条数限制
                    if (onceOper_pub <= 0) onceOper_pub = 10;  //执行条数限制
                    if (onceOper_pub > 100) onceOper_pub = 100;  //执行条数限制  
                    // Whole-site publishing uses the same node filter as whole-site refresh. Each
                    // item asks for both the index and the content, with pub_index and pub_content
                    // set to 1.
                    if (nodeid_pub <= 0)
                    {
                        //发布网站

                        foreach (NodeInfo noinfo in m_NodeManage.GetListByCondition(0, " And IsHidde=0 And ContentPubTypeId<>" + (int)ContentPubType.EnumElement.内容推荐, ""))
                        {
                            oOneJSO = new JavaScriptObject();
                            oOneJSO.Add("nodeid", noinfo.NodeId);
                            oOneJSO.Add("ac", "nodepub");
                            oOneJSO.Add("name", noinfo.Name);
                            oOneJSO.Add("pub_index", 1);
                            oOneJSO.Add("pub_content", 1);

                            oOneJSO.Add("onceOper", onceOper_pub);
                            oOneJSO.Add("htmlpagecount", SYSConfig.listPageCount);

                            oOneJSO.Add("exec", "0");
                            if (!oItemCode.ContainsKey(noinfo.NodeId.ToString()))
                                oItemCode.Add(noinfo.NodeId.ToString(), oOneJSO);
                        }
                        oJSO.Add("des", "整站发布");
                        oJSO.Add("items", oItemCode);
                    }
                    else
                    {
                        // include_sub=1 selects child nodes. Otherwise only the requested node is
                        // fetched, without the type filter, and the loop below then skips 内容推荐
                        // nodes.
                        List<NodeInfo> noInfoArray;
                        if (blnIsSub_pub == 1)
                        {
                            noInfoArray = m_NodeManage.GetNodeListByParentID(nodeid_pub);
                        }
                        else
                        {
                            noInfoArray = m_NodeManage.GetListByCondition(1, " And  NodeId=" + nodeid_pub, "");
                        }
                        foreach (NodeInfo noInfo in noInfoArray)
                        {
                            if (noInfo.ContentPubTypeId == (int)ContentPubType.EnumElement.内容推荐)
                                continue;
                            oOneJSO = new JavaScriptObject();
                            oOneJSO.Add("nodeid", noInfo.NodeId);
                            oOneJSO.Add("ac", "nodepub");
                            oOneJSO.Add("name", noInfo.Name);
                            oOneJSO.Add("pub_index", 1);
                            oOneJSO.Add("pub_content", 1);

                            oOneJSO.Add("onceOper", onceOper_pub);
                            oOneJSO.Add("htmlpagecount", SYSConfig.listPageCount);

                            oOneJSO.Add("exec", "0");
                            oItemCode.Add(noInfo.NodeId.ToString(), oOneJSO);
                            if (!oItemCode.ContainsKey(noInfo.NodeId.ToString()))
                            oItemCode.Add(noInfo.NodeId.ToString(), oOneJSO);
                        }
                        oJSO.Add("des", "结点批量发布");
                        oJSO.Add("items", oItemCode);
                    }
                    oJSO.Add("bind", "0");
                    oJSO.Add("result", "1");
                    oJSO.Add("msg", "ok");
                    break;
                case "ajax_contentpub":
                    int nodeid1 = RequestHelper.RequestInt("nodeid");
                    int pageSize1 = RequestHelper.RequestInt("pageSize");
                    int currtentPage1 = RequestHelper.RequestInt("currtentPage");
                    int rowCount1 = 0;
                    string contentids1 = "0";
                    // This mirrors ajax_contentrefresh but pages through items with 拒绝 status
                    // instead of 发布.
                    foreach (ContentInfo oInfo in m_ContentManage.GetContetnIDListByPager(currtentPage1, pageSize1, 
                        " and Nodeid=" + nodeid1 + " and  PubStatus=" + (int)PubStatus.EnumElement.拒绝,
                        " PubStatus desc,TopWeight desc,PubTime desc,DisplayOrder desc ", out rowCount1))
                    {
                        contentids1 += "," + oInfo.ContentId;
                    }
                    oJSO.Add("ids", contentids1);
                    // This uses the same page-count formula as the refresh case, so 25 rows at 10
                    // per page give 3.
                    oJSO.Add("totalPage", (rowCount1 + pageSize1) / pageSize1);
                    oJSO.Add("bind", "0");
                    oJSO.Add("result", "1");
                    oJSO.Add("msg", "ok");
                    break;
                default:
                    // Unrecognized ajax actions still report success but carry no items or ids.
                    oJSO.Add("result", "1");
                    oJSO.Add("msg", "ok");
                    break;
            }
            // Every ajax case ends here with a single serialized object, followed by End.
            Response.Write(JavaScriptConvert.SerializeObject(oJSO));
            End();
        }
    }
}
