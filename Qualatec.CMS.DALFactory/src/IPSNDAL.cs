/*
 * Contract that DataAccess.CreatePSNDAL casts to, with the shared record operations.
 */
using System.Collections.Generic;
using Qualatec.Base;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.DALFactory
{
    public interface IPSNDAL
    {
        #region 用户基本操作
        EnumSubmitResult Save(PSNInfo info);
        PSNInfo GetInfoById(int id);
        EnumSubmitResult DeleteInfoById(int id);
        EnumSubmitResult DeleteInfoByIds(string ids);
        List<PSNInfo> GetListByCondition(int topn, string condition, string orderby);
        List<PSNInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount);
        #endregion

        #region 自定义方法
        /// <summary>
        /// Takes both the old and the new PSNInfo, so callers must keep the previous object to pass
        /// it in with the changed one.
        /// </summary>
        EnumSubmitResult UpdateUrl(PSNInfo oOldPSNInfo, PSNInfo oNewPSNInfo);
        #endregion
    }
}
