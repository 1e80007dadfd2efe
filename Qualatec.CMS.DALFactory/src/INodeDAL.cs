/*
 * Contract that DataAccess.CreateNodeDAL casts to. Beyond the shared record operations, it deletes
 * a node together with its children, returns a leveled tree or the direct children of a parent,
 * moves a node to a new parent, and resets PSN values.
 */
using System.Collections.Generic;
using Qualatec.Base;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.DALFactory
{
    public interface INodeDAL
    {
        #region 用户基本操作
        EnumSubmitResult Save(NodeInfo info);
        NodeInfo GetInfoById(int id);
        EnumSubmitResult DeleteInfoById(int id);
        EnumSubmitResult DeleteInfoByIds(string ids);
        /// <summary>
        /// This is separate from DeleteInfoById, so removing a node's descendants is a distinct
        /// call that the caller must choose.
        /// </summary>
        EnumSubmitResult DeleteNodeAndChildrenById(int id);
        List<NodeInfo> GetListByCondition(int topn, string condition, string orderby);
        List<NodeInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount);
        #endregion

        #region 自定义方法
        /// <summary>
        /// Unlike GetNodeListByParentID, this takes a level and a condition string and returns
        /// NodeInfoWithLevel items.
        /// </summary>
        List<NodeInfoWithLevel> GetNodeListTree(int ParentId, int level, string Condition);
        EnumSubmitResult MoveNodeToNewParentId(int nodeid, int parentId);
        List<NodeInfo> GetNodeListByParentID(int ParentID);
        EnumSubmitResult ResetAllPSN(string strNodeID, string strOld, string strNew);
        #endregion
    }
}
