/*
 * Contract that DataAccess.CreateContentDAL casts to, and the widest one here. Besides the shared
 * record operations, it covers weights, display order, click counts, publish time, moving or
 * copying between nodes, recycle-bin restore and destroy, and reads of extended field data by
 * table name.
 */
using System.Collections.Generic;
using System.Data;
using Qualatec.Base;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.DALFactory
{
    public interface IContentDAL
    {
        #region 用户基本操作
        EnumSubmitResult Save(ContentInfo info);
        ContentInfo GetInfoById(int id);
        EnumSubmitResult DeleteInfoById(int id);
        EnumSubmitResult DeleteInfoByIds(string ids);
        List<ContentInfo> GetListByCondition(int topn, string condition, string orderby);
        /// <summary>
        /// Returns one page of results and reports the full match count through recordCount, from
        /// which callers derive the number of pages. For example, 45 records with pageSize 10 give
        /// 5 pages.
        /// </summary>
        List<ContentInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount);
        #endregion

        #region 自定义方法
        /// <summary>
        /// Takes the content record together with its list of model fields and their table names,
        /// so the base record and its field values travel in one call.
        /// </summary>
        EnumSubmitResult SaveNewDoc(ContentInfo info,List<ModelFieldInfoWithTableName> modelfieldlist);
        DataSet GetDataSet(string strTable, string strFields, string strCondition, string strOrderBy);
        EnumSubmitResult DeleteInfoByExtendId(int ExtendId,string ExtendTableName);
        EnumSubmitResult SetTopWeightByIds(string Ids, int TopWeight);
        EnumSubmitResult SetEliteWeightByIds(string Ids, int EliteWeight);
        EnumSubmitResult SetDisplayOrderByIds(string Ids, int DisplayOrder);
        EnumSubmitResult SetClickByInfoId(string ids, int Click);
        EnumSubmitResult SetClickAdd(string ids);
        EnumSubmitResult RestoreDeleteInfoByIds(string ids);
        EnumSubmitResult DestroyDeleteInfoByIds(string ids);
        EnumSubmitResult CutDocToNewNode(string Ids, int NodeId);
        /// <summary>
        /// Unlike CutDocToNewNode, copying also takes an admin id and a DateTime, so callers must
        /// supply who acts and when.
        /// </summary>
        EnumSubmitResult CopyDocToNewNode(string ids, int NodeId, int AdminId, System.DateTime AdminTime);
        EnumSubmitResult EmptyRecycleByNodeId(int NodeId);
        EnumSubmitResult DestroyDeleteInfoByNodeId(int nodeid);
        /// <summary>
        /// Takes a list of fields and returns a list of the same element type, for the given table
        /// and ExtendId.
        /// </summary>
        List<ModelFieldInfoWithTableName> GetContentData(string tableName,int ExtendId, List<ModelFieldInfoWithTableName> m_ModelFieldInfoList);
        object GetFieldValue(string tableName, string strField, int ContentId);
        EnumSubmitResult SetPubTimeByIds(string Ids, System.DateTime PubTime);
        int GetContentCount(string strNodeId, string strPubstatus);
        string GetExtendIdBySearchKey(string SearchKey,int NodeId);
        string GetExtendIdBySearchKeySQL(string SearchKey,int NodeId);
        List<ContentInfo> GetVirtualLink(string ContentIds);
        EnumSubmitResult DeleteContendInfoByContendId(int ContendId);
        List<ContentInfo> GetContetnIDListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount);
        /// <summary>
        /// Takes two NodeInfo objects and a user id rather than node ids, so callers must load both
        /// nodes before calling.
        /// </summary>
        EnumSubmitResult UpdateAllSyncContent(NodeInfo oVirualNode, NodeInfo oParentNode, int intUserID);
        #endregion
    }
}
