/*
 * Contract that DataAccess.CreateNodeContentSortDAL casts to. It adds nothing to the shared
 * operations: save, get or delete by id, delete by an ids string, and list the top n records or
 * one page with its total count.
 */
using System.Collections.Generic;
using Qualatec.Base;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.DALFactory
{
    public interface INodeContentSortDAL
    {
        #region 用户基本操作
        EnumSubmitResult Save(NodeContentSortInfo info);
        NodeContentSortInfo GetInfoById(int id);
        EnumSubmitResult DeleteInfoById(int id);
        EnumSubmitResult DeleteInfoByIds(string ids);
        List<NodeContentSortInfo> GetListByCondition(int topn, string condition, string orderby);
        List<NodeContentSortInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount);
        #endregion

        #region 自定义方法
        #endregion
    }
}
