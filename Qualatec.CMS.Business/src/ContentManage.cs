/*
 * Business layer for CMS content records. Most methods pass their arguments to an IContentDAL that
 * is built once per instance. Comma-separated id lists go through ToIdList first, so only parsed
 * integers reach the data layer. On top of that pass-through, the class combines NodeManage,
 * PSNManage, ModelFieldManage and ContentUpFileManage for multi-step work: building and saving a
 * document's URL from its node's publish type, resolving a static page's disk path, cloning
 * documents into virtual links, and destroying documents along with their static files,
 * attachments and extended-table rows. Save, and the paths that use it, clear cached template
 * entries on success; image download rewrites HTML to point at local copies and records each saved
 * copy.
 */
using System;
using System.Collections.Generic;
using Qualatec.CMS.DALFactory;
using Qualatec.CMS.Model;
using System.Data;
using Qualatec.Base.Common;
using Qualatec.Base;
using Qualatec.CMS.Common;
using Qualatec.CMS.Config;

namespace Qualatec.CMS.Business
{
    public class ContentManage
    {
 

        /// <summary>
        /// Data access object created by the factory in the constructor. Each ContentManage holds
        /// its own, and every pass-through method uses it.
        /// </summary>
        private IContentDAL Idal;
        public ContentManage()
        {
            Idal = Qualatec.CMS.DALFactory.DataAccess.CreateContentDAL();
        }
        /// <summary>
        ///  是否数据溢出
        /// </summary>
        /// <returns>溢出返回true,否则返回false</returns>
        public bool IsOverFlow()
        {
            // A ContentLimit of -1 means no cap, so the table is not queried. Otherwise every
            // Contentid row of the prefixed content table is loaded with no condition, and the row
            // count is compared to the limit. With a limit of 100, 99 rows gives false and 100
            // gives true, so the check reports full once the limit is reached, not only when it is
            // exceeded.
            if (Qualatec.CMS.Plugin.VersionLimit.ContentLimit == -1)
                return false;
            return (GetDataSet(Qualatec.CMS.Config.CMSConfig.prefixDB + "_Content_Content", "Contentid", "", "").Tables[0].Rows.Count>=Qualatec.CMS.Plugin.VersionLimit.ContentLimit);
        }

        /// <summary>
        /// Wraps a save result. Only when it is Success are cache entries removed: first the keys
        /// matching the per-document pattern for info.ContentId, then every key matching
        /// Template_List_ followed by anything. The result is returned unchanged, which lets Save
        /// return the DAL result through this call in one expression.
        /// </summary>
        public EnumSubmitResult RemoveCacheWhenEdit(EnumSubmitResult oEnumSubmitResult, ContentInfo info)
        {
            Qualatec.CMS.Plugin.ICache c = Qualatec.CMS.Plugin.ICacheAccess.GetInstance();
            if (oEnumSubmitResult == EnumSubmitResult.Success)
            {
                c.RemoveByRegexp(string.Format("Template_ContentInfo_IndexID_{0}", info.ContentId));
                c.RemoveByRegexp(string.Format("Template_List_[\\s\\S]*"));
            }
            return oEnumSubmitResult;
        }

        /// <summary>
        /// 保存文档信息
        /// </summary>
        /// <param name="info">文档对象</param>
        /// <returns>提交结果</returns>
        public EnumSubmitResult Save(ContentInfo info)
        {
            return RemoveCacheWhenEdit(Idal.Save(info), info);
        }
        /// <summary>
        /// When blnIsRemoveCache is false, the document is saved without touching the cache. When
        /// it is true, this behaves as the one-argument Save.
        /// </summary>
        public EnumSubmitResult Save(ContentInfo info,bool blnIsRemoveCache)
        {
            if(blnIsRemoveCache)
                   return RemoveCacheWhenEdit(Idal.Save(info), info);
                else
                    return  Idal.Save(info);
        }

        /// <summary>
        /// 通过id,获取个文档信息对象
        /// </summary>
        /// <param name="id">文档ID</param>
        /// <returns>返回文档信息对象</returns>
        public ContentInfo GetInfoById(int id)
        {
            return Idal.GetInfoById(id);
        }

        /// <summary>
        /// 通过和id,删除一个文档
        /// </summary>
        /// <param name="id">id</param>
        /// <returns>删除结果 </returns>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            // An int's string form is already a valid one-id list, so it skips ToIdList and goes
            // straight to the batch delete.
            return Idal.DeleteInfoByIds(id.ToString());
        }


        /// <summary>
        /// 批量删除文档
        /// </summary>
        /// <param name="ids">id列表，用半角逗号隔开</param>
        /// <returns>批量删除文档</returns>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            return Idal.DeleteInfoByIds(ToIdList(ids));
        }

        /// <summary>
        /// Normalises a comma-separated id list. Each piece is trimmed and kept only if it parses
        /// as an int, then written back in canonical form. For " 3, x,07,,5" the pieces 3, 07 and 5
        /// parse and give "3,7,5", while x and the empty piece are dropped. A null input, or one
        /// with no parsable piece, yields "0", so callers always pass a non-empty list.
        /// </summary>
        private static string ToIdList(string ids)
        {
            List<string> lstIds = new List<string>();
            foreach (string strId in (ids ?? "").Split(','))
            {
                int intId;
                if (int.TryParse(strId.Trim(), out intId))
                    lstIds.Add(intId.ToString());
            }
            return lstIds.Count > 0 ? string.Join(",", lstIds.ToArray()) : "0";
        }
        /// <summary>
        /// 获取文档列表
        /// </summary>
        /// <param name="topn">显示条数</param>
        /// <param name="condition">查询条件</param>
        /// <param name="orderby">排序SQL</param>
        /// <returns>文档列表</returns>
        public List<ContentInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            return Idal.GetListByCondition(topn, condition, orderby);
        }

        /// <summary>
        /// 分页获得文档对象列表
        /// </summary>
        /// <param name="pageSize">毎页大小</param>
        /// <param name="pageNumber">当前页</param>
        /// <param name="recordCount">总记录数</param>
        /// <param name="condition">查询条件</param>
        /// <param name="orderby">排序sql</param>
        /// <returns>文档对象列表</returns>
        public List<ContentInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            return Idal.GetListByPager(pageNumber, pageSize, condition, orderby, out recordCount);
        }
       

 
        /// <summary>
        /// 保存新文档
        /// </summary>
        /// <param name="info">文档信息对象</param>
        /// <returns>保存结果</returns>
        public EnumSubmitResult SaveNewDoc(ContentInfo info,List<ModelFieldInfoWithTableName> modelfieldlist)
        {
            return Idal.SaveNewDoc(info, modelfieldlist);
        }

        /// <summary>
        /// 根据传入的sql语句返回查询出的数据
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
       public System.Data.DataSet GetDataSet(string strTable, string strFields, string strCondition, string strOrderBy)
        {
            return Idal.GetDataSet(strTable, strFields, strCondition, strOrderBy);
        }

        /// <summary>
        /// 根据扩展表扩展ID和表名，删除扩展表
        /// </summary>
        /// <param name="ExtendId"></param>
        /// <param name="ExtendTableName"></param>
        /// <returns></returns>
        /// 
        public EnumSubmitResult DeleteInfoByExtendId(int ExtendId, string ExtendTableName)
        {
            return Idal.DeleteInfoByExtendId(ExtendId, ExtendTableName);
        }

        /// <summary>
        /// 根据一批文档ids设置文档的是否置顶
        /// </summary>
        /// <param name="Ids">文档id串，用逗号隔开</param>
        /// <param name="TopWeight">1为置顶，0为不置顶</param>
        /// <returns>影响行数</returns>
        public EnumSubmitResult SetTopWeightByIds(string Ids, int TopWeight)
        {
            // Only the id list is cleaned; the weight and order values in this and the next two
            // setters go to the DAL as given.
            return Idal.SetTopWeightByIds(ToIdList(Ids), TopWeight);
        }

        /// <summary>
        /// 根据一批文档ids设置文档的是否推荐
        /// </summary>
        /// <param name="Ids">用逗号隔开</param>
        /// <param name="EliteWeight">0为不推荐,1为推荐</param>
        /// <returns>影响行数</returns>
        public EnumSubmitResult SetEliteWeightByIds(string Ids, int EliteWeight)
        {
            return Idal.SetEliteWeightByIds(ToIdList(Ids), EliteWeight);
        }

        /// <summary>
        /// 根据一批文档ids设置文档的排序
        /// </summary>
        /// <param name="Ids">用逗号隔开</param>
        /// <param name="DisplayOrder">显示顺序，越大越靠前</param>
        /// <returns>影响行数</returns>
        public EnumSubmitResult SetDisplayOrderByIds(string Ids, int DisplayOrder)
        {
            return Idal.SetDisplayOrderByIds(ToIdList(Ids), DisplayOrder);
        }

       
        /// <summary>
        /// 从回收站还原文档
        /// </summary>
        /// <param name="ids">要还原的文档id列表，逗号分隔</param>
        /// <returns>影响行数</returns>
        public EnumSubmitResult RestoreDeleteInfoByIds(string ids)
        {
            return Idal.RestoreDeleteInfoByIds(ToIdList(ids));
        }

        /// <summary>
        /// 彻底删除
        /// </summary>
        /// <param name="ids">要删除的文档id列表,逗号分隔</param>
        /// <returns>影响行数</returns>
        public EnumSubmitResult DestroyDeleteInfoByIds(string ids)
        {
            return Idal.DestroyDeleteInfoByIds(ToIdList(ids));
        }

        /// <summary>
        /// 清空回收站,彻底删除过期文章
        /// </summary>
        /// <param name="NodeId">要清空的结点id</param>
        /// <param name="isDelAttr">是否删除附件</param>
        /// <param name="isDelImg">是否删除图片</param>
        /// <returns>影响行数</returns>
        public EnumSubmitResult EmptyRecycleByNodeId(int NodeId, bool isDelAttr, bool isDelImg)
        {
            EnumSubmitResult result = EnumSubmitResult.Success;
            // Selects this node's documents with PubStatus -1. NodeId is an int, so the condition
            // text holds only digits.
            string condition = "   AND  PubStatus=-1  AND NodeId=" + NodeId + "";
            string orderby = "";
            List<ContentInfo> lstInfo;//要删除的文档列表
            lstInfo = this.GetListByCondition(0, condition, orderby);
            NodeManage oNodeManage = new NodeManage();
            NodeInfo oNodeInfo = oNodeManage.GetInfoById(NodeId);
            // If the node no longer exists, nothing is deleted and Success is returned, even when
            // documents were found.
            if (oNodeInfo != null)
            {
                foreach (ContentInfo info in lstInfo)
                {
                    // isDelFile is false, so published static files are left in place; attachments
                    // and images are removed only as the flags ask. result is overwritten on each
                    // pass, so the method reports the outcome of the last document only, and
                    // Success when the list is empty.
                    result = DestroyDeleteInfoById(info, false, isDelAttr, isDelImg);
                }
            }
            return result;
        }

        /// <summary>
        /// 把文档剪切到另一个结点
        /// </summary>
        /// <param name="Ids">要剪贴图文档列表，逗号分隔</param>
        /// <param name="NodeId">结点id</param>
        /// <returns>影响行数</returns>
        public EnumSubmitResult CutDocToNewNode(string Ids, int NodeId)
        {
            return Idal.CutDocToNewNode(ToIdList(Ids), NodeId);
        }

        /// <summary>
        /// 把一批文档COPY到另一个栏目下面
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="NodeId"></param>
        /// <param name="AdminId">管理员id</param>
        /// <param name="AdminTime">操作时间</param>
        /// <returns></returns>
        public EnumSubmitResult CopyDocToNewNode(string ids, int NodeId, int AdminId, DateTime AdminTime)
        {
            return Idal.CopyDocToNewNode(ToIdList(ids), NodeId, AdminId, AdminTime);
        }
        public EnumSubmitResult DestroyDeleteInfoByNodeId(int nodeid)
        {
            return Idal.DestroyDeleteInfoByNodeId(nodeid);
        }
        /// <summary>
        /// 获取文档扩展表的数据
        /// </summary>
        /// <param name="tableName">扩展表表名</param>
        /// <param name="ExtendId"></param>
        /// <param name="m_ModelFieldInfoList"></param>
        /// <returns></returns>
        public List<ModelFieldInfoWithTableName> GetContentData(string tableName, int ExtendId, List<ModelFieldInfoWithTableName> m_ModelFieldInfoList)
        {
            return Idal.GetContentData(tableName, ExtendId, m_ModelFieldInfoList);
        }
        /// <summary>
        /// Looks up the model field marked as title for the node and reads that column of tableName
        /// for ContentId. When the node's model has no title field, the result is an empty string
        /// and tableName is not read.
        /// </summary>
        public string GetContentTitle(string tableName, int nodeid, int ContentId)
        {
            string strTitle = "";
            ModelFieldManage oModelFieldManage = new ModelFieldManage();
            ModelFieldInfo oModelFieldInfo = oModelFieldManage.GetTableTitleFieldByNodeId(nodeid);
            if (oModelFieldInfo != null)
            {
                return Idal.GetFieldValue(tableName, oModelFieldInfo.FieldName, ContentId).ToString();
            }
            return strTitle;
        }

        /// <summary>
        /// 设置组文档的发布时间
        /// </summary>
        /// <param name="Ids">id列表，用逗号隔开</param>
        /// <param name="PubTime">发布时间</param>
        /// <returns>操作结果</returns>
        public EnumSubmitResult SetPubTimeByIds(string Ids, DateTime PubTime)
        {
            return Idal.SetPubTimeByIds(ToIdList(Ids), PubTime);
        }
        /// <summary>
        /// Node id and status arrive as strings and reach the DAL without ToIdList cleaning.
        /// </summary>
        public int GetContentCount(string strNodeId, string strPubstatus)
        {
            return Idal.GetContentCount(strNodeId, strPubstatus);
        }

        /// <summary>
        /// 根据搜索内容返回ExtendID（Link）
        /// </summary>
        /// <param name="SearchKey"></param>
        /// <param name="NodeId"></param>
        /// <returns></returns>
        public string GetExtendIdBySearchKey(string SearchKey, int NodeId)
        {
            return Idal.GetExtendIdBySearchKey(SearchKey, NodeId);
        }
        /// <summary>
        /// 根据搜索内容返回ExtendID（Inner）
        /// </summary>
        /// <param name="SearchKey"></param>
        /// <param name="NodeId"></param>
        /// <returns></returns>
        public string GetExtendIdBySearchKeySQL(string SearchKey, int NodeId)
        {
            return Idal.GetExtendIdBySearchKeySQL(SearchKey, NodeId);
        }
        /// <summary>
        /// 创建虚拟链接
        /// </summary>
        /// <param name="oldNodeId">链接的结点ID</param>
        /// <param name="newNodeId">目标结点ID</param>
        /// <param name="ContentIds">复制的文章ID 半角逗号隔开</param>
        /// <param name="result">是否成功</param>
        /// <param name="msg">返回信息</param>
        /// <returns>返回复制文章的列表</returns>
        public List<ContentInfo> CreateVirtualLink(int oldNodeId, int newNodeId, string ContentIds, out bool result, out string msg)
        {
            // Copies selected documents into another node as virtual links. Both nodes must exist
            // and share a ModelId; otherwise result is false with a message, and an empty list
            // comes back. An empty ContentIds string also fails, while null passes that check and
            // becomes the list "0".
            List<ContentInfo> lstToreturn = new List<ContentInfo>();
            NodeInfo oldNodeInfo = new NodeInfo();
            NodeInfo newNodeInfo = new NodeInfo();
            NodeManage nodemanage = new NodeManage();
            result = true;
            msg = "";
            oldNodeInfo = nodemanage.GetInfoById(oldNodeId);
            newNodeInfo = nodemanage.GetInfoById(newNodeId);
            if (oldNodeInfo == null || newNodeInfo == null)
            {
                result = false;
                msg = "操作失败,原因信息所属结点或要建链接的结点不存在了";
            }
            else
            {
                if (oldNodeInfo.ModelId != newNodeInfo.ModelId)
                {
                    result = false;
                    msg = "操作失败，原因选择的结点与原来的模型不一致";
                }
            }
            if (result)
            {
                if (ContentIds != "")
                {
                    // Same parsing as ToIdList, done inline: "4,a,9" becomes "4,9", and a list
                    // with no parsable id becomes "0".
                    List<string> lstSafeIds = new List<string>();
                    foreach (string strId in (ContentIds ?? "").Split(','))
                    {
                        int intId;
                        if (int.TryParse(strId.Trim(), out intId))
                            lstSafeIds.Add(intId.ToString());
                    }
                    string strSafeIds = lstSafeIds.Count > 0 ? string.Join(",", lstSafeIds.ToArray()) : "0";
                    // Only CommonContent documents are loaded, so ids of links or other types in
                    // the list are skipped and absent from the returned list.
                    lstToreturn = GetListByCondition(0, " AND ContentId IN (" + strSafeIds + ")  AND [Type]=" + Convert.ToInt32(EnumContentType.CommonContent) + "", "");
                    foreach (ContentInfo info in lstToreturn)
                    {
                        // Each loaded object becomes the link in place. ContentId is cleared, the
                        // node and type change, and publish state, weights, order and template are
                        // reset with PubTime set to now. ExtendId and the other fields stay as in
                        // the source, and the returned list holds these changed objects.
                        info.ContentId = 0;
                        info.NodeId = newNodeId;
                        info.Type = (int)EnumContentType.VirtualContentLink;
                        info.Template = "";
                        info.PubStatus = 0;
                        info.TopWeight = 0;
                        info.EliteWeight = 0;
                        info.DisplayOrder = 0;
                        info.PubTime = DateTime.Now;
                        // The Save result is not checked, and each save also clears the template
                        // caches.
                        Save(info);
                    }
                    // result is true after the loop even when no id matched.
                    result = true;
                    msg = "操作成功";
                }
                else
                {
                    result = false;
                    msg = "操作失败,原因信息Id为0";
                }
            }
            return lstToreturn;
        }

        /// <summary>
        /// 根据页面命名规则或PSN网址发布规则生成URL
        /// 并保存入库
        /// </summary>
        /// <param name="nodeInfo"></param>
        /// <param name="listInfo"></param>
        public string CreateURL(NodeInfo nodeInfo, ContentInfo contentInfo)
        {
            // Sets contentInfo.Url, and possibly Type, from the node's ContentPubTypeId, then
            // saves the document and returns the URL; the passed object is changed in place. In
            // each of the three handled publish types, a non-empty ExtraUrl wins: it becomes the
            // URL and marks the document OutUrlContent. Otherwise VirtualContent documents keep
            // their Url and get an empty return, and an OutUrlContent document without ExtraUrl
            // reverts to CommonContent.
            string strURL = string.Empty;
            NodeManage nodemanage = new NodeManage();
            string sContentFileName = string.Empty;
            if (nodeInfo.ContentPubTypeId == (int)EnumContentPubType.LocalDynamicPage)
            {
                if (!Qualatec.Base.Common.TypeHelper.IsEmpty(contentInfo.ExtraUrl))
                {
                    strURL = contentInfo.ExtraUrl;
                    contentInfo.Url = contentInfo.ExtraUrl;
                    contentInfo.Type = (int)EnumContentType.OutUrlContent;
                }
                else
                {
                    if (contentInfo.Type != (int)EnumContentType.VirtualContent)
                    {
                        if (contentInfo.Type == (int)EnumContentType.OutUrlContent)
                            contentInfo.Type = (int)EnumContentType.CommonContent;
                        // Dynamic pages take their name from the node's ContentPortalURL pattern,
                        // passing 1 where the static branch passes 0. That name alone is the URL.
                        sContentFileName = nodemanage.PageName(nodeInfo.ContentPortalURL, contentInfo.ExtendId, contentInfo.NodeId, contentInfo.ContentId, 1, contentInfo.PubTime);
                        contentInfo.Url = sContentFileName;
                        strURL = sContentFileName;
                    }
                }
            }
            else if (nodeInfo.ContentPubTypeId == (int)EnumContentPubType.LocalStaticPage)
            {
                if (!Qualatec.Base.Common.TypeHelper.IsEmpty(contentInfo.ExtraUrl))
                {
                    strURL = contentInfo.ExtraUrl;
                    contentInfo.Url = contentInfo.ExtraUrl;
                    contentInfo.Type = (int)EnumContentType.OutUrlContent;
                }
                else
                {
                    if (contentInfo.Type != (int)EnumContentType.VirtualContent)
                    {
                        if (contentInfo.Type == (int)EnumContentType.OutUrlContent)
                            contentInfo.Type = (int)EnumContentType.CommonContent;
                        // An explicit HtmlName overrides the file name generated from the node's
                        // HtmlNameReg pattern.
                        if (Qualatec.Base.Common.TypeHelper.IsEmpty(contentInfo.HtmlName))
                        {
                            sContentFileName = nodemanage.PageName(nodeInfo.HtmlNameReg, contentInfo.ExtendId, contentInfo.NodeId, contentInfo.ContentId, 0, contentInfo.PubTime);
                        }
                        else
                        {
                            sContentFileName = contentInfo.HtmlName;
                        }
                        
                        // The base URL comes from the document's SelfURL, or else the node's
                        // HtmlUrl, each mapped through PSNManage. With neither set, the base stays
                        // empty.
                        if (!Qualatec.Base.Common.TypeHelper.IsEmpty(contentInfo.SelfURL))
                        {
                            strURL = (new PSNManage()).GetPSNURLByPSNUrl(contentInfo.SelfURL);
                        }
                        else if (!Qualatec.Base.Common.TypeHelper.IsEmpty(nodeInfo.HtmlUrl))
                        {
                            strURL = (new PSNManage()).GetPSNURLByPSNUrl(nodeInfo.HtmlUrl);
                        }
                        // A root pattern inserts a folder built from PubTime between the base and
                        // the file name. With base B, folder R and file F, Url is B/R/F; with no
                        // base and no root it becomes /F.
                        if (nodeInfo.HtmlRootReg != "")
                        {
                            strURL = strURL + "/" + nodemanage.RootReg(nodeInfo.HtmlRootReg, contentInfo.PubTime);
                        }
                        contentInfo.Url = strURL + "/" + sContentFileName;
                        strURL = contentInfo.Url;
                    }
                }
            }
            else if (nodeInfo.ContentPubTypeId == (int)EnumContentPubType.RedirectPage)
            {
                if (!Qualatec.Base.Common.TypeHelper.IsEmpty(contentInfo.ExtraUrl))
                {
                    strURL = contentInfo.ExtraUrl;
                    contentInfo.Url = contentInfo.ExtraUrl;
                    contentInfo.Type = (int)EnumContentType.OutUrlContent;
                }
                else
                {
                    if (contentInfo.Type != (int)EnumContentType.VirtualContent)
                    {
                        if (contentInfo.Type == (int)EnumContentType.OutUrlContent)
                            contentInfo.Type = (int)EnumContentType.CommonContent;
                        // Redirect nodes store an empty Url, and the method returns an empty
                        // string.
                        contentInfo.Url = "";
                    }
                }
            }
            // Save runs for every publish type, including ones no branch above matches, and clears
            // caches on success. Its result is not returned.
            Save(contentInfo);
            return strURL;
        }

        /// <summary>
        /// DestroyDeleteInfoById calls this with one ContentId and deletes the static files of the
        /// VirtualContentLink items it returns.
        /// </summary>
        public List<ContentInfo> GetVirtualLink(string ContentIds)
        {
            return Idal.GetVirtualLink(ToIdList(ContentIds));
        }

        /// <summary>
        /// 通过文档信息对象，返回从 PSN---Portal 可视路径
        /// </summary>
        /// <param name="m_NodeInfo"></param>
        /// <returns>文档PSN----Portal路径</returns>
        public string GetContentInfoPSNPath(ContentInfo info)
        {
            // Resolves the disk path of a static page. Only nodes that exist and publish
            // LocalStaticPage are handled; any other case, and documents with ExtraUrl, leave both
            // parts empty and yield "/". The PSN source is picked in order: the document's SelfPSN
            // with SelfURL, then the node's HtmlPSN with HtmlUrl, then the system default pair.
            string m_ContentPath = "";
            NodeInfo m_NodeInfo = new NodeInfo();
            NodeManage oNodeManage = new NodeManage();
            PSNManage oPSNManage = new PSNManage();
            PSNInfo m_PSNInfo = new PSNInfo();
            m_NodeInfo = oNodeManage.GetInfoById(info.NodeId);
            string strPSNUrl = "";
            string strContenUrl = "";
            string contentfile = "";
            if ((m_NodeInfo != null) && (m_NodeInfo.ContentPubTypeId == (int)EnumContentPubType.LocalStaticPage))
            {
                string pagename = oNodeManage.PageName(m_NodeInfo.HtmlNameReg, info.ExtendId, info.NodeId, info.ContentId, (int)EnumContentPubType.LocalStaticPage, info.PubTime);
                if (info.ExtraUrl != "")
                {
                }
                else if (info.SelfPSN != "") //单条文档
                {
                    m_ContentPath = oPSNManage.GetPSNPathByPSN(info.SelfPSN);
                    strPSNUrl = oPSNManage.GetPSNURLByPSNUrl(info.SelfURL);
                    strContenUrl = info.Url;
                    // The file part is info.Url with the mapped PSN URL removed. With mapped path
                    // P, PSN URL U and Url U/a.html, contentfile is /a.html, and the result
                    // P//a.html is collapsed to P/a.html. If U does not occur in Url, contentfile
                    // stays empty and the result is just P/.
                    if (strContenUrl.IndexOf(strPSNUrl) == -1)
                    {
                    }
                    else
                    {
                        contentfile = strContenUrl.Replace(strPSNUrl, "");
                    }
                }
                else if (m_NodeInfo.HtmlPSN != "")//栏目
                {
                    m_ContentPath = oPSNManage.GetPSNPathByPSN(m_NodeInfo.HtmlPSN);
                    strPSNUrl = oPSNManage.GetPSNURLByPSNUrl(m_NodeInfo.HtmlUrl);
                    strContenUrl = info.Url;
                    if (strContenUrl.IndexOf(strPSNUrl) == -1)
                    {
                    }
                    else
                    {
                        contentfile = strContenUrl.Replace(strPSNUrl, "");
                    }
                }
                else if (SYSConfig.DefaultContentPSN != "")//系统设置默认文档PSN
                {
                    m_ContentPath = oPSNManage.GetPSNPathByPSN(SYSConfig.DefaultContentPSN);
                    strPSNUrl = oPSNManage.GetPSNURLByPSNUrl(SYSConfig.DefaultContentPSNURL);
                    strContenUrl = info.Url;
                    if (strContenUrl.IndexOf(strPSNUrl) == -1)
                    {
                    }
                    else
                    {
                        contentfile = strContenUrl.Replace(strPSNUrl, "");
                    }
                }
            }
            // Replace folds every doubled slash in the joined string, not only the one at the
            // join.
            return (m_ContentPath + "/" + contentfile).Replace("//", "/");
        }

        /// <summary>
        /// 根据ContentID获取文档PSN路径(这个是扩充方法)
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetContentInfoPSNPath(int id) //两个方又不一样，一个是用信息对象来算
        {
            // Loads the document by id and picks the PSN with the same priority as the object
            // overload, but returns only the mapped directory path, with no file name. An unknown
            // id, a non-static node or an ExtraUrl document gives an empty string, not "/".
            string m_ContentPath = "";
            ContentInfo info = GetInfoById(id);
            if (info != null)
            {
                NodeInfo m_NodeInfo = new NodeInfo();
                NodeManage oNodeManage = new NodeManage();
                PSNManage oPSNManage = new PSNManage();
                PSNInfo m_PSNInfo = new PSNInfo();
                m_NodeInfo = oNodeManage.GetInfoById(info.NodeId);
                string strPSNUrl = "";
                string strContenUrl = "";
                string contentfile = "";

                if ((m_NodeInfo != null) && (m_NodeInfo.ContentPubTypeId == (int)EnumContentPubType.LocalStaticPage))
                {
                    if (info.ExtraUrl != "")
                    {
                    }
                    else if (info.SelfPSN != "")
                    {
                        m_ContentPath = oPSNManage.GetPSNPathByPSN(info.SelfPSN);
                        strPSNUrl = oPSNManage.GetPSNURLByPSNUrl(info.SelfURL);
                        strContenUrl = info.Url;
                        contentfile = strContenUrl.Replace(strPSNUrl, "");
                    }
                    else if (m_NodeInfo.HtmlPSN != "")
                    {
                        m_ContentPath = oPSNManage.GetPSNPathByPSN(m_NodeInfo.HtmlPSN);
                        strPSNUrl = oPSNManage.GetPSNURLByPSNUrl(m_NodeInfo.HtmlUrl);
                        strContenUrl = info.Url;
                        contentfile = strContenUrl.Replace(strPSNUrl, "");
                    }
                    else if (SYSConfig.DefaultContentPSN != "")
                    {
                        m_ContentPath = oPSNManage.GetPSNPathByPSN(SYSConfig.DefaultContentPSN);
                        strPSNUrl = oPSNManage.GetPSNURLByPSNUrl(SYSConfig.DefaultContentPSNURL);
                        strContenUrl = info.Url;
                        contentfile = strContenUrl.Replace(strPSNUrl, "");
                    }
                }

            }
            return m_ContentPath;
        }

        /// <summary>
        /// Deletes every document of the node, whatever its PubStatus. Each one goes through
        /// DestroyDeleteInfoById with isDelFile passed on but the attachment and image flags false;
        /// those files are then removed once for the whole node through ContentUpFileManage.
        /// Nothing happens when the node does not exist, and result holds the last document's
        /// outcome, or Success if there were none.
        /// </summary>
        public EnumSubmitResult DeleteInfoByNodeId(int NodeId, bool isDelFile, bool isDelAttr, bool isDelImg)
        {
            EnumSubmitResult result = EnumSubmitResult.Success;
            string condition = " AND NodeId=" + NodeId + "";
            string orderby = "";
            List<ContentInfo> lstInfo;//要删除的文档列表
            lstInfo = this.GetListByCondition(0, condition, orderby);
            NodeManage oNodeManage = new NodeManage();
            NodeInfo oNodeInfo = oNodeManage.GetInfoById(NodeId);
            if (oNodeInfo != null)
            {
                foreach (ContentInfo info in lstInfo)
                {
                    result = DestroyDeleteInfoById(info, isDelFile, false, false);
                }
                if (isDelAttr || isDelImg)
                {
                    ContentUpFileManage oContentUpFileManage = new ContentUpFileManage();
                    oContentUpFileManage.DeleteInfoByNodeId(oNodeInfo.NodeId, isDelAttr, isDelImg);
                }
            }
            return result;
        }

        /// <summary>
        /// Removes one document and, by flag, its files, in this order: the static page, then
        /// attachments and images by ContentId, then the records according to Type. An unknown id
        /// returns Success with no change.
        /// </summary>
        public EnumSubmitResult DestroyDeleteInfoById(int id, bool isDelFile, bool isDelAttr, bool isDelImg)
        {
            EnumSubmitResult result = EnumSubmitResult.Success;
            ContentInfo info = GetInfoById(id);
            string filePath;
            if (info != null)
            {
                // Only published CommonContent or VirtualContentLink documents have their static
                // file removed; OutUrlContent and VirtualContent documents never reach the file
                // deletion here.
                if ((info.Type == (int)EnumContentType.VirtualContentLink || info.Type==(int)EnumContentType.CommonContent) && isDelFile)//是删除静态文件，不是动态文件
                {
                    if (info.PubStatus == (int)EnumPubstatus.Publish)
                    {
                        filePath = GetContentInfoPSNPath(info);
                        Qualatec.CMS.Common.FileUtil.DeleteFile(filePath, true, "_");
                    }
                }
                if (isDelAttr || isDelImg)
                {
                    ContentUpFileManage oContentUpFileManage = new ContentUpFileManage();
                    oContentUpFileManage.DeleteInfoByContentId(info.ContentId.ToString(), isDelAttr, isDelImg);
                }
                // CommonContent and OutUrlContent documents are removed through ExtendId and
                // ExtendTableName. When isDelFile is set, the static files of the
                // VirtualContentLink entries found for this ContentId are deleted first, whatever
                // their PubStatus, and the lookup is made before DeleteInfoByExtendId runs.
                if (info.Type == (int)EnumContentType.CommonContent || info.Type == (int)EnumContentType.OutUrlContent)//普通文档需删除扩展表数据，与删除虚拟文档的方法不一样
                {
                    if (isDelFile)
                    {
                        List<ContentInfo> lstvirtual = GetVirtualLink(info.ContentId.ToString());
                        foreach (ContentInfo virturalinfo in lstvirtual)
                        {
                            if (virturalinfo.Type == (int)EnumContentType.VirtualContentLink)
                            {
                                filePath = GetContentInfoPSNPath(virturalinfo);
                                Qualatec.CMS.Common.FileUtil.DeleteFile(filePath, true, "_");
                            }
                        }
                    }
                    result = DeleteInfoByExtendId(info.ExtendId, info.ExtendTableName);
                }
                else
                {
                    // Virtual types are deleted by ContentId alone. Any other type falls through,
                    // and Success is returned.
                    if (info.Type == (int)EnumContentType.VirtualContentLink || info.Type == (int)EnumContentType.VirtualContent)
                    {
                        result = DeleteContendInfoByContendId(info.ContentId);       
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Same steps as the id overload, for an object already loaded.
        /// </summary>
        public EnumSubmitResult DestroyDeleteInfoById(ContentInfo info, bool isDelFile, bool isDelAttr, bool isDelImg)
        {
            EnumSubmitResult result = EnumSubmitResult.Success;
            string filePath;
            // A null info returns Success. The object is used as given, so its Type, PubStatus and
            // ids decide which files and records are removed.
            if (info != null)
            {
                if ((info.Type == (int)EnumContentType.VirtualContentLink || info.Type == (int)EnumContentType.CommonContent) && isDelFile)//是删除静态文件，不是动态文件
                {
                    if (info.PubStatus == (int)EnumPubstatus.Publish)
                    {
                        filePath = GetContentInfoPSNPath(info);
                        Qualatec.CMS.Common.FileUtil.DeleteFile(filePath, true, "_");
                    }
                }
                if (isDelAttr || isDelImg)
                {
                    ContentUpFileManage oContentUpFileManage = new ContentUpFileManage();
                    oContentUpFileManage.DeleteInfoByContentId(info.ContentId.ToString(), isDelAttr, isDelImg);
                }
                if (info.Type == (int)EnumContentType.CommonContent || info.Type == (int)EnumContentType.OutUrlContent)//普通文档需删除扩展表数据，与删除虚拟文档的方法不一样
                {
                    if (isDelFile)
                    {
                        List<ContentInfo> lstvirtual = GetVirtualLink(info.ContentId.ToString());
                        foreach (ContentInfo virturalinfo in lstvirtual)
                        {
                            if (virturalinfo.Type == (int)EnumContentType.VirtualContentLink)
                            {
                                filePath = GetContentInfoPSNPath(virturalinfo);
                                Qualatec.CMS.Common.FileUtil.DeleteFile(filePath, true, "_");
                            }
                        }
                    }
                    result = DeleteInfoByExtendId(info.ExtendId, info.ExtendTableName);
                }
                else
                {
                    if (info.Type == (int)EnumContentType.VirtualContentLink || info.Type == (int)EnumContentType.VirtualContent)
                    {
                        result = DeleteContendInfoByContendId(info.ContentId);
                    }
                }
            }
            return result;
        }

        public EnumSubmitResult DeleteContendInfoByContendId(int ContendId)
        {
            return Idal.DeleteContendInfoByContendId(ContendId);//删除文档表
        }

        /// <summary>
        /// 下载文档中的图片
        /// </summary>
        /// <param name="strHtml">要处理的文档内容</param>
        /// <returns>处理后的文档内容</returns>
        public string DownContentURLFile(string strHtml, NodeInfo m_NodeInfo)
        {
            // Localises remote images in HTML. The node's upload path is created on disk, each
            // regex match's url group is downloaded there, and every occurrence of that URL in the
            // HTML is replaced with the local path. A ContentUpFileInfo row is then saved with
            // ContentId 0, user and attribute 1, size 0, and the match's extname as Category. A
            // null from the download leaves that image unchanged, and no row is saved.
            PSNManage oPNSManage = new PSNManage();
            string sPath = oPNSManage.GetPathByNodeInfo(m_NodeInfo);
            Qualatec.CMS.Common.FileUtil.CheckPathAndCreate(Config.Util.GetMapPath(sPath), true);
            // Ensures the trimmed sPath ends with a slash before it is passed as the download
            // directory.
            if (!sPath.Trim().EndsWith(@"/"))
                sPath = sPath.Trim() + @"/";
            if (Qualatec.Base.Common.TypeHelper.IsEmpty(sPath))
                return strHtml;
            else
            {
                int i = 0;//i用于下载文档中所有图片计数用
                ContentUpFileManage oContentUpFileManage = new ContentUpFileManage();
                foreach (System.Text.RegularExpressions.Match match in CommonRegex.MatchHttpDownImgFile(strHtml))
                {
                    if (!match.Success)
                        continue;
                    i++;
                    // The file name base is the current year, month, day, hour, minute, second and
                    // millisecond joined without padding, read anew for each image.
                    string sFile_r = DownURLFile.DownLoadFile(match.Groups["url"].Value, sPath, System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString() + System.DateTime.Now.Day.ToString() + System.DateTime.Now.Hour.ToString() + System.DateTime.Now.Minute.ToString() + System.DateTime.Now.Second.ToString() + System.DateTime.Now.Millisecond.ToString());
                    if (sFile_r != null)
                    {
                        strHtml = strHtml.Replace(match.Groups["url"].Value, sFile_r);
                        ContentUpFileInfo oContentUpFileInfo = new ContentUpFileInfo();
                        oContentUpFileInfo.AddTime = System.DateTime.Now;
                        oContentUpFileInfo.AddUserId = 1;
                        oContentUpFileInfo.AttributeID = 1;
                        oContentUpFileInfo.Category = match.Groups["extname"].Value;
                        oContentUpFileInfo.ContentId = 0;
                        oContentUpFileInfo.NodeID = m_NodeInfo.NodeId;
                        oContentUpFileInfo.FileRoot = sFile_r;
                        oContentUpFileInfo.FileSize = 0;
                        oContentUpFileManage.Save(oContentUpFileInfo);
                    }
                }
                return strHtml;
            }
        }
        /// <summary>
        /// 下载文档气中图片（可自已设置是否打水印及水印图片位置）
        /// </summary>
        /// <param name="strHtml"></param>
        /// <param name="m_NodeInfo"></param>
        /// <param name="blsIsWater">是否设置水印</param>
        /// <param name="oWaterPicLocationEnum">水印图片位置</param>
        /// <returns></returns>
        public string DownContentURLFile(string strHtml, NodeInfo m_NodeInfo, bool blsIsWater, CMSImageHelper.WaterPicLocation oWaterPicLocationEnum)
        {
            // Falls back to the plain overload when there is no node or the node has no watermark
            // image. Otherwise it repeats those steps, adding the watermark at
            // oWaterPicLocationEnum only when blsIsWater is true.
            if (m_NodeInfo == null || string.IsNullOrEmpty(m_NodeInfo.WaterPic))//如果栏目信息或水印图片为空则调用没有带水平信息的下载方法
                return DownContentURLFile(strHtml, m_NodeInfo);

            PSNManage oPNSManage = new PSNManage();
            string sPath = oPNSManage.GetPathByNodeInfo(m_NodeInfo);
            Qualatec.CMS.Common.FileUtil.CheckPathAndCreate(Config.Util.GetMapPath(sPath), true);
            if (!sPath.Trim().EndsWith(@"/"))
                sPath = sPath.Trim() + @"/";
            if (Qualatec.Base.Common.TypeHelper.IsEmpty(sPath))
                return strHtml;
            else
            {
                int i = 0;//i用于下载文档中所有图片计数用
                ContentUpFileManage oContentUpFileManage = new ContentUpFileManage();
                foreach (System.Text.RegularExpressions.Match match in CommonRegex.MatchHttpDownImgFile(strHtml))
                {
                    if (!match.Success)
                        continue;
                    i++;
                    string sFile_r;
                    if (blsIsWater && !string.IsNullOrEmpty(m_NodeInfo.WaterPic))
                    {
                        sFile_r = DownURLFile.DownLoadFile(match.Groups["url"].Value, sPath, System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString() + System.DateTime.Now.Day.ToString() + System.DateTime.Now.Hour.ToString() + System.DateTime.Now.Minute.ToString() + System.DateTime.Now.Second.ToString() + System.DateTime.Now.Millisecond.ToString(), oWaterPicLocationEnum, m_NodeInfo.WaterPic);
                    }
                    else
                    {
                        sFile_r = DownURLFile.DownLoadFile(match.Groups["url"].Value, sPath, System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString() + System.DateTime.Now.Day.ToString() + System.DateTime.Now.Hour.ToString() + System.DateTime.Now.Minute.ToString() + System.DateTime.Now.Second.ToString() + System.DateTime.Now.Millisecond.ToString());
                    }
                    if (sFile_r != null)
                    {
                        strHtml = strHtml.Replace(match.Groups["url"].Value, sFile_r);
                        ContentUpFileInfo oContentUpFileInfo = new ContentUpFileInfo();
                        oContentUpFileInfo.AddTime = System.DateTime.Now;
                        oContentUpFileInfo.AddUserId = 1;
                        oContentUpFileInfo.AttributeID = 1;
                        oContentUpFileInfo.Category = match.Groups["extname"].Value;
                        oContentUpFileInfo.ContentId = 0;
                        oContentUpFileInfo.NodeID = m_NodeInfo.NodeId;
                        oContentUpFileInfo.FileRoot = sFile_r;
                        oContentUpFileInfo.FileSize = 0;
                        oContentUpFileManage.Save(oContentUpFileInfo);
                    }
                }
                return strHtml;
            }
        }
        /// <summary>
        /// Builds a paged join of the content table with a model's extended table and runs it
        /// through CommonManage. nodeId only selects the model fields; no NodeId filter is added,
        /// so condition must carry any node restriction. Returns null with recordCount 0 when the
        /// node has no field list or no field qualifies.
        /// </summary>
        public DataSet GetContentListByPager(int nodeId, int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            DataSet dsToReturn = null;
            recordCount = 0;
            string strTables = "";
            string strContentTableName = Qualatec.CMS.Config.CMSConfig.prefixDB + "_content_Content";
            string strExtendTableName = "";
            string strField = "";
            string fields2 = strContentTableName + ".*";
            string str3 = "";
            condition = "  " + condition;
            List<ModelFieldInfoWithTableName> lstModelFieldInfoWithTableName = new ModelFieldManage().GetWithTableNameListByNodeId(nodeId);
            if (lstModelFieldInfoWithTableName == null)
            {
                return null;
            }
            foreach (ModelFieldInfoWithTableName info in lstModelFieldInfoWithTableName)
            {
                // A field is selected if it is shown in lists or its type is not text. The title
                // field is selected twice, the second time under the alias $_title. The extended
                // table is the table of the first selected field.
                if (info.FieldListDisplay || info.FieldTypeStr != "text")
                {
                    if (info.IsTitleField)
                    {
                        str3 = str3 + "," + info.TableName + "." + info.FieldName + "," + info.TableName + "." + info.FieldName + " AS '$_title'";
                    }
                    else
                    {
                        str3 = str3 + "," + info.TableName + "." + info.FieldName;
                    }
                    if (strExtendTableName == "")
                    {
                        strExtendTableName = info.TableName;
                    }
                }
            }
            if (strExtendTableName == "")
            {
                return null;
            }
            else
            {
                strField = fields2 + str3;
                // Example: with prefix q and title field Title in table T, the fields are
                // q_content_Content.*,T.Title,T.Title AS '$_title', and the tables are
                // q_content_Content left join T on q_content_Content.ExtendId=T.Tid. T's key
                // column must therefore be named after the table plus id.
                strTables = strContentTableName + " left join " + strExtendTableName + " on " + strContentTableName + ".ExtendId=" + strExtendTableName + "." + strExtendTableName + "id";
                CommonManage m_CommonManage = new CommonManage();
                dsToReturn = m_CommonManage.GetListByPager(strTables, strField, pageNumber, pageSize, condition, orderby, out recordCount);
                return dsToReturn;
            }
        }
        public List<ContentInfo> GetContetnIDListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            return Idal.GetContetnIDListByPager(pageNumber, pageSize, condition, orderby, out recordCount);
        }

        /// <summary>
        /// 更新所有的关联文档
        /// </summary>
        /// <param name="oVirualNode"></param>
        /// <param name="oParentNode"></param>
        /// <returns></returns>
        /// <param name="intUserID"></param>
        public EnumSubmitResult UpdateAllSyncContent(NodeInfo oVirualNode, NodeInfo oParentNode, int intUserID)
        {
            return Idal.UpdateAllSyncContent(oVirualNode, oParentNode, intUserID);
        }
    }
}
