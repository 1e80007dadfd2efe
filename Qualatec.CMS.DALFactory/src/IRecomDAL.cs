/*
 * Contract that DataAccess.CreateRecomDAL casts to. Beyond the shared record operations, it
 * returns recommendation data as DataTables by node and page, and counts recommendations per
 * content item or per node.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Qualatec.Base;
using Qualatec.CMS.Model;
using System.Data.SqlClient;

namespace Qualatec.CMS.DALFactory
{
    public interface IRecomDAL
    {
        #region 用户基本操作
        EnumSubmitResult Save(RecomInfo info);
        RecomInfo GetInfoById(int id);
        EnumSubmitResult DeleteInfoById(int id);
        EnumSubmitResult DeleteInfoByIds(string ids);
        List<RecomInfo> GetListByCondition(int topn, string condition, string orderby);
        List<RecomInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount);
        /// <summary>
        /// There are three overloads, each extending the one before it. The second adds a content
        /// id and a start and end time; the third also adds a node-id condition string. Each
        /// returns the total through intRecount.
        /// </summary>
        DataTable GetRecommentDT(int NodeID, int intPageNum, int intPageSize, out int intRecount);
        DataTable GetRecommentDT(int NodeID, int intPageNum, int intPageSize, out int intRecount,int intContentID,DateTime timeStart,DateTime timeEnd);
        DataTable GetRecommentDT(int NodeID, int intPageNum, int intPageSize, out int intRecount, int intContentID, DateTime timeStart, DateTime timeEnd,string strSQLNodeIDsCondation);
        int GetContentRecCount(int intIndexid);
        int GetNodeRecCount(int intNodeid);
        #endregion
    }
}
