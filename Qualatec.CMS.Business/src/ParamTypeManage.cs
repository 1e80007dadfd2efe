/*
 * Business-layer access to ParamTypeInfo records. Each method forwards to the IParamTypeDAL object
 * made in the constructor and returns the result unchanged. Deleting by one id converts it to text
 * and shares the comma-separated delete. The list methods pass condition and order text on as the
 * caller supplies it.
 */
using System.Collections.Generic;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.Business
{
    public class ParamTypeManage
    {
        /// <summary>
        /// Filled only by the constructor through DataAccess and used by all methods of the
        /// instance.
        /// </summary>
        private Qualatec.CMS.DALFactory.IParamTypeDAL Idal;
        public ParamTypeManage()
        {
            Idal = Qualatec.CMS.DALFactory.DataAccess.CreateParamTypeDAL();
        }       

        #region 添加/编辑
        /// <summary>
        /// 添加/编辑
        /// </summary>
        /// <param name="info">对象</param>
        /// <returns>执行结果</returns>
        public Qualatec.Base.EnumSubmitResult Save(ParamTypeInfo info)
        {
            // The DAL's EnumSubmitResult is passed back without any checks on info.
            return Idal.Save(info);
        }        
        #endregion

        #region 根据ID获取对象
        /// <summary>
        /// 根据ID获取对象
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>对象</returns>
        public ParamTypeInfo GetInfoById(int id)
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
            // The int becomes a one-item list, so 8 becomes "8", handled by the bulk delete.
            return Idal.DeleteInfoByIds(id.ToString());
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
        public List<ParamTypeInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            // All arguments go to the DAL unchanged, so limits on topn are set there.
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
        public List<ParamTypeInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // recordCount is an out argument filled by the DAL.
            return Idal.GetListByPager(pageNumber, pageSize, condition, orderby, out recordCount);
        }
        #endregion
    }
}
