/*
 * Business-layer access to UserBaseInfo records. Every method forwards to the IUserBaseDAL object
 * made in the constructor and returns its result unchanged. Besides the usual list query, there is
 * a second one, GetListByConditionForRealPubCount, which takes the same three arguments but calls
 * its own DAL method. The single-id delete reuses the comma-separated delete.
 */
using System.Collections.Generic;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.Business
{
    public class UserBaseManage
    {
        /// <summary>
        /// Obtained once from DataAccess in the constructor and kept for the life of the instance.
        /// </summary>
        private Qualatec.CMS.DALFactory.IUserBaseDAL Idal;
        public UserBaseManage()
        {
            Idal = Qualatec.CMS.DALFactory.DataAccess.CreateUserBaseDAL();
        }       

        #region 添加/编辑
        /// <summary>
        /// 添加/编辑
        /// </summary>
        /// <param name="info">对象</param>
        /// <returns>执行结果</returns>
        public Qualatec.Base.EnumSubmitResult Save(UserBaseInfo info)
        {
            // Returns the DAL's EnumSubmitResult as is. info is not checked in this class.
            return Idal.Save(info);
        }        
        #endregion

        #region 根据ID获取对象
        /// <summary>
        /// 根据ID获取对象
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>对象</returns>
        public UserBaseInfo GetInfoById(int id)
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
            // The id goes to the DAL as text, so 11 becomes "11", through the bulk delete.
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
        public List<UserBaseInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            // The arguments pass straight through to the DAL's standard list query.
            return Idal.GetListByCondition(topn, condition, orderby);
        }

        /// <summary>
        /// Same arguments as GetListByCondition, but routed to a separate DAL method. The
        /// difference in the rows returned is defined in that DAL method.
        /// </summary>
        public List<UserBaseInfo> GetListByConditionForRealPubCount(int topn, string condition, string orderby)
        {
            return Idal.GetListByConditionForRealPubCount(topn, condition, orderby);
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
        public List<UserBaseInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // recordCount is filled by the DAL as an out value.
            return Idal.GetListByPager(pageNumber, pageSize, condition, orderby, out recordCount);
        }
        #endregion
    }
}
