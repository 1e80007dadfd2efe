/*
 * Contract that DataAccess.CreateUserBaseDAL casts to, with the shared record operations.
 */
using System.Collections.Generic;
using Qualatec.Base;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.DALFactory
{
    public interface IUserBaseDAL
    {
        #region 用户基本操作
        EnumSubmitResult Save(UserBaseInfo info);
        UserBaseInfo GetInfoById(int id);
        EnumSubmitResult DeleteInfoById(int id);
        EnumSubmitResult DeleteInfoByIds(string ids);
        List<UserBaseInfo> GetListByCondition(int topn, string condition, string orderby);
        /// <summary>
        /// Has the same parameters and return type as GetListByCondition but a separate name, so
        /// callers pick the variant by name alone.
        /// </summary>
        List<UserBaseInfo> GetListByConditionForRealPubCount(int topn, string condition, string orderby);
        List<UserBaseInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount);
        #endregion
    }
}
