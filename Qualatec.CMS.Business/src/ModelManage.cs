/*
 * Business-layer access to ModelInfo records, with a cap on how many may exist. GetLimitNums and
 * IsOverFlow check numbers against VersionLimit.ContentModelLimit. GetListByCondition passes its
 * topn through GetLimitNums before querying, and IsOverFlow counts rows by calling that same list
 * method. The remaining methods forward to IModelDAL unchanged.
 */
using System.Collections.Generic;
using Qualatec.CMS.Model;
using Qualatec.CMS.DALFactory;
using Qualatec.CMS.Plugin;

namespace Qualatec.CMS.Business
{
    public class ModelManage
    {
        /// <summary>
        /// Created once by the constructor through DataAccess and used by every data method of the
        /// instance.
        /// </summary>
        private IModelDAL Idal;
        public ModelManage()
        {
            Idal = DataAccess.CreateModelDAL();
        }       

        #region 限制权限
        /// <summary>
        /// Both the requested number and ContentModelLimit go to VersionLimit.GetLimitNums, which
        /// decides the number actually used.
        /// </summary>
        public int GetLimitNums(int intSelect)
        {
            return VersionLimit.GetLimitNums(intSelect, VersionLimit.ContentModelLimit);
        }

        public bool IsOverFlow()
        {
            // A ContentModelLimit of -1 means no cap, so the method returns false without
            // counting.
            if (VersionLimit.ContentModelLimit == -1)
                return false;
            // Fetches the models with an empty condition and order, then compares the count. With
            // a limit of 5, five rows give 5 >= 5, so the result is true.
            return GetListByCondition(0, "", "").Count >= VersionLimit.ContentModelLimit;
        }
        #endregion

        #region 添加/编辑
        /// <summary>
        /// 添加/编辑
        /// </summary>
        /// <param name="info">对象</param>
        /// <returns>执行结果</returns>
        public Qualatec.Base.EnumSubmitResult Save(ModelInfo info)
        {
            return Idal.Save(info);
        }        
        #endregion

        #region 根据ID获取对象
        /// <summary>
        /// 根据ID获取对象
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>对象</returns>
        public ModelInfo GetInfoById(int id)
        {
            return Idal.GetInfoById(id);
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
            // Calls the DAL's single-id delete directly, not the comma-list delete.
            return Idal.DeleteInfoById(id);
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
            return Idal.DeleteInfoByIds(ids);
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
        public List<ModelInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            // topn is replaced by GetLimitNums before the DAL sees it. The rows returned therefore
            // depend on the version limit as well as on the caller.
            topn = GetLimitNums(topn);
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
        public List<ModelInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // Unlike GetListByCondition, the page size here is not passed through GetLimitNums.
            return Idal.GetListByPager(pageNumber, pageSize, condition, orderby, out recordCount);
        }
        #endregion

        #region 取得最大的id的值
        /// <summary>
        /// 取得最大的id的值
        /// </summary> 
        /// <returns>最大的id的值</returns>
        public int GetMaxId()
        {
            // Returns the DAL's value directly. The DAL decides the result for an empty table.
            return Idal.GetMaxId();
        }
        #endregion
    }
}
