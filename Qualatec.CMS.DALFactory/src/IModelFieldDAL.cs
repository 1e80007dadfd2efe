/*
 * Contract that DataAccess.CreateModelFieldDAL casts to. Beyond the shared record operations, it
 * fetches fields with their table names by model or by node, finds the title, main, display-list
 * and search fields, and updates field flags.
 */
using System.Collections.Generic;
using Qualatec.Base;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.DALFactory
{
    public interface IModelFieldDAL
    {
        #region 用户基本操作
        EnumSubmitResult Save(ModelFieldInfo info);
        ModelFieldInfo GetInfoById(int id);
        EnumSubmitResult DeleteInfoById(int id);
        EnumSubmitResult DeleteInfoByIds(string ids);
        List<ModelFieldInfo> GetListByCondition(int topn, string condition, string orderby);
        List<ModelFieldInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount);
        #endregion

        #region 自定义方法
        List<ModelFieldInfoWithTableName> GetWithTableNameListByModelId(int ModelId);
        List<ModelFieldInfoWithTableName> GetWithTableNameListByNodeId(int NodeId);
        List<ModelFieldInfo> GetTableFieldListDisplayListByNodeId(int NodeId);
        ModelFieldInfo GetTableTitleFieldByNodeId(int NodeId);
        ModelFieldInfo GetTableTitleFieldByModelId(int ModelId);
        ModelFieldInfo GetTableMainFieldByNodeId(int NodeId);
        ModelFieldInfo GetTableMainFieldByModelId(int ModelId);
        /// <summary>
        /// The title and main-field updates take only the id, while UpdateField also takes a type
        /// string, so one method serves several kinds of update.
        /// </summary>
        EnumSubmitResult UpdateTitleFiled(int id);
        EnumSubmitResult UpdateMainField(int id);
        EnumSubmitResult UpdateField(int id, string type);
        List<ModelFieldInfo> GetTableSearchFieldListByNodeId(int NodeId);
        #endregion
    }
}
