/*
 * Contract that DataAccess.CreateFormInputValueDAL casts to, with the shared record operations.
 */
using System.Collections.Generic;
using Qualatec.Base;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.DALFactory
{
    public interface IFormInputValueDAL
    {
        #region 用户基本操作
        EnumSubmitResult Save(FormInputValueInfo info);
        FormInputValueInfo GetInfoById(int id);
        EnumSubmitResult DeleteInfoById(int id);
        EnumSubmitResult DeleteInfoByIds(string ids);
        List<FormInputValueInfo> GetListByCondition(int topn, string condition, string orderby);
        List<FormInputValueInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount);
        #endregion

        #region 自定义方法
        /// <summary>
        /// Takes a value-type id, a parent id, a starting level and a condition string, and returns
        /// FormInputValueInfoWithLevel items rather than plain records.
        /// </summary>
        List<FormInputValueInfoWithLevel> GetFormInputValueListTree(int FormInputValueTypeId, int ParentId, int level, string Condition);
        #endregion
    }
}
