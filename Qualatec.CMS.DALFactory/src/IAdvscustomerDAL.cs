/*
 * Contract that DataAccess.CreateadvscustomerDAL casts to. It has only the shared record
 * operations: save, get or delete by id, delete by an ids string, and list either the top n
 * records or a page with its total through recordCount.
 */
using System.Collections.Generic;
using Qualatec.Base;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.DALFactory
{
    public interface IAdvscustomerDAL
    {
        #region 用户基本操作
        EnumSubmitResult Save(AdvscustomerInfo info);
        AdvscustomerInfo GetInfoById(int id);
        EnumSubmitResult DeleteInfoById(int id);
        EnumSubmitResult DeleteInfoByIds(string ids);
        List<AdvscustomerInfo> GetListByCondition(int topn, string condition, string orderby);
        List<AdvscustomerInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount);
        #endregion
    }
}
