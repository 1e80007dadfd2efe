/*
 * Serves an admin page that either shows one of three editing panels or, for any "ac" value
 * containing "ajax", runs a JSON command on content records and ends the response. Page_Load reads
 * the action and node id into fields, then hands ajax actions to AjaxMethod, which switches on the
 * action and calls ContentManage, NodeManage and ModelFieldManage. Most commands clean a
 * comma-separated id list with FilterIds first. Each branch fills a JavaScriptObject with a
 * "result" code and a "msg" text, and some add extra keys. That object is written to the response
 * as one JSON string.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Qualatec.Base;
using Qualatec.Base.Common;
using Qualatec.CMS.Config;
using Qualatec.CMS.Controls;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;
using Qualatec.CMS.Common;
using Qualatec.CMS.UserManage;
using static Qualatec.CMS.Plugin.LogKeys;
using static Qualatec.CMS.Plugin.PermissionKeys;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Qualatec.CMS.Web.UI;
using Qualatec.CMS.Publish;

namespace Qualatec.CMS.Web.Admin
{
    public partial class content_saveAdvance : BaseAdmin
    {
        #region 保护私用变量

        /// <summary>
        /// Target or scope node id from the "nodeid" query value, 0 when absent; the cut, copy,
        /// link, recycle and URL-reset commands read it.
        /// </summary>
        protected int m_intNodeId = 0;
        
        /// <summary>
        /// Starts as an empty NodeInfo and is replaced by the node loaded in the link, link-data
        /// and URL-reset branches; after a failed lookup it can hold null.
        /// </summary>
        protected NodeInfo m_NodeInfo = new NodeInfo();
        /// <summary>
        /// Shared node service used by the link and URL-reset branches and for virtual-node
        /// lookups; some branches create their own NodeManage instead.
        /// </summary>
        protected NodeManage m_NodeManage = new NodeManage();
        /// <summary>
        /// Supplies a model's field definitions, which the copy and link-data branches clone before
        /// filling them with a document's extended data.
        /// </summary>
        private ModelFieldManage m_ModelFieldManage = new ModelFieldManage();
        /// <summary>
        /// Default content service; the link, link-data and content-data branches replace it with a
        /// new instance before use.
        /// </summary>
        protected ContentManage m_ContentManage=new ContentManage();
        /// <summary>
        /// Raw "ac" value; Page_Load uses it to choose between the ajax path and the panels, and
        /// AjaxMethod switches on it again.
        /// </summary>
        protected string m_strAction="";

        #endregion
        
        #region SubPageInit

        /// <summary>
        /// Sets the inherited m_SubPagePermission to NodesPubStatusCtl, so the panels and every
        /// ajax command on this page share this one permission setting.
        /// </summary>
        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionEnum.NodesPubStatusCtl;
        }

        #endregion
        
        #region Page_Load

        /// <summary>
        /// Reads the request into the fields before branching, because AjaxMethod depends on
        /// m_strAction and m_intNodeId being set already.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            m_strAction = RequestHelper.RequestString("ac");
            
            m_intNodeId = RequestHelper.RequestInt("nodeid", 0);
            
            // This is a substring test, so any action such as "ajax_copy_doc" takes this path;
            // AjaxMethod writes the JSON and ends the response, and the return keeps panel
            // handling from running.
            if (m_strAction.Contains("ajax"))
            {
                AjaxMethod();
                return;
            }

            // Only these three exact values change the page; each shows one panel for the matching
            // weight or order input. Any other non-ajax value leaves panel visibility as the
            // markup sets it.
            switch (m_strAction)
            {
                case "topIt":
                    topIt_panel.Visible = true;
                    return;
                case "pinkIt":
                    pinkIt_panel.Visible = true;
                    return;
                case "sortIt":
                    sortIt_panel.Visible = true;
                    return;
            }
        }

        #endregion

        #region Ajax事件
        /// <summary>
        /// Runs one command chosen by m_strAction and always finishes by serializing resultObj and
        /// ending the response. A "result" of "1" marks success and "-1" (or "0" in the
        /// content-data branch) marks failure. Several branches add no keys at all when their input
        /// check fails, so the client then gets an object without "result".
        /// </summary>
        private void AjaxMethod()
        {
            // The response root; every branch adds its keys here.
            JavaScriptObject resultObj = new JavaScriptObject();
            // Keyed by id so the client can look entries up; shared by the form-value and
            // link-data branches.
            JavaScriptObject items = new JavaScriptObject();
            int iValue = 0;
            int iFormInputValueTypeId = 0;
            EnumSubmitResult submitResult;
            string strIds = "";
            List<FormInputValueInfo> FormInputValueList;
            switch (m_strAction)
            {
                // Returns the child options of one form input value: "id" is the parent and "tid"
                // the value type. The reply has an "items" map of {text, value}, plus "len" with
                // the row count.
                case "ajax_get_formvalue":
                    iValue = RequestHelper.RequestInt("id");
                    iFormInputValueTypeId = RequestHelper.RequestInt("tid");

                    // A missing or non-positive parent id gives result -1 with no query.
                    if (iValue > 0)
                    {
                        // Both numbers come from RequestInt, so only integers go into the
                        // condition; rows come back sorted by DisplayOrder ascending.
                        FormInputValueList =
                            new FormInputValueManage().GetListByCondition(0,
                                                                          " and ParentId=" + iValue +
                                                                          " and FormInputValueTypeId=" +
                                                                          iFormInputValueTypeId, " DisplayOrder asc");
                        JavaScriptObject options;
                        foreach (FormInputValueInfo nodeInfo in FormInputValueList)
                        {
                            options = new JavaScriptObject();
                            options.Add("text", nodeInfo.Name);
                            options.Add("value", nodeInfo.FormInputValueId);
                            // Keying by FormInputValueId means duplicate ids would collide in the
                            // map, while "len" still counts every row returned.
                            items.Add(nodeInfo.FormInputValueId.ToString(), options);
                        }
                        resultObj.Add("items", items);
                        resultObj.Add("len", FormInputValueList.Count);
                        resultObj.Add("result", "1");
                        resultObj.Add("msg", "成功获取");
                    }
                    else
                    {
                        resultObj.Add("result", "-1");
                        resultObj.Add("msg", "参数有误");
                    }
                    break;
                // Top weight, elite weight and display order share one pattern. A single positive
                // id is handled directly; otherwise "id" is read again as text and treated as a
                // list. The log entry is saved before any check, so it is written even when
                // nothing is changed.
                case "ajax_set_topvalue":
                    iValue = RequestHelper.RequestInt("id", 0);
                    int iTopWeight = RequestHelper.RequestInt("topval", 0);
                    SaveLog(OperObject.CmsManage, OperResult.SetDocTopWeight);
                    // Example: id=42 and topval=5 calls SetTopWeightByIds("42", 5), and its
                    // success or failure maps to result 1 or -1.
                    if (iValue > 0)
                    {
                        submitResult = m_ContentManage.SetTopWeightByIds(iValue.ToString(), iTopWeight);
                        if (submitResult == EnumSubmitResult.success)
                        {
                            resultObj.Add("result", "1");
                            resultObj.Add("msg", "ok");
                        }
                        else
                        {
                            resultObj.Add("result", "-1");
                            resultObj.Add("msg", "error");
                        }
                    }
                    else
                    {
                        // Quotes are stripped first and FilterIds then keeps only integer parts,
                        // so "7, 9,x" becomes "7,9".
                        strIds = FilterIds(RequestHelper.RequestString("id").Replace("'", ""));
                        // IndexOf(",") > 0 needs a comma after the first id, so this path runs
                        // only for two or more ids; a single id that failed the positive check
                        // gets no result key at all.
                        if(strIds!=""&&strIds.IndexOf(",")>0)
                        {
                            submitResult = m_ContentManage.SetTopWeightByIds(strIds, iTopWeight);
                            if (submitResult == EnumSubmitResult.success)
                            {
                                resultObj.Add("result", "1");
                                resultObj.Add("msg", "ok");
                            }
                            else
                            {
                                resultObj.Add("result", "-1");
                                resultObj.Add("msg", "error");
                            }
                        }
                        
                    }
                    break;
                // Same flow as the top-weight branch, with "eliteval" written through
                // SetEliteWeightByIds.
                case "ajax_set_elitevalue":
                    iValue = RequestHelper.RequestInt("id", 0);
                    int iEliteWeight = RequestHelper.RequestInt("eliteval", 0);
                    SaveLog(OperObject.CmsManage, OperResult.SetDocEliteWeight);
                    if (iValue > 0)
                    {
                        submitResult = m_ContentManage.SetEliteWeightByIds(iValue.ToString(), iEliteWeight);
                        if (submitResult == EnumSubmitResult.success)
                        {
                            resultObj.Add("result", "1");
                            resultObj.Add("msg", "ok");
                        }
                        else
                        {
                            resultObj.Add("result", "-1");
                            resultObj.Add("msg", "error");
                        }
                    }
                    else
                    {
                        strIds = FilterIds(RequestHelper.RequestString("id").Replace("'", ""));
                        // Again only a list of at least two ids reaches the update; other input
                        // gets an empty reply.
                        if (strIds != "" && strIds.IndexOf(",") > 0)
                        {
                            submitResult = m_ContentManage.SetEliteWeightByIds(strIds, iEliteWeight);
                            if (submitResult == EnumSubmitResult.success)
                            {
                                resultObj.Add("result", "1");
                                resultObj.Add("msg", "ok");
                            }
                            else
                            {
                                resultObj.Add("result", "-1");
                                resultObj.Add("msg", "error");
                            }
                        }
                    }
                    break;
                // Same flow as the top-weight branch, with "sortval" written through
                // SetDisplayOrderByIds.
                case "ajax_set_sortvalue":
                    iValue = RequestHelper.RequestInt("id", 0);
                    int iDisplayOrder = RequestHelper.RequestInt("sortval", 0);
                    SaveLog(OperObject.CmsManage, OperResult.SetDocDisplayOrder);
                    if (iValue > 0)
                    {
                        submitResult = m_ContentManage.SetDisplayOrderByIds(iValue.ToString(), iDisplayOrder);
                        if (submitResult == EnumSubmitResult.success)
                        {
                            resultObj.Add("result", "1");
                            resultObj.Add("msg", "ok");
                        }
                        else
                        {
                            resultObj.Add("result", "-1");
                            resultObj.Add("msg", "error");
                        }
                    }
                    else
                    {
                        strIds = FilterIds(RequestHelper.RequestString("id").Replace("'", ""));
                        // Only lists of two or more ids are applied here.
                        if (strIds != "" && strIds.IndexOf(",") > 0)
                        {
                            submitResult = m_ContentManage.SetDisplayOrderByIds(strIds, iDisplayOrder);
                            if (submitResult == EnumSubmitResult.success)
                            {
                                resultObj.Add("result", "1");
                                resultObj.Add("msg", "ok");
                            }
                            else
                            {
                                resultObj.Add("result", "-1");
                                resultObj.Add("msg", "error");
                            }
                        }
                    }
                    break;
                // Moves documents to node m_intNodeId. The first id in the list decides whether a
                // move is needed and whether the models match, and then the whole list is moved in
                // one call. With no positive node id or an empty list, no result is added.
                case "ajax_cut_doc":
                    if (m_intNodeId > 0)
                    {
                       
                        SaveLog(OperObject.CmsManage, OperResult.CutDoc);
                        strIds = FilterIds(RequestHelper.RequestString("id").Replace("'", ""));
                        if (strIds != "")
                        {
                            ContentInfo contentInfo;
                            NodeInfo nodeInfo;
                            // strIds came from FilterIds, so its first part always parses; a
                            // negative first id falls to the error reply below.
                            int iContentId=Convert.ToInt32(strIds.Split(',')[0]);
                            if (iContentId >= 0)
                            {
                                contentInfo = m_ContentManage.GetInfoById(iContentId);
                                // If the first document is already in the target node, nothing is
                                // changed and the branch reports success.
                                if (contentInfo.NodeId != m_intNodeId)
                                {
                                    nodeInfo = new NodeManage().GetInfoById(m_intNodeId);
                                    // A null target node gives an error message; the source node
                                    // loaded next is not null-checked.
                                    if (nodeInfo != null)
                                    {
                                        NodeInfo oldNodeInfo =
                                            new NodeManage().GetInfoById(contentInfo.NodeId);
                                        // A move is allowed only between nodes of the same model,
                                        // since the extended content tables depend on the model.
                                        if (oldNodeInfo.ModelId == nodeInfo.ModelId)
                                        {
                                            // Moves every listed id, not just the first, whose
                                            // source node was checked above.
                                            submitResult = m_ContentManage.CutDocToNewNode(strIds, m_intNodeId);
                                            List<ContentInfo> contentInfos =
                                                m_ContentManage.GetListByCondition(0,
                                                                                   " AND ContentId IN (" + strIds + ") ",
                                                                                   "");
                                            // Reloads the moved records and, in memory, sets each
                                            // to the target node and clears template, publish
                                            // status, weights and order before building its URL
                                            // against the target node.
                                            foreach (ContentInfo info in contentInfos)
                                            {
                                                ContentInfo contentInfoTemp = info;
                                                contentInfoTemp.NodeId = m_intNodeId;
                                                contentInfoTemp.Template = "";
                                                contentInfoTemp.PubStatus = 0;
                                                contentInfoTemp.TopWeight = 0;
                                                contentInfoTemp.EliteWeight = 0;
                                                contentInfoTemp.DisplayOrder = 0;
                                                //修改文档的URL
                                                contentInfoTemp.Url = m_ContentManage.CreateURL(nodeInfo, contentInfoTemp);
                                            }
                                            if (nodeInfo != null)
                                            {
                                                // For nodes of type 1, every virtual node linked to
                                                // the target gets links for the moved ids through
                                                // CreateVirtualLink; its returned list and out
                                                // values are not read here.
                                                if (nodeInfo.NodeTypeId == 1) //手动添加修改此结点连接的虚拟节点URL
                                                {
                                                    List<NodeInfo> nodes = m_NodeManage.GetVirualNode(nodeInfo.NodeId);
                                                    foreach (NodeInfo node in nodes)
                                                    {
                                                        NodeInfo nodeInfoTemp = node;
                                                        bool resultTemp = false;
                                                        string strMsg = "";
                                                        List<ContentInfo> lContentInfo = m_ContentManage.CreateVirtualLink(nodeInfo.NodeId, nodeInfoTemp.NodeId, strIds, out resultTemp, out strMsg);//创建虚拟节点的链接,并生成URL
                                                    }
                                                }
                                            }


                                            // The reply follows only the CutDocToNewNode result;
                                            // the later URL and virtual-link steps do not change
                                            // it.
                                            if (submitResult == EnumSubmitResult.success)
                                            {
                                                resultObj.Add("result", "1");
                                                resultObj.Add("msg", "ok");
                                            }
                                            else
                                            {
                                                resultObj.Add("result", "-1");
                                                resultObj.Add("msg", "error");
                                            }
                                        }
                                        else
                                        {
                                            resultObj.Add("result", "-1");
                                            resultObj.Add("msg", "操作失败,目标结点的内容表结构和源文档的内容表结构不符");
                                        }
                                    }
                                    else
                                    {
                                        resultObj.Add("result", "-1");
                                        resultObj.Add("msg", "操作失败，原因选择的结点已经不存在了");
                                    }
                                }
                                else
                                {
                                    resultObj.Add("result", "1");
                                    resultObj.Add("msg", "ok");
                                }
                               
                            }
                            else
                            {
                                resultObj.Add("result", "-1");
                                resultObj.Add("msg", "error");
                            }
                        }
                    }
                    break;
                // Copies each listed document, with its extended field data, into node m_intNodeId
                // as a new unpublished news document. Node checks run once, on the first document,
                // and any failure stops the loop with an error message.
                case "ajax_copy_doc":
                    if (m_intNodeId > 0)
                    {
                        SaveLog(OperObject.CmsManage, OperResult.CopyDoc);
                        strIds = FilterIds(RequestHelper.RequestString("id").Replace("'", ""));
                        // Seeded with "0" so each new id can be appended as ",id". For example,
                        // copies saved as 51 and 52 give "0,51,52", which is still a valid comma
                        // list for the later calls.
                        string ids = "0";
                        if (strIds != "")
                        {
                            NodeInfo newNodeInfo = null, oldNodeInfo = null;
                            ContentManage contentManage = new ContentManage();
                            List<ContentInfo> contentInfos = contentManage.GetListByCondition(0, " AND ContentId IN (" + strIds + ") ", "");
                            List<ModelFieldInfoWithTableName> fieldsList = new List<ModelFieldInfoWithTableName>();
                            bool stop = false;
                            foreach (ContentInfo info in contentInfos)
                            {
                                ContentInfo contentInfoTemp = info;
                                // Both nodes are loaded only on the first pass, and the source
                                // node comes from the first document only. Later documents reuse
                                // the model check and field list built here.
                                if (newNodeInfo == null || oldNodeInfo == null)
                                {
                                    newNodeInfo = new NodeManage().GetInfoById(m_intNodeId);
                                    if (newNodeInfo == null)
                                    {
                                        resultObj.Add("result", "-1");
                                        resultObj.Add("msg", "操作失败，原因选择的结点已经不存在了");
                                        stop = true;
                                        // break leaves only the foreach; the stop flag lets the
                                        // code below skip the success reply.
                                        break;
                                    }
                                    oldNodeInfo =
                                        new NodeManage().GetInfoById(contentInfoTemp.NodeId);
                                    if (oldNodeInfo == null)
                                    {
                                        resultObj.Add("result", "-1");
                                        resultObj.Add("msg", "操作失败，原因选择的结点已经不存在了");
                                        stop = true;
                                        break;
                                    }
                                    if (newNodeInfo.ModelId != oldNodeInfo.ModelId)
                                    {
                                        resultObj.Add("result", "-1");
                                        resultObj.Add("msg", "操作失败,目标结点的内容表结构和源文档的内容表结构不符");
                                        stop = true;
                                        break;
                                    }
                                    // Clones the target model's field definitions so that filling
                                    // them with one document's data does not change the
                                    // definitions ModelFieldManage returns.
                                    foreach (ModelFieldInfoWithTableName field in m_ModelFieldManage.GetWithTableNameListByModelId(newNodeInfo.ModelId))//获取栏目的所有字段
                                    {
                                        fieldsList.Add(field.Clone() as ModelFieldInfoWithTableName);//这里添加目标结点下的字段
                                    }
                                }
                                // Fills the field list with this document's extended-table values.
                                // The returned list replaces fieldsList and is passed into the
                                // next pass.
                                fieldsList = contentManage.GetContentData(contentInfoTemp.ExtendTableName, contentInfoTemp.ExtendId, fieldsList);
                                #region 保存到新的结点下的内容表中
                                // Resets the record so SaveNewDoc stores it as a fresh document:
                                // ContentId and ExtendId are zeroed, weights and order are
                                // cleared, the type is NewsDoc and it is unpublished.
                                contentInfoTemp.NodeId = m_intNodeId;
                                contentInfoTemp.ContentId = 0;
                                contentInfoTemp.DisplayOrder = 0;
                                contentInfoTemp.TopWeight = 0;
                                contentInfoTemp.EliteWeight = 0;
                                contentInfoTemp.ExtendId = 0;
                                contentInfoTemp.Type = (int)Qualatec.CMS.Model.ContentType.NewsDoc;
                                contentInfoTemp.PubStatus = 0;
                                contentManage.SaveNewDoc(contentInfoTemp,fieldsList);
                                #endregion
                                // Reads ContentId from the same object after SaveNewDoc to collect
                                // the copy's id.
                                ids = ids + "," + contentInfoTemp.ContentId;
                            }
                            if (newNodeInfo != null)
                            {
                                // As in the cut branch, virtual nodes linked to a type-1 target
                                // node get links, this time for the new copy ids.
                                if (newNodeInfo.NodeTypeId == 1)
                                {
                                    List<NodeInfo> nodes = m_NodeManage.GetVirualNode(newNodeInfo.NodeId);
                                    foreach (NodeInfo node in nodes)
                                    {
                                        NodeInfo nodeInfo = node;
                                        bool resultTemp = false;
                                        string strMsg = "";
                                        List<ContentInfo> lContentInfo = contentManage.CreateVirtualLink(newNodeInfo.NodeId, nodeInfo.NodeId, ids, out resultTemp, out strMsg);//创建虚拟节点的链接,并生成URL
                                    }
                                }
                            }
                            if (!stop)
                            {
                                // "ids" goes back to the client only when the target node is not
                                // set to manual publishing and IsAuoPub is true. With no matching
                                // documents, newNodeInfo stays null and the reply is plain
                                // success.
                                if (newNodeInfo != null && newNodeInfo.ContentPubTypeId != (int) ContentPubType.ManualPub)
                                {
                                    if (newNodeInfo.IsAuoPub)
                                    {
                                        resultObj.Add("ids", ids);
                                    }
                                }
                                resultObj.Add("result", "1");
                                resultObj.Add("msg", "ok");
                            }
                        }
                    }
                    break;
                // Deletes documents by id. Any published page file is removed first, while each
                // record's URL and status can still be read.
                case "ajax_delete_doc":
                    SaveLog(OperObject.CmsManage, OperResult.DeleteDoc);
                    strIds = FilterIds(RequestHelper.RequestString("id").Replace("'", ""));
                    if (strIds != "")
                    {
                        List<ContentInfo> contentInfos = m_ContentManage.GetListByCondition(0, "  AND ContentId IN(" + strIds + ") ", " ContentId desc ");
                        foreach (ContentInfo info in contentInfos)
                        {
                            ContentInfo contentInfoTemp = info;
                            // Files are removed only for published (PubStatus 1) documents that
                            // are not link documents and have a non-empty Url; other records go
                            // straight to the bulk delete.
                            if (contentInfoTemp.PubStatus == 1 && contentInfoTemp.Type != (int)Qualatec.CMS.Model.ContentType.LinkDoc && contentInfoTemp.Url != "")
                            {
                                // The path comes from GetContentInfoPSNPath; the extra arguments
                                // are passed to FileUtil.DeleteFile as they stand.
                                FileUtil.DeleteFile(m_ContentManage.GetContentInfoPSNPath(contentInfoTemp), true, "_");

                            }
                        }
                        // One bulk call for all ids decides the reply, whatever happened with the
                        // files.
                        submitResult = m_ContentManage.DeleteInfoByIds(strIds);
                        if (submitResult == EnumSubmitResult.success)
                        {
                            resultObj.Add("result", "1");
                            resultObj.Add("msg", "ok");
                        }
                        else
                        {
                            resultObj.Add("result", "-1");
                            resultObj.Add("msg", "error");
                        }
                    }
                    break;
                // Sends the cleaned id list to RestoreDeleteInfoByIds and maps its result; an
                // empty list gets no reply keys.
                case "ajax_delete_restore":
                    SaveLog(OperObject.CmsManage, OperResult.DeleteDocRestore);
                    strIds = FilterIds(RequestHelper.RequestString("id").Replace("'", ""));
                    if (strIds != "")
                    {
                        submitResult = m_ContentManage.RestoreDeleteInfoByIds(strIds);
                        if (submitResult == EnumSubmitResult.success)
                        {
                            resultObj.Add("result", "1");
                            resultObj.Add("msg", "ok");
                        }
                        else
                        {
                            resultObj.Add("result", "-1");
                            resultObj.Add("msg", "error");
                        }
                    }
                    break;
                // Removes documents for good, one by one, optionally with their attachments and
                // images as chosen by the request flags.
                case "ajax_delete_destroy":
                    SaveLog(OperObject.CmsManage,OperResult.DeleteDocDestroy);
                    strIds = FilterIds(RequestHelper.RequestString("id").Replace("'", ""));
                    // Any non-zero "delattr" or "delimg" value counts as true, and 0 or a missing
                    // value as false.
                    bool bDelAttr = RequestHelper.RequestInt("delattr")==0?false:true;
                    bool bDelImg = RequestHelper.RequestInt("delimg") == 0 ? false : true;
                    if (strIds != "")
                    {
                        List<ContentInfo> contentInfos = m_ContentManage.GetListByCondition(0, "  AND ContentId IN(" + strIds + ") ", " ContentId desc ");
                        submitResult = EnumSubmitResult.success;
                        // submitResult is overwritten on each pass, so the reply reflects only the
                        // last document's DestroyDeleteInfoById call. An empty match leaves the
                        // initial success.
                        foreach (ContentInfo info in contentInfos)
                        {
                            ContentInfo contentInfoTemp = info;
                            submitResult= m_ContentManage.DestroyDeleteInfoById(contentInfoTemp,true,bDelAttr,bDelImg);
                        }
                        if (submitResult == EnumSubmitResult.success)
                        {
                            resultObj.Add("result", "1");
                            resultObj.Add("msg", "ok");
                        }
                        else
                        {
                            resultObj.Add("result", "-1");
                            resultObj.Add("msg", "error");
                        }
                    }
                    break;
                // Empties the recycle list for one node through EmptyRecycleByNodeId, using the
                // same delattr/delimg flags as the destroy branch.
                case "ajax_empty_recycle":
                    SaveLog(OperObject.CmsManage, OperResult.DeleteDocEmptyRecycle);
                    bDelAttr = RequestHelper.RequestInt("delattr") == 0 ? false : true;
                    bDelImg = RequestHelper.RequestInt("delimg") == 0 ? false : true;

                    // m_intNodeId is passed as it stands here, including 0 when "nodeid" is
                    // missing, since this branch has no node id check.
                    submitResult = m_ContentManage.EmptyRecycleByNodeId(m_intNodeId, bDelAttr, bDelImg);
                    if (submitResult == EnumSubmitResult.success)
                    {
                        resultObj.Add("result", "1");
                        resultObj.Add("msg", "ok");
                    }
                    else
                    {
                        resultObj.Add("result", "-1");
                        resultObj.Add("msg", "error");
                    }
                    break;
                // Creates link records in node m_intNodeId for documents from node "oldnodeid".
                // Both nodes must exist and share a model, and each link is a reset copy of the
                // source record.
                case "ajax_createlink":
                    SaveLog(OperObject.CmsManage, OperResult.CreateDocLink);
                    strIds = FilterIds(RequestHelper.RequestString("id").Replace("'", ""));
                    int ioldnodeid=RequestHelper.RequestInt("oldnodeid");
                    // Both ids must be positive before any lookup; otherwise the reply explains
                    // that a node id is 0.
                    if (m_intNodeId > 0 && ioldnodeid>0)
                    {
                        m_NodeInfo = m_NodeManage.GetInfoById(m_intNodeId);
                        NodeInfo oldNodeInfo = m_NodeManage.GetInfoById(ioldnodeid);

                        if (m_NodeInfo != null && oldNodeInfo != null)
                        {
                            // Matching models are required, as in cut and copy.
                            if (m_NodeInfo.ModelId != oldNodeInfo.ModelId)
                            {
                                resultObj.Add("result", "-1");
                                resultObj.Add("msg", "操作失败，原因选择的结点与原来的模型不一致");
                            }
                            else
                            {
                                if (strIds != "")
                                {
                                    // A new ContentManage replaces the shared field, and later
                                    // steps in this request use it.
                                    m_ContentManage = new ContentManage();
                                    List<ContentInfo> contentInfos = m_ContentManage.GetListByCondition(0, " AND ContentId IN (" + strIds + ") ", "");
                                    foreach (ContentInfo info in contentInfos)
                                    {
                                        ContentInfo contentInfoTemp = info;
                                        // ContentId is zeroed, and with it the type, template,
                                        // publish status, weights and order, so Save receives a
                                        // record without its source id, under the target node and
                                        // stamped with the current time.
                                        contentInfoTemp.ContentId = 0;
                                        contentInfoTemp.NodeId = m_intNodeId;
                                        contentInfoTemp.Type = 0;
                                        contentInfoTemp.Template = "";
                                        contentInfoTemp.PubStatus = 0;
                                        contentInfoTemp.TopWeight = 0;
                                        contentInfoTemp.EliteWeight = 0;
                                        contentInfoTemp.DisplayOrder = 0;
                                        contentInfoTemp.PubTime = DateTime.Now;
                                        m_ContentManage.Save(contentInfoTemp);
                                        // The URL is built after Save against the target node, and
                                        // the result is set on the in-memory object.
                                        contentInfoTemp.Url = m_ContentManage.CreateURL(m_NodeInfo, contentInfoTemp);//创建URL
                                    }
                                    resultObj.Add("result", "1");
                                    resultObj.Add("msg", "操作成功");
                                }
                                else
                                {
                                    resultObj.Add("result", "-1");
                                    resultObj.Add("msg", "操作失败,原因信息Id为0");
                                }
                            }
                        }
                        else
                        {
                            resultObj.Add("result", "-1");
                            resultObj.Add("msg", "操作失败,原因信息所属结点或要建链接的结点不存在了");
                        }
                    }
                    else
                    {
                        resultObj.Add("result", "-1");
                        resultObj.Add("msg", "操作失败,原因信息所属结点或要建链接的结点ID为0");
                    }
                    break;

                // Same checks and reset as the document-link branch, but the records get Type 2
                // and keep their PubTime, and no URL is built.
                case "ajax_createindexlink": //创建栏目链接
                    SaveLog(OperObject.CmsManage, OperResult.CreateNodeLink);
                    strIds = FilterIds(RequestHelper.RequestString("id").Replace("'", ""));
                    ioldnodeid = RequestHelper.RequestInt("oldnodeid");
                    if (m_intNodeId > 0 && ioldnodeid > 0)
                    {
                        m_NodeInfo = m_NodeManage.GetInfoById(m_intNodeId);
                        NodeInfo oldNodeInfo = m_NodeManage.GetInfoById(ioldnodeid);

                        if (m_NodeInfo != null && oldNodeInfo != null)
                        {
                            if (m_NodeInfo.ModelId != oldNodeInfo.ModelId)
                            {
                                resultObj.Add("result", "-1");
                                resultObj.Add("msg", "操作失败，原因选择的结点与原来的模型不一致");
                            }
                            else
                            {
                                if (strIds != "")
                                {
                                    m_ContentManage = new ContentManage();
                                    List<ContentInfo> contentInfos = m_ContentManage.GetListByCondition(0, " AND ContentId IN (" + strIds + ") ", "");
                                    foreach (ContentInfo info in contentInfos)
                                    {
                                        ContentInfo contentInfoTemp = info;
                                        contentInfoTemp.ContentId = 0;
                                        contentInfoTemp.NodeId = m_intNodeId;
                                        contentInfoTemp.Type = 2;
                                        contentInfoTemp.Template = "";
                                        contentInfoTemp.PubStatus = 0;
                                        contentInfoTemp.TopWeight = 0;
                                        contentInfoTemp.EliteWeight = 0;
                                        contentInfoTemp.DisplayOrder = 0;
                                        // One Save per matched document; Save results are not
                                        // checked, so the reply is success whenever the list was
                                        // non-empty.
                                        m_ContentManage.Save(contentInfoTemp);
                                    }
                                    resultObj.Add("result", "1");
                                    resultObj.Add("msg", "操作成功");
                                }
                                else
                                {
                                    resultObj.Add("result", "-1");
                                    resultObj.Add("msg", "操作失败,原因信息Id为0");
                                }
                            }
                        }
                        else
                        {
                            resultObj.Add("result", "-1");
                            resultObj.Add("msg", "操作失败,原因信息所属结点或要建链接的结点不存在了");
                        }
                    }
                    else
                    {
                        resultObj.Add("result", "-1");
                        resultObj.Add("msg", "操作失败,原因信息所属结点或要建链接的结点ID为0");
                    }
                    break;
                // Returns a title for each listed id, as items keyed by id with {id, title}. Any
                // exception during loading becomes result -1 carrying the exception message.
                case "ajax_get_linksdata":
                    //先建立实体类栏目实体类
                    strIds = FilterIds(RequestHelper.RequestString("id").Replace("'", ""));
                    if (strIds.IndexOf(",") == 0)
                    {
                        strIds = strIds.Substring(1, strIds.Length - 2);
                    }
                    // FilterIds never returns a string that starts with a comma, so this test is
                    // in effect a non-empty check; an empty list gets no reply keys.
                    if (strIds != "" || strIds.IndexOf(",") > 0)
                    {
                        m_ContentManage = new ContentManage();
                        List<ContentInfo> contentInfos = m_ContentManage.GetListByCondition(0, " AND ContentId IN (" + strIds + ") ", "");
                        List<ModelFieldInfoWithTableName> fieldsList = new List<ModelFieldInfoWithTableName>();
                        try
                        {
                            foreach (ContentInfo info in contentInfos)
                            {
                                ContentInfo contentInfoTemp = info;
                                // Node and field definitions are loaded only while m_NodeInfo
                                // still has NodeId 0. After the first document sets it, every
                                // later id is read with the first document's model fields.
                                if (m_NodeInfo.NodeId == 0)
                                {
                                    m_NodeInfo = new NodeManage().GetInfoById(contentInfoTemp.NodeId);
                                    foreach (ModelFieldInfoWithTableName field in m_ModelFieldManage.GetWithTableNameListByModelId(m_NodeInfo.ModelId))//获取栏目的所有字段
                                    {
                                        fieldsList.Add(field.Clone() as ModelFieldInfoWithTableName);//这里添加目标结点下的字段
                                    }
                                }
                                // GetContentData fills the field list with this document's data;
                                // the title is then read from DefaultValue of the first field
                                // flagged IsTitleField.
                                fieldsList = m_ContentManage.GetContentData(contentInfoTemp.ExtendTableName, contentInfoTemp.ExtendId, fieldsList);
                                foreach (ModelFieldInfoWithTableName fieldInfo in fieldsList)
                                {
                                    if (fieldInfo.IsTitleField)
                                    {
                                        JavaScriptObject itemsTemp = new JavaScriptObject();
                                        itemsTemp.Add("id", contentInfoTemp.ContentId);
                                        itemsTemp.Add("title", fieldInfo.DefaultValue);
                                        items.Add(contentInfoTemp.ContentId.ToString(), itemsTemp);
                                        // Only the first title field is used for each document.
                                        break;
                                    }
                                }
                            }
                            resultObj.Add("result", "1");
                            resultObj.Add("msg", "ok");
                            resultObj.Add("items", items);
                        }
                        catch (Exception e)
                        {
                            // The exception text goes straight to the client in "msg".
                            resultObj.Add("result", "-1");
                            resultObj.Add("msg", e.Message);
                        }   
                        
                    }
                    break;
                // Sets a scheduled publish time on the listed documents through SetPubTimeByIds.
                case "ajax_plan_doc"://定时发布
                    SaveLog(OperObject.CmsManage, OperResult.ScheduledTaskPub);
                    strIds = FilterIds(RequestHelper.RequestString("id").Replace("'", ""));
                    // Parsed before the id check; Convert.ToDateTime throws FormatException for
                    // text it cannot parse, and nothing here catches it.
                    DateTime planDate = Convert.ToDateTime(RequestHelper.RequestString("plandate"));
                    if (strIds != "")
                    {
                        submitResult = m_ContentManage.SetPubTimeByIds(strIds, planDate);
                        if (submitResult == EnumSubmitResult.success)
                        {
                            resultObj.Add("result", "1");
                            resultObj.Add("msg", "ok");
                        }
                        else
                        {
                            resultObj.Add("result", "-1");
                            resultObj.Add("msg", "error");
                        }
                    }
                    break;
                // Looks up one document and returns its node id, content id and PubStatus under
                // "info". A bad or unknown id gives result "0", not "-1".
                case "ajax_get_contentdata":
                    iValue = RequestHelper.RequestInt("id");
                    if (iValue > 0)
                    {
                        m_ContentManage = new ContentManage();
                        ContentInfo contentInfo = m_ContentManage.GetInfoById(iValue);
                        if(contentInfo!=null)
                        {
                            JavaScriptObject options = new JavaScriptObject();
                            options.Add("nodeid",contentInfo.NodeId);
                            options.Add("contentid", contentInfo.ContentId);
                            options.Add("PubStatus",contentInfo.PubStatus);
                            resultObj.Add("info", options);
                            resultObj.Add("result", "1");
                            resultObj.Add("msg", "ok");
                        }
                        else
                        {
                            resultObj.Add("result", "0");
                            resultObj.Add("msg", "无效的内容ID");
                        }
                        
                    }
                    else
                    {
                        resultObj.Add("result", "0");
                        resultObj.Add("msg", "无效的内容ID");
                    }
                    break;
                // Rebuilds URLs for every document in node m_intNodeId that has PubStatus of 0 or
                // more and is not a link document, newest first.
                case "ajax_resetnode_url"://重新生成当前栏目转向的URL
                    if (m_intNodeId > 0)
                    {
                        m_NodeInfo = m_NodeManage.GetInfoById(m_intNodeId);
                        if (m_NodeInfo != null)
                        {
                            // m_intNodeId was checked positive above and the LinkDoc type is a
                            // cast enum, so only numbers go into the condition.
                            List<ContentInfo> contentInfos =
                                m_ContentManage.GetListByCondition(0,
                                    " AND PubStatus>=0 " +
                                    " AND Type<>" + (int)Qualatec.CMS.Model.ContentType.LinkDoc +
                                    "  AND NodeId= " + m_intNodeId, " ContentId desc ");
                            foreach (ContentInfo info in contentInfos)
                            {
                                ContentInfo contentInfoTemp = info;
                                // For manual-publish nodes each record is set to unpublished in
                                // memory before CreateURL; its return value is not used here.
                                if (m_NodeInfo.ContentPubTypeId == (int)ContentPubType.ManualPub)
                                {
                                    contentInfoTemp.PubStatus = 0;
                                }
                                m_ContentManage.CreateURL(m_NodeInfo, contentInfoTemp);
                            }
                            resultObj.Add("result", "1");
                            resultObj.Add("msg", "更新完成");
                        }
                        else
                        {
                            resultObj.Add("result", "-1");
                            resultObj.Add("msg", "结点不存在");
                        }
                    }
                    else
                    {
                        resultObj.Add("result", "-1");
                        resultObj.Add("msg", "结点ID为０");
                    }
                    break;
                // Unknown ajax actions still get a success reply, so a misspelled action fails
                // silently.
                default:
                    resultObj.Add("result", "1");
                    resultObj.Add("msg", "ok");
                    break;
            }
            // Every branch reaches this single write, and End() then stops further page
            // processing.
            Response.Write(JavaScriptConvert.SerializeObject(resultObj));
            End();
        }

        /// <summary>
        /// Keeps only the comma-separated parts that parse as 32-bit integers after trimming, and
        /// rejoins them with commas. Example: " 12, abc,7 ,-3" gives "12,7,-3". Blank parts, empty
        /// input and values too big for int are dropped, so "" comes back when nothing is valid.
        /// </summary>
        private static string FilterIds(string ids)
        {
            List<string> list = new List<string>();
            foreach (string part in ids.Split(','))
            {
                int id;
                if (int.TryParse(part.Trim(), out id))
                {
                    // id.ToString() rewrites the number in canonical form, so "+5" or "007"
                    // becomes "5" or "7" in the result.
                    list.Add(id.ToString());
                }
            }
            return string.Join(",", list.ToArray());
        }
        #endregion
    }
}
