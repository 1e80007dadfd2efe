/*
 * Manages CMS nodes on top of a data-access object: it saves, moves, deletes and queries nodes,
 * and keeps each node's ArrChildId and ParentPath strings in step with the tree. Reads go through
 * a shared cache with 600-second entries whose keys start with "Node_". Writes are wrapped in
 * RemoveCacheWhenEdit, which clears all those entries on success so later reads reload from the
 * database. Query methods append the current admin's permitted node ids as an SQL "in" clause, and
 * version limits cap both row counts and list lengths. Saving or moving a node recomputes its
 * paths and then walks up and re-saves every ancestor.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Qualatec.CMS.Model;
using Qualatec.CMS.DALFactory;
using Qualatec.Base;
using Base = Qualatec.Base;
using Qualatec.CMS.Plugin;
using Qualatec.Base.Common;
using Qualatec.CMS.Common;
using Qualatec.CMS.Config;

namespace Qualatec.CMS.Business
{
    public class NodeManage
    {
        /// <summary>
        /// Created in the constructor; every read and write of node rows passes through it.
        /// </summary>
        INodeDAL Idal;
        /// <summary>
        /// Supplies the current admin's enabled node ids for query filtering, and is given each
        /// newly created node id.
        /// </summary>
        IAdminUser mIAdminUser = IAdminUserAccess.GetInstance();
        public NodeManage()
        {
            Idal = DataAccess.CreateNodeDAL();
        }
        public int GetLimitNums(int intSelect)
        {
            return VersionLimit.GetLimitNums(intSelect, VersionLimit.NodeLimit);
        }
        public bool IsOverFlow()
        {
            // A NodeLimit of -1 means unlimited. Otherwise the count is of the visible root-level
            // tree as the current admin sees it, which comes from cache.
            if (Qualatec.CMS.Plugin.VersionLimit.NodeLimit == -1) return false;
            return GetNodeListTree(0, 1, "").Count >= Qualatec.CMS.Plugin.VersionLimit.NodeLimit;
        }
        /// <summary>
        /// 当前所有的节点个数
        /// </summary>
        /// <returns></returns>
        public int GetPresentNodeNum()
        {
            return GetNodeListTree(0, 1, "").Count;
        }
        /// <summary>
        /// 父栏目下的节点个数
        /// </summary>
        /// <param name="intParentNodeID"></param>
        /// <returns></returns>
        public int GetGrandParentNodeNum(int intParentNodeID)
        {
            // Parent id 0 is the root, which has no parent, so there is nothing to count.
            if (intParentNodeID == 0) return 0;
            // Counts the siblings of the parent, that is, the children of the grandparent. For
            // example, parent 7 with ParentId 3 gives the number of nodes under 3.
            return GetNodeListByParentID(GetInfoById(intParentNodeID).ParentId).Count;
        }
        /// <summary>
        /// 限制根栏目的列表数量
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="oList"></param>
        public void GetLimitList<T>(List<T> oList)
        {
            if (oList == null) return;
            // Lists at or under the limit are left as they are. For a limit of -1 this test is
            // false and the next line returns.
            if (oList.Count <= VersionLimit.NodeLimit) return;
            if(Qualatec.CMS.Plugin.VersionLimit.NodeLimit==-1) return;
            // For a positive limit, a single element is removed, the one at index NodeLimit-1.
            if(Qualatec.CMS.Plugin.VersionLimit.NodeLimit>0 && oList.Count > Qualatec.CMS.Plugin.VersionLimit.NodeLimit )
            oList.RemoveAt(VersionLimit.NodeLimit - 1);
            if (Qualatec.CMS.Plugin.VersionLimit.NodeLimit == 0)
                oList.RemoveAt(0);
        }
        /// <summary>
        /// 限制子栏目的列表数量
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="oList"></param>
        public void GetLimitList<T>(List<T> oList, int intHaveOtherNodeIDNum)
        {
            if (oList == null) return;
            if (Qualatec.CMS.Plugin.VersionLimit.NodeLimit == -1) return;

            // Nodes counted elsewhere share the same limit as this list. For example, with a limit
            // of 10, 4 other nodes and 8 items, the total is 12, so trimming goes on.
            if (oList.Count + intHaveOtherNodeIDNum <= VersionLimit.NodeLimit) return;
            if (Qualatec.CMS.Plugin.VersionLimit.NodeLimit == 0)
                oList.RemoveAt(0);

            // Slots left for this list. In the example above this is 6, so the element at index 5
            // is removed.
            int RealLimitNums = VersionLimit.NodeLimit - intHaveOtherNodeIDNum;
            if (RealLimitNums >= oList.Count) return;
            // If other nodes already use up the whole limit, the list is returned unchanged.
            if (RealLimitNums <= 0) return;
            oList.RemoveAt(RealLimitNums - 1);
        }
        /// <summary>
        /// 取得当前管理员的栏目管理权限
        /// </summary>
        /// <returns>ID列表</returns>
        public string GetNodeCondation()
        {
            
            // Expected to be a comma-separated id list or "all", lowercased and trimmed before the
            // checks below.
            string strSql = mIAdminUser.GetEnabledNodeIds().ToLower().Trim();
            // Returns a single space instead of an empty string, so callers can append it to a
            // condition with no effect.
            if (Base.Common.TypeHelper.IsEmpty(strSql) || strSql == "all") return " ";
            // Starts with "and", so it must be appended after other condition text, never used
            // alone as a whole where clause.
            return string.Format("  and NodeId in ({0})  ",strSql);
        }
        public EnumSubmitResult RemoveCacheWhenEdit(EnumSubmitResult oEnumSubmitResult)
        {
            if (oEnumSubmitResult == EnumSubmitResult.Yes)//如果保存成功，则讲缓存中Node_开头的项目干掉
            {
                // Clears every cache entry this class creates, plus node template entries, because
                // any of them may now be stale.
                Qualatec.CMS.Plugin.ICacheAccess.GetInstance().RemoveByRegexp("(Node_[\\S\\s]*)|(Template_NodeInfo_[\\s\\S]*)");
            }
            // Returns its input unchanged, so callers can wrap a save or delete result in one
            // expression.
            return oEnumSubmitResult;
        }

        /// <summary>
        /// 增加或更新
        /// </summary>
        /// <param name="info">对象实例</param>
        /// <returns>操作标识</returns>
        public EnumSubmitResult Save(NodeInfo info)
        {
            EnumSubmitResult result = EnumSubmitResult.Unknown;
            // A NodeId of zero or less marks a new node, which is inserted. Any other id updates
            // the existing row.
            if (info.NodeId <= 0)
            {

                // The methods after this save read info.NodeId to build paths and to grant
                // permission.
                result = Idal.Save(info);

                if (result == EnumSubmitResult.Yes)
                {

                    // Paths can only be built once the node has an id, so they are computed here
                    // and stored by a second save.
                    SetParentAndChild(info);
                    Idal.Save(info);
                    // The parents' child lists are read again from the database: the cached ones lack the new node.
                    RemoveCacheWhenEdit(result);
                    // Walks up to the root, recomputing and saving each ancestor so its ArrChildId
                    // includes the new node. The loop ends when a parent lookup returns null.
                    NodeInfo oParentNodeInfo = GetInfoById(info.ParentId);
                    while ((object)oParentNodeInfo != null)
                    {
                        //自动更新父类
                        SetParentAndChild(oParentNodeInfo);
                        Idal.Save(oParentNodeInfo);
                        oParentNodeInfo = GetInfoById(oParentNodeInfo.ParentId);
                    }
                }
                // Runs whatever the insert result was, before the final cache clear.
                mIAdminUser.AddPermissionByNodeId(info.NodeId);
                return RemoveCacheWhenEdit(result);
            }
            else
            {
                //更新所有父类信息
                SetParentAndChild(info);
                // SetParentAndChild may re-save the old ancestors first, if the node's ParentPath
                // has changed.
                result = RemoveCacheWhenEdit(Idal.Save(info));
                return result;
            }

        }

        /// <summary>
        /// 取得单条记录
        /// </summary>
        /// <param name="id">Id索引</param>
        /// <returns>实例对象</returns>
        public NodeInfo GetInfoById(int id)
        {
            // Cached for 600 seconds per id under a "Node_" key, so RemoveCacheWhenEdit drops it.
            return CacheHelper.GetByICache(string.Format("Node_GetInfoById_{0}", id), 600, ICacheAccess.GetInstance(), () =>
            {

                return Idal.GetInfoById(id);
            });
        }

        /// <summary>
        /// 删除单条记录
        /// </summary>
        /// <param name="id">Id索引</param>
        /// <returns>操作标识</returns>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            // Sends the single id as a one-item id string to the batch delete.
            return RemoveCacheWhenEdit(Idal.DeleteInfoByIds(id.ToString()));
        }

        /// <summary>
        /// 批量删除记录
        /// </summary>
        /// <param name="ids">Id索引组</param>
        /// <returns>操作标识</returns>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            return RemoveCacheWhenEdit(Idal.DeleteInfoByIds(ids));
        }
        public EnumSubmitResult DeleteNodeAndChildrenById(int id)
        {
            return RemoveCacheWhenEdit(Idal.DeleteNodeAndChildrenById(id));
        }
        /// <summary>
        /// 按条件取得数据
        /// </summary>
        /// <param name="topn">记录数</param>
        /// <param name="condition">查询条件</param>
        /// <param name="orderby">排序</param>
        /// <returns>集合实例</returns>
        public List<NodeInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            // topn is capped by the version limit, and the permission clause is appended. So a
            // non-empty condition should itself begin with "and".
            topn = GetLimitNums(topn);
            return Idal.GetListByCondition(topn, condition + GetNodeCondation(), orderby);
        }
        /// <summary>
        /// 按条件取得数据
        /// </summary>
        /// <param name="topn">记录数</param>
        /// <param name="condition">查询条件</param>
        /// <param name="orderby">排序</param>
        /// <returns>集合实例</returns>
        public List<NodeInfo> GetListByConditionWithoutUnLinked(int topn, string condition, string orderby)
        {
            topn = GetLimitNums(topn);

            // Admins with "all" or no id list get an unfiltered query.
            string strSql = mIAdminUser.GetEnabledNodeIds().ToLower().Trim();
            if (Base.Common.TypeHelper.IsEmpty(strSql) || strSql == "all")
                return Idal.GetListByCondition(topn, condition, orderby);
            //以下处理读取父元素没有权限，子元素有报错的情况

            StringBuilder builder = new StringBuilder();
            // Builds an OR chain matching nodes whose ArrChildId contains ",id,". That is the
            // permitted node itself, or its direct parent, so parents of permitted children stay
            // visible. For ids "3,8" it yields 1 <> 1 or ... like '%,3,%' or ... like '%,8,%'.
            string strNodeID;
            string[] nodeids = strSql.Split(',');
            for (int i = 0; i < nodeids.Length; i++)
            {
                strNodeID = nodeids[i];
                if (!Base.Common.TypeHelper.IsEmpty(strNodeID))
                {
                    builder.Append(" or  [ArrChildId] like '%," + strNodeID + ",%'    ");
                }
            }
            // The always-false "1 <> 1" gives the chain a start. If no usable ids remain, the
            // chain matches nothing.
            builder.Insert(0, " 1 <> 1 ");
            condition += string.Format("  and ( {0} )  ", builder.ToString());
            return Idal.GetListByCondition(topn, condition, orderby);
        }
        /// <summary>
        /// 按条件分页取得数据
        /// </summary>
        /// <param name="pageNumber">当前页</param>
        /// <param name="pageSize">每页大小</param>
        /// <param name="condition">查询条件</param>
        /// <param name="orderby">排序</param>
        /// <param name="recordCount">总记录数</param>
        /// <returns>集合实例</returns>
        public List<NodeInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // Adds the permission clause but, unlike GetListByCondition, does not cap rows by the
            // version limit.
            return Idal.GetListByPager(pageNumber, pageSize, condition + GetNodeCondation(), orderby, out recordCount);
        }

        /// <param name="ParentId">父栏目Id</param>
        /// <param name="level"></param>
        /// <returns>实例</returns>
        public List<NodeInfoWithLevel> GetNodeListTree(int ParentId, int level, string Condition, bool IsAll)
        {

            // When IsAll is true the permission clause is skipped. Otherwise it is placed before
            // Condition, so the cache key differs for each admin permission set.
            if(!IsAll) Condition = GetNodeCondation()+ Condition ;
            return CacheHelper.GetByICache(string.Format("Node_GetNodeListTree_{0}_{1}_{2}", ParentId, level, Condition), 600, ICacheAccess.GetInstance(), () =>
            {
                // Hidden nodes are always excluded, and the result is trimmed by the root-level
                // version limit before caching.
                List<NodeInfoWithLevel> list = Idal.GetNodeListTree(ParentId, level, " and IsHidde=0  " + Condition);
                GetLimitList(list);
                return list;
            });
        }
        /// <param name="ParentId">父栏目Id</param>
        /// <param name="level"></param>
        /// <returns>实例</returns>
        public List<NodeInfoWithLevel> GetNodeListTree(int ParentId, int level, string Condition)
        {
            // The cache key includes the current admin's permission clause, so entries are kept
            // apart for each permission set.
            return CacheHelper.GetByICache(string.Format("Node_GetNodeListTree_{0}_{1}_{2}", ParentId, level, Condition + GetNodeCondation()), 600, ICacheAccess.GetInstance(), () =>
            {
                List<NodeInfoWithLevel> list = Idal.GetNodeListTree(ParentId, level, Condition + " and IsHidde=0  ");
                GetLimitList(list);
                return list;
            });

        }

        /// <summary>
        /// Moves a node under a new parent and refreshes the counts of both the old and the new
        /// ancestor chains.
        /// </summary>
        public EnumSubmitResult MoveNodeToNewParentId(int nodeid, int parentId)
        {
            NodeInfo oNodeInfo = GetInfoById(nodeid);
            if (oNodeInfo != null)
            {

                int oldParentId = oNodeInfo.ParentId;
                // Because the id is positive, Save takes the update path. There SetParentAndChild
                // sees the changed ParentPath and resets the old ancestors.
                oNodeInfo.ParentId = parentId;

                if (this.Save(oNodeInfo) == EnumSubmitResult.Yes)
                {

                    // Runs after the moved node is stored and the cache is cleared, so each
                    // recomputed child list no longer holds it.
                    NodeInfo oCurParentNodeInfo = GetInfoById(oldParentId);//原栏目的父栏目
                    while ((object)oCurParentNodeInfo != null)
                    {
                        Save(oCurParentNodeInfo);//旧的父栏目统计
                        oCurParentNodeInfo = GetInfoById(oCurParentNodeInfo.ParentId);
                    }

                    // Same walk for the new parent chain, so those ancestors now list the moved
                    // node.
                    oCurParentNodeInfo = GetInfoById(parentId);//目标栏目的父栏目
                    while ((object)oCurParentNodeInfo != null)
                    {
                        Save(oCurParentNodeInfo);//新父栏目统计
                        oCurParentNodeInfo = GetInfoById(oCurParentNodeInfo.ParentId);
                    }
                    return EnumSubmitResult.Yes;
                }

            }
            // Returned when the node does not exist or its save does not succeed.
            return EnumSubmitResult.No;
        }
        public EnumSubmitResult DestroyNodeAndContetnById(int id, bool isDelFile, bool isDelAttr, bool isDelImg)
        {
            return RemoveCacheWhenEdit(DeleteNodeById(id, isDelFile, isDelAttr, isDelImg));
        }
        /// <summary>
        /// 取得获取栏目名称
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetNodeNameById(int id)
        {
            return Qualatec.CMS.Plugin.CacheHelper.GetByICache(string.Format("Node_GetNodeNameById_{0}", id), 600, Qualatec.CMS.Plugin.ICacheAccess.GetInstance(), () =>
            {
                // A missing node yields the Name of a fresh NodeInfo rather than null from a
                // lookup.
                NodeInfo oNodeInfo = new NodeInfo();
                oNodeInfo = GetInfoById(id);
                if ((object)oNodeInfo == null)
                {
                    oNodeInfo = new NodeInfo();
                }
                return oNodeInfo.Name;
            });
        }

        /// <summary>
        /// 根据栏目规则获取实质路径
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="reg"></param>
        /// <returns></returns>
        public string RootReg(string reg, DateTime dateTime)
        {
            return CommonRegex.GetConvertRoot(reg, dateTime);
        }
        /// <summary>
        /// 根据栏目记录和栏目规则生成栏目名称
        /// </summary>
        /// <param name="NameReg">栏目名称表达式</param>
        /// <param name="ExtentId">扩展Id</param>
        /// <param name="NodeId">栏目Id</param>
        /// <param name="ContentId">内容Id</param>
        /// <param name="Page">当前分页</param>
        /// <param name="AddTime">创建时间</param>
        /// <returns></returns>
        public string PageName(string NameReg, int ExtentId, int NodeId, int ContentId, int Page, DateTime AddTime)
        {
            StringBuilder strContent = new StringBuilder();
            // The whole pattern is lowercased so that placeholders match in any case, which also
            // lowercases the literal text. For example, "List_{NodeId}_{Page}.html" with node 5
            // and page 2 gives "list_5_2.html".
            strContent.Append(NameReg.ToLower());
            // {timestamp} becomes 14 digits. {contentid} and {indexid} both take ContentId.
            strContent = strContent.Replace("{timestamp}", AddTime.ToString("yyyyMMddHHmmss"))
             .Replace("{nodeid}", NodeId.ToString())
             .Replace("{contentid}", ContentId.ToString())
             .Replace("{indexid}", ContentId.ToString())
             .Replace("{page}", Page.ToString());
            return strContent.ToString();
        }
        public string GetNodeIndexPage(int NodeId)
        {
            return CacheHelper.GetByICache(string.Format("Node_GetNodeIndexPage_{0}", NodeId), 600, ICacheAccess.GetInstance(), () =>
            {
                string strIndexPath = "";
                // A non-positive id or a missing node gives an empty path.
                if (NodeId > 0)
                {
                    NodeInfo oNodeInfo = this.GetInfoById(NodeId);
                    if ((object)oNodeInfo != null)
                        strIndexPath = oNodeInfo.Url;
                }
                return strIndexPath;
            });
        }
        /// <summary>
        /// 查询关联节点
        /// </summary>
        /// <param name="TrueNodeID"></param>
        /// <returns></returns>
        public List<NodeInfo> GetVirualNode(int TrueNodeID)
        {
            return CacheHelper.GetByICache(string.Format("Node_GetVirualNode_{0}_{1}", TrueNodeID, GetNodeCondation()), 600, ICacheAccess.GetInstance(), () =>
            {
                List<NodeInfo> virualInfo = new List<NodeInfo>();
                // Selects visible rows with NodeTypeId 2 whose InheritNodeID points to the given
                // node. The permission clause and version cap are added by GetListByCondition.
                string sqlWhere = " AND IsHidde=0 AND InheritNodeID=" + TrueNodeID + " AND NodeTypeId=" + 2;
                virualInfo = this.GetListByCondition(0, sqlWhere, " NodeId desc");
                return virualInfo;
            });
        }
        public string GetIndexPSNPath(NodeInfo info)
        {
            if(info==null)
                return "";
            // Uses the same cache key as the id-based overload, so whichever runs first fills the
            // entry for that node.
            return CacheHelper.GetByICache(string.Format("Node_GetIndexPSNPath_{0}", info.NodeId), 600, ICacheAccess.GetInstance(), () =>
            {
                string strPath = "";
                // Only nodes with ContentPubTypeId 1 get a path. All others give an empty string.
                if (info.ContentPubTypeId == 1)
                {
                    //否则生成静态网站
                    PSNManage oPSNManage = new PSNManage();
                    PSNInfo oPSNInfo = new PSNInfo();

                    // The node's own HtmlPSN comes first. The system-wide DefaultContentPSN is
                    // used only when HtmlPSN is empty.
                    if (info.HtmlPSN != "")
                    {
                        strPath = oPSNManage.GetPSNPathByPSN(info.HtmlPSN);
                    }
                    else if (SYSConfig.DefaultContentPSN != "")
                    {
                        strPath = oPSNManage.GetPSNPathByPSN(SYSConfig.DefaultContentPSN);
                    }
                    // Collapses doubled slashes left by joining, such as "a//b" becoming "a/b".
                    strPath = strPath.Replace("//", "/");
                }

                return strPath;
            });
        }
        /// <summary>
        /// 获取栏目目标索引输出路径
        /// </summary>
        /// <param name="NodeId"></param>
        /// <returns></returns>
        public string GetIndexPSNPath(int NodeId)
        {
            // Same rules as the NodeInfo overload, but it loads the node itself and gives an empty
            // string when the node is missing.
            return CacheHelper.GetByICache(string.Format("Node_GetIndexPSNPath_{0}", NodeId), 600, ICacheAccess.GetInstance(), () =>
            {
                string strPath = "";
                NodeInfo info = this.GetInfoById(NodeId);
                if (info != null)
                {
                    if (info.ContentPubTypeId == 1)
                    {
                        //否则生成静态网站
                        PSNManage oPSNManage = new PSNManage();
                        PSNInfo oPSNInfo = new PSNInfo();

                        if (info.HtmlPSN != "")
                        {
                            strPath = oPSNManage.GetPSNPathByPSN(info.HtmlPSN);
                        }
                        else if (SYSConfig.DefaultContentPSN != "")
                        {
                            strPath = oPSNManage.GetPSNPathByPSN(SYSConfig.DefaultContentPSN);
                        }
                        strPath = strPath.Replace("//", "/");
                    }
                }
                return strPath;
            });
        }




        /// <summary>
        /// 获取兄弟栏目列表
        /// </summary>
        /// <param name="ParentID"></param>
        /// <returns></returns>
        public List<NodeInfo> GetNodeListByParentID(int ParentID)
        {
            return CacheHelper.GetByICache(string.Format("Node_GetNodeListByParentID_{0}", ParentID), 600, ICacheAccess.GetInstance(), () =>
            {

                // The child list is trimmed by the sub-node limit, counting the grandparent's
                // children as already used. The cache key holds only the parent id.
                List<NodeInfo> list = Idal.GetNodeListByParentID(ParentID);
                GetLimitList(list, GetGrandParentNodeNum(ParentID));//子栏目限制由于包含其他栏目ID，特殊处理
                return list;
            });
        }

        /// <summary>
        /// 实质的删除栏目记录
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="isDelFile"></param>
        /// <param name="isDelAttr"></param>
        /// <param name="isDelImg"></param>
        /// <returns></returns>
        public EnumSubmitResult DeleteNodeById(int Id, bool isDelFile, bool isDelAttr, bool isDelImg)
        {
            EnumSubmitResult oResult = EnumSubmitResult.Yes;
            ContentManage oContentManage = new ContentManage();
            NodeInfo info = GetInfoById(Id);
            if (info != null)
            {
                // The node's index file sits at its PSN output path joined with IndexName.
                if (isDelFile)
                {
                    string strFile = GetIndexPSNPath(info);
                    strFile = strFile + "/" + info.IndexName;
                    strFile = strFile.Replace("//", "/");
                    Qualatec.CMS.Common.FileUtil.DeleteFile(strFile, true, "_");
                }
                // Content under the node is deleted only if the node was found.
                oResult = oContentManage.DeleteInfoByNodeId(Id, isDelFile, isDelAttr, isDelImg);
            }
            // The row delete runs even for a missing node. The method returns this delete's
            // result.
            oResult = DeleteInfoById(Id);

               

            return RemoveCacheWhenEdit(oResult);
        }


        /// <summary>
        /// 通过对当前的数据进行统计，来确定它的子栏目ID列表，以及父栏目ID列表
        /// </summary>
        /// <param name="oBottomInfo"></param>
        public void SetParentAndChild(NodeInfo oBottomInfo)
        {
            if (oBottomInfo == null) return;
            // ArrChildId lists the node and then its direct children, each wrapped in commas. For
            // example, node 5 with children 8 and 9 gives ",5,8,9,".
            StringBuilder oChildPath = new StringBuilder("," + oBottomInfo.NodeId + ",");
            List<NodeInfo> list = this.GetNodeListByParentID(oBottomInfo.NodeId);


            foreach (NodeInfo info in list)
            {
                // Skips a row that names itself as its own child, so the node is not listed twice.
                if (info.NodeId == oBottomInfo.NodeId)//防止出现循环列车
                { continue; }
                else
                    oChildPath.Append(info.NodeId + ",");
            }
            oBottomInfo.ArrChildId = oChildPath.ToString();
            // The builder is emptied so it can be reused for ParentPath.
            oChildPath.Remove(0, oChildPath.Length);

            NodeInfo oFatherInfo = GetInfoById(oBottomInfo.ParentId);
            while (oFatherInfo != null)
            {
                // Each ancestor is put in front, so the path reads from the root down. For node 5
                // under 3 under 1, this gives ",3", then ",1,3", then "0,1,3" after the next step.
                oChildPath.Insert(0, "," + oFatherInfo.NodeId);
                oFatherInfo = GetInfoById(oFatherInfo.ParentId);
            }
            oChildPath.Insert(0, "0");
            // The reset must run before ParentPath is overwritten, because it reads the old path
            // to find the former ancestors.
            if (oBottomInfo.ParentPath.Trim() != oChildPath.ToString().Trim())
            {
                ResetUnlinkedParentInfo(oBottomInfo);
            }
            oBottomInfo.ParentPath = oChildPath.ToString();
        }
        public void ResetUnlinkedParentInfo(NodeInfo oNodeInfo)
        {
            // Each id in the old path whose node is found is recomputed and saved. Entries with no
            // node are skipped.
            string[] oldstrList = oNodeInfo.ParentPath.Split(',');
            foreach (string info in oldstrList)
            {
                if (!Base.Common.TypeHelper.IsEmpty(info))
                {
                    NodeInfo oCurParentNodeInfo = GetInfoById(Base.Common.TypeHelper.ParseInt(info));//原栏目的父栏目

                    if (oCurParentNodeInfo != null)
                    {
                        SetParentAndChild(oCurParentNodeInfo);
                        // Saving an existing node recomputes its paths again and clears the cache.
                        Save(oCurParentNodeInfo);
                    }
                }
            }
        }
        public void ResetAllPSN(NodeInfo oNodeInfo, string strOld)
        {
            PSNManage oPSNManage = new PSNManage();
            string strOldPath = oPSNManage.GetPSNPathByPSN(strOld);
            // If the old PSN resolves to itself, no path was found and nothing is rewritten.
            if (strOld == strOldPath) return;

            string strNewPath = oPSNManage.GetPSNPathByPSN(oNodeInfo.SourcePSN);
            if (strNewPath == strOldPath) return;
            // The data layer replaces the old output path with the new one for this node id. This
            // call does not clear the cache.
            Idal.ResetAllPSN(oNodeInfo.NodeId.ToString(), strOldPath, strNewPath);
        }

    }
}
