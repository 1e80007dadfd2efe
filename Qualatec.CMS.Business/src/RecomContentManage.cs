/*
 * Business-layer access to RecomContentInfo records. Every public method hands its arguments to
 * the IRecomContentDAL object created in the constructor and returns its result unchanged. The
 * single-id delete converts the id to text and calls the comma-separated delete. Condition and
 * order strings for the list queries are supplied by the caller.
 */
using System.Collections.Generic;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.Business
{
    public class RecomContentManage
    {
        /// <summary>
        /// Assigned once in the constructor from the DataAccess factory and shared by every method.
        /// </summary>
        private Qualatec.CMS.DALFactory.IRecomContentDAL Idal;
        public RecomContentManage()
        {
            Idal = Qualatec.CMS.DALFactory.DataAccess.CreateRecomContentDAL();
        }       

        #region 添加/编辑
        /// <summary>
        /// 添加/编辑
        /// </summary>
        /// <param name="info">对象</param>
        /// <returns>执行结果</returns>
        public Qualatec.Base.EnumSubmitResult Save(RecomContentInfo info)
        {
            // Returns the DAL's EnumSubmitResult directly, without any checks on info in this
            // layer.
            return Idal.Save(info);
        }        
        #endregion

        #region 根据ID获取对象
        /// <summary>
        /// 根据ID获取对象
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>对象</returns>
        public RecomContentInfo GetInfoById(int id)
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
            // An id such as 10 is sent as "10" through the same DAL delete used for id lists.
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
        public List<RecomContentInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            // topn, condition and orderby pass straight through to the DAL.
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
        public List<RecomContentInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // recordCount is filled by the DAL as an out value on return.
            return Idal.GetListByPager(pageNumber, pageSize, condition, orderby, out recordCount);
        }
        #endregion
    }
}
