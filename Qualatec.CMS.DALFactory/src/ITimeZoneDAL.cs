/*
 * Contract that DataAccess.CreateTimeZoneDAL casts to. It has only the shared operations: save,
 * get or delete by id, delete by an ids string, and list the top n records or one page with a
 * total.
 */
using System.Collections.Generic;
using Qualatec.Base;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.DALFactory
{
    public interface ITimeZoneDAL
    {
        #region 用户基本操作
        EnumSubmitResult Save(TimeZoneInfo info);
        TimeZoneInfo GetInfoById(int id);
        EnumSubmitResult DeleteInfoById(int id);
        EnumSubmitResult DeleteInfoByIds(string ids);
        List<TimeZoneInfo> GetListByCondition(int topn, string condition, string orderby);
        List<TimeZoneInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount);
        #endregion
    }
}
