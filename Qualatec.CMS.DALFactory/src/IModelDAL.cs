/*
 * Contract that DataAccess.CreateModelDAL casts to. It has the shared operations, meaning save,
 * get or delete by id, delete by an ids string, and top-n or paged listing with a total, plus
 * GetMaxId, which returns an int.
 */
using System.Collections.Generic;
using Qualatec.Base;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.DALFactory
{
    public interface IModelDAL
    {
        #region 用户基本操作
        EnumSubmitResult Save(ModelInfo info);
        ModelInfo GetInfoById(int id);
        EnumSubmitResult DeleteInfoById(int id);
        EnumSubmitResult DeleteInfoByIds(string ids);
        List<ModelInfo> GetListByCondition(int topn, string condition, string orderby);
        List<ModelInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount);
        #endregion

        #region 自定义方法
        int GetMaxId();
        #endregion
    }
}
