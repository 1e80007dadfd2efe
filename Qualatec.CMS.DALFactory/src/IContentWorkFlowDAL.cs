/*
 * Contract that DataAccess.CreateContentWorkFlowDAL casts to. It has only the shared operations:
 * save, get or delete by id, delete by an ids string, and list the top n records or one page with
 * its total count.
 */
using System.Collections.Generic;
using Qualatec.Base;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.DALFactory
{
    public interface IContentWorkFlowDAL
    {
        #region 用户基本操作
        EnumSubmitResult Save(ContentWorkFlowInfo info);
        ContentWorkFlowInfo GetInfoById(int id);
        EnumSubmitResult DeleteInfoById(int id);
        EnumSubmitResult DeleteInfoByIds(string ids);
        List<ContentWorkFlowInfo> GetListByCondition(int topn, string condition, string orderby);
        List<ContentWorkFlowInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount);
        #endregion
    }
}
