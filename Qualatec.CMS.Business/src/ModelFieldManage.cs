/*
 * Business-layer access to ModelFieldInfo records, with a cache in front of most reads. Lookups by
 * id, node id or model id go through CacheHelper.GetByICache. Each such call passes a key of the
 * form Model_<query>_<id>, the shared ICacheAccess instance, the value 600f, and a delegate that
 * queries IModelFieldDAL. Every write (Save, both deletes and the three Update methods) passes its
 * DAL result through RemoveCacheWhenEdit. On Success, that method clears the entries matching the
 * Model_ pattern, so entries built before the change are dropped. The two general list queries
 * skip the cache.
 */
using System.Collections.Generic;
using Qualatec.CMS.Model;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Common;

namespace Qualatec.CMS.Business
{
    public class ModelFieldManage
    {
        /// <summary>
        /// Set once from the DataAccess factory. It serves both the uncached calls and the
        /// delegates handed to the cache helper.
        /// </summary>
        private Qualatec.CMS.DALFactory.IModelFieldDAL Idal;
        public ModelFieldManage()
        {
            Idal = Qualatec.CMS.DALFactory.DataAccess.CreateModelFieldDAL();
        }
        /// <summary>
        /// Public, and returns its argument unchanged, so each write can wrap its DAL call in one
        /// expression. Only Success clears the cache; any other result leaves cached entries as
        /// they were. The pattern covers every key this class builds, since all of them start with
        /// "Model_". It also removes any other key in the shared cache that the pattern matches.
        /// </summary>
        public Qualatec.Base.EnumSubmitResult RemoveCacheWhenEdit(Qualatec.Base.EnumSubmitResult oEnumSubmitResult)
        {
            if (oEnumSubmitResult == Qualatec.Base.EnumSubmitResult.Success)
            {
                ICacheAccess.GetInstance().RemoveByRegexp("Model_[\\S\\s]*");
            }
            return oEnumSubmitResult;
        }
        #region 添加/编辑
        /// <summary>
        /// 添加/编辑
        /// </summary>
        /// <param name="info">对象</param>
        /// <returns>执行结果</returns>
        public Qualatec.Base.EnumSubmitResult Save(ModelFieldInfo info)
        {
            // A successful save clears every Model_ entry, not only those for this field's id,
            // node or model.
            return RemoveCacheWhenEdit(Idal.Save(info));
        }
        #endregion

        #region 根据ID获取对象
        /// <summary>
        /// 根据ID获取对象
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>对象</returns>
        public ModelFieldInfo GetInfoById(int id)
        {
            // Key example: id 12 gives "Model_GetInfoById_12". The delegate returns the DAL result
            // as is, without the null-to-empty step used by two of the list readers below.
            return CacheHelper.GetByICache<ModelFieldInfo>(
                    string.Format("Model_GetInfoById_{0}", id),
                    600f,
                    ICacheAccess.GetInstance(),
                    delegate { return Idal.GetInfoById(id); }
                );
        }
        #endregion

        #region 根据ID删除对象
        /// <summary>
        /// 根据ID删除对象
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>成功状态</returns>
        public Qualatec.Base.EnumSubmitResult DeleteInfoById(int id)
        {
            // Calls the DAL's single-id delete directly, rather than converting the id to text for
            // the bulk delete.
            return RemoveCacheWhenEdit(Idal.DeleteInfoById(id));
        }
        #endregion

        #region 根据多个ID删除对象（ids用半角逗号隔开）
        /// <summary>
        /// 根据多个ID删除对象（ids用半角逗号隔开）
        /// </summary>
        /// <param name="ids">ID多个ID用半角逗号隔开</param>
        /// <returns>成功状态</returns>
        public Qualatec.Base.EnumSubmitResult DeleteInfoByIds(string ids)
        {
            // A successful bulk delete clears the same Model_ entries as a single delete.
            return RemoveCacheWhenEdit(Idal.DeleteInfoByIds(ids));
        }
        #endregion

        #region 根据条件获取列表
        /// <summary>
        /// 根据条件获取列表
        /// </summary>
        /// <param name="topn">前N条</param>
        /// <param name="condition">条件</param>
        /// <param name="orderby">排序</param>
        /// <returns>列表</returns>
        public List<ModelFieldInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            // Not cached, so each call goes to the DAL and does not depend on RemoveCacheWhenEdit.
            return Idal.GetListByCondition(topn, condition, orderby);
        }
        #endregion

        #region 根据条件获取列表(带分页)
        /// <summary>
        /// 根据条件获取列表(带分页)
        /// </summary> 
        /// <param name="pageNumber">当前页码</param> 
        /// <param name="pageSize">每页数量</param> 
        /// <param name="condition">条件</param>
        /// <param name="orderby">排序</param>
        /// <param name="recordCount">总记录数</param> 
        /// <returns>列表</returns>
        public List<ModelFieldInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // Also uncached; recordCount comes straight from the DAL as an out value.
            return Idal.GetListByPager(pageNumber, pageSize, condition, orderby, out recordCount);
        }
        #endregion

        #region 根据模块的Id获取自定义字段列表
        /// <summary>
        /// 根据模块的Id获取自定义字段列表
        /// </summary>
        /// <param name="ModelId">模块Id</param>
        /// <returns>自定义字段列表</returns>
        public List<ModelFieldInfoWithTableName> GetWithTableNameListByModelId(int ModelId)
        {
            // Model id 3 gives the key "Model_WithTableNameListByModelId_3". Inside the delegate,
            // a null DAL result is replaced with an empty list before it is handed to GetByICache.
            List<ModelFieldInfoWithTableName> oList = CacheHelper.GetByICache<List<ModelFieldInfoWithTableName>>(
                string.Format("Model_WithTableNameListByModelId_{0}", ModelId),
                600f,
                ICacheAccess.GetInstance(),
                delegate
                {
                    List<ModelFieldInfoWithTableName> ReturnList = Idal.GetWithTableNameListByModelId(ModelId);
                    if (ReturnList == null) ReturnList = new List<ModelFieldInfoWithTableName>();
                    return ReturnList;
                }
            );
            return oList;
        }
        #endregion

        /// <summary>
        /// 根据栏目Id
        /// </summary>
        /// <param name="NodeId"></param>
        /// <returns></returns>
        public List<ModelFieldInfoWithTableName> GetWithTableNameListByNodeId(int NodeId)
        {
            // Keyed by node id, for example "Model_WithTableNameListByNodeId_7". Unlike the
            // model-id variant, this delegate does not replace a null result.
            return CacheHelper.GetByICache<List<ModelFieldInfoWithTableName>>(
                string.Format("Model_WithTableNameListByNodeId_{0}", NodeId),
                600f,
                ICacheAccess.GetInstance(),
                delegate { return Idal.GetWithTableNameListByNodeId(NodeId); }
            );
        }

        #region 根据栏目Id
        /// <summary>
        /// 根据栏目Id获取表头显示对象
        /// </summary>
        /// <returns></returns>
        public List<ModelFieldInfo> GetTableFieldListDisplayListByNodeId(int NodeId)
        {
            // Uses the same null-to-empty handling in its delegate as
            // GetWithTableNameListByModelId.
            return CacheHelper.GetByICache<List<ModelFieldInfo>>(
                string.Format("Model_TableFieldListDisplayListByNodeId_{0}", NodeId),
                600f,
                ICacheAccess.GetInstance(),
                delegate
                {
                    List<ModelFieldInfo> ReturnList = Idal.GetTableFieldListDisplayListByNodeId(NodeId);
                    if (ReturnList == null)
                    {
                        ReturnList = new List<ModelFieldInfo>();
                    }
                    return ReturnList;
                }
            );
        }
        #endregion

        #region 根据栏目Id获取表头标题的对象
        /// <summary>
        /// 根据栏目Id获取表头标题的对象
        /// </summary>
        /// <param name="NodeId"></param>
        /// <returns></returns>
        public ModelFieldInfo GetTableTitleFieldByNodeId(int NodeId)
        {
            // The node-id and model-id variants use different key names. A title field reached
            // both ways is therefore held under two entries, and RemoveCacheWhenEdit clears both.
            return CacheHelper.GetByICache<ModelFieldInfo>(
                string.Format("Model_TableTitleFieldByNodeId_{0}", NodeId),
                600f,
                ICacheAccess.GetInstance(),
                delegate { return Idal.GetTableTitleFieldByNodeId(NodeId); }
            );
        }
        #endregion

        #region 根据ModelId获取表头标题的对象
        /// <summary>
        /// 根据ModelId获取表头标题的对象
        /// </summary>
        /// <param name="ModelId"></param>
        /// <returns></returns>
        public ModelFieldInfo GetTableTitleFieldByModelId(int ModelId)
        {
            // Keyed as "Model_TableTitleFieldByModelId_<ModelId>". A null DAL result is returned
            // by the delegate unchanged.
            return CacheHelper.GetByICache<ModelFieldInfo>(
                string.Format("Model_TableTitleFieldByModelId_{0}", ModelId),
                600f,
                ICacheAccess.GetInstance(),
                delegate { return Idal.GetTableTitleFieldByModelId(ModelId); }
            );
        }
        #endregion

        #region 根据栏目Id
        /// <summary>
        /// 根据栏目Id
        /// </summary>
        /// <param name="NodeId"></param>
        /// <returns></returns>
        public ModelFieldInfo GetTableMainFieldByNodeId(int NodeId)
        {
            // Node-keyed counterpart of GetTableMainFieldByModelId. The two are cached under
            // separate keys.
            return CacheHelper.GetByICache<ModelFieldInfo>(
                string.Format("Model_TableMainFieldByNodeId_{0}", NodeId),
                600f,
                ICacheAccess.GetInstance(),
                delegate { return Idal.GetTableMainFieldByNodeId(NodeId); }
            );
        }
        #endregion

        #region 根据ModelId
        /// <summary>
        /// 根据ModelId
        /// </summary>
        /// <param name="ModelId"></param>
        /// <returns></returns>
        public ModelFieldInfo GetTableMainFieldByModelId(int ModelId)
        {
            // Keyed as "Model_TableMainFieldByModelId_<ModelId>". The delegate returns the DAL
            // value as is.
            return CacheHelper.GetByICache<ModelFieldInfo>(
                string.Format("Model_TableMainFieldByModelId_{0}", ModelId),
                600f,
                ICacheAccess.GetInstance(),
                delegate { return Idal.GetTableMainFieldByModelId(ModelId); }
            );
        }
        #endregion

        #region 设置列表标题主字段
        /// <summary>
        /// 设置列表标题主字段
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Qualatec.Base.EnumSubmitResult UpdateTitleFiled(int id)
        {
            // After the DAL changes the title field, a Success clears all Model_ entries,
            // including the cached title lookups by node id and by model id.
            return RemoveCacheWhenEdit(Idal.UpdateTitleFiled(id));
        }
        #endregion

        #region 设置列表主字段
        /// <summary>
        /// 设置列表主字段
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Qualatec.Base.EnumSubmitResult UpdateMainField(int id)
        {
            // After the DAL changes the main field, a Success clears the cached main-field lookups
            // along with every other Model_ entry.
            return RemoveCacheWhenEdit(Idal.UpdateMainField(id));
        }
        #endregion

        #region 根据Id设置新的Filter类型
        /// <summary>
        /// 根据Id设置新的Filter类型
        /// </summary>
        /// <param name="id"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public Qualatec.Base.EnumSubmitResult UpdateField(int id, string type)
        {
            // type is handed to the DAL as given. A Success result clears the cache like the other
            // writes.
            return RemoveCacheWhenEdit(Idal.UpdateField(id, type));
        }
        #endregion

        #region 根据栏目Id
        /// <summary>
        /// 根据栏目Id
        /// </summary>
        /// <param name="NodeId"></param>
        /// <returns></returns>
        public List<ModelFieldInfo> GetTableSearchFieldListByNodeId(int NodeId)
        {
            // Cached per node id under "Model_TableSearchFieldListByNodeId_<NodeId>". A null DAL
            // result is not replaced here.
            return CacheHelper.GetByICache<List<ModelFieldInfo>>(
                string.Format("Model_TableSearchFieldListByNodeId_{0}", NodeId),
                600f,
                ICacheAccess.GetInstance(),
                delegate { return Idal.GetTableSearchFieldListByNodeId(NodeId); }
            );
        }
        #endregion
    }
}
