/*
 * Contract that DataAccess.CreateNodeAddionalPubDAL casts to. It has the shared operations: save,
 * get or delete by id, delete by an ids string, and top-n or paged listing with the total through
 * recordCount. It adds GetMaxId.
 */
using System.Collections.Generic;
using Qualatec.Base;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.DALFactory
{
    public interface INodeAddionalPubDAL
    {
        #region 用户基本操作
        EnumSubmitResult Save(NodeAddionalPubInfo info);
        NodeAddionalPubInfo GetInfoById(int id);
        EnumSubmitResult DeleteInfoById(int id);
        EnumSubmitResult DeleteInfoByIds(string ids);
        List<NodeAddionalPubInfo> GetListByCondition(int topn, string condition, string orderby);
        List<NodeAddionalPubInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount);
        #endregion

        #region 自定义方法
        int GetMaxId();
        #endregion
    }
}
