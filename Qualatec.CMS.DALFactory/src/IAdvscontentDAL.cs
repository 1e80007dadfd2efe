/*
 * Contract that DataAccess.CreateadvscontentDAL casts its reflected object to. It offers saving,
 * lookup and deletion by one id or by an ids string, and listing either the top n records or one
 * page with a total count. It adds GetMaxId and a lookup by page name.
 */
using System.Collections.Generic;
using Qualatec.Base;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.DALFactory
{
    public interface IAdvscontentDAL
    {
        #region 用户基本操作
        EnumSubmitResult Save(AdvscontentInfo info);
        AdvscontentInfo GetInfoById(int id);
        EnumSubmitResult DeleteInfoById(int id);
        EnumSubmitResult DeleteInfoByIds(string ids);
        List<AdvscontentInfo> GetListByCondition(int topn, string condition, string orderby);
        List<AdvscontentInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount);
        #endregion

        #region 自定义方法
        int GetMaxId();
        AdvscontentInfo GetInfoByPageName(string pageName);
        #endregion
    }
}
