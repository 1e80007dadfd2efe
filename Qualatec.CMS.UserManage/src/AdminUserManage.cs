using System.Collections.Generic;

using Qualatec.Base;

namespace Qualatec.CMS.UserManage
{
    /// <summary>
    /// 业务逻辑类：AdminUserManage
    /// 描述：用户信息
    /// </summary>
    public class AdminUserManage 
    {
        /// <summary>
        /// One DAL instance per manager, created in the constructor. Every method here forwards
        /// unchanged, with no validation, caching or exception handling.
        /// </summary>
        private AdminUserDAL mDal;
		#region construtor
		/// <summary>
		/// 构造方法
		/// </summary>
        public AdminUserManage()
		{
            mDal = new AdminUserDAL();
		}
        #endregion

        #region Save
		/// <summary>
		/// 保存
        /// 1.对象的属性不为空（null）则更新（update）对象对应的数据到数据库中。否则插入（insert）对象对应的数据到数据库中。
        /// 2.自增型（Identity）自增型（Identity）对象在用insert（插入）时，插入成功后。
        /// 3.获取或设置 要保存的对象。供你存取使用。
        /// 4.处理结果对象。
		/// </summary>
        /// <param name="info">要保存的对象。</param>
        /// <returns><see cref="EnumSubmitResult"/>。</returns>
		public EnumSubmitResult Save(AdminUserInfo info)
		{
            // Both the result and any exception come straight from the DAL. Nothing is caught at
            // this layer.
            return mDal.Save(info);
		}
		#endregion
		
		#region GetInfoById
		/// <summary>
        /// 通过用户编号获取对象
        /// 2.有异常时处理方式：继续抛出
		/// </summary>
        /// <param name="id">用户编号 输入参数</param>
        /// <returns>返回类型<see cref="AdminUserInfo"/></returns>
		public AdminUserInfo GetInfoById(int id) 
		{			    
            return mDal.GetInfoById(id);		
		}
		#endregion

        #region DeleteInfoById
		/// <summary>
		/// 通过用户编号删除
        /// 2.有异常时：继续抛出。
		/// </summary>
        /// <param name="id">用户编号 输入参数</param>
        /// <returns><see cref="EnumSubmitResult"/></returns>
		public EnumSubmitResult DeleteInfoById(int id) 
		{
            // A single id is turned into a one-item id string. That way both delete methods share
            // the same DAL path and its id handling.
            return mDal.DeleteInfoByIds(id.ToString());
        }
		#endregion
		
		#region DeleteInfoByIds
		/// <summary>
        /// 通过用户编号删除
        /// 2.有异常时：继续抛出
		/// </summary>
        /// <param name="ids">用户编号 输入参数-最小值为 1</param>
        /// <returns>返回类型<see cref="EnumSubmitResult"/></returns>
		public EnumSubmitResult DeleteInfoByIds(string ids) 
		{			    
            return mDal.DeleteInfoByIds(ids);		
		}
		#endregion
		
		#region GetListByCondition
		/// <summary>
		/// 通过条件获得集合
		/// </summary>
        /// <param name="topn">显示条数  输入参数</param>
        /// <param name="condition">检索条件 输入参数</param>
		/// <param name="orderby">排序条件 输入参数</param>
        /// <returns>返回类型 List&lt;AdminUserInfo&gt;</returns>
        public System.Collections.Generic.List<AdminUserInfo> GetListByCondition(int topn, string condition, string orderby)
		{			    
            // topn, condition and orderby pass through untouched. How empty or zero values behave
            // is decided by the DAL.
            return mDal.GetListByCondition(topn, condition,orderby);		
		}
		#endregion

		#region  GetListByPager
		/// <summary>
		/// 分页返回集合
        /// </summary>
        /// <param name="pageNumber">当前页  输入参数</param>
        /// <param name="pageSize">分页大小  输入参数</param>
        /// <param name="condition">检索条件  输入参数</param>
        /// <param name="orderby">排序条件  输入参数</param>
        /// <param name="recordCount">总记录数  输出参数</param>
        /// <returns>返回类型 List&lt;AdminUserInfo&gt;</returns>
        public System.Collections.Generic.List<AdminUserInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
		{
            // recordCount is whatever the DAL writes. Per the parameter doc it is the total number
            // of records, not the length of the returned page.
            return mDal.GetListByPager(pageNumber, pageSize, condition, orderby, out recordCount);
		}
		#endregion

        #region GetListByConditionForRealPubCount
		/// <summary>
		/// 通过条件获得集合
		/// </summary>
        /// <param name="topn">显示条数  输入参数</param>
        /// <param name="condition">检索条件 输入参数</param>
		/// <param name="orderby">排序条件 输入参数</param>
        /// <returns>返回类型 List&lt;object&gt;</returns>
        public System.Collections.Generic.List<object> GetListByConditionForRealPubCount(int topn, string condition, string orderby)
		{
            // Rows come back as plain objects. Their shape is set entirely by the DAL query, so
            // callers must cast to what that query returns.
            return mDal.GetListByConditionForRealPubCount(topn, condition,orderby);		
		}
		#endregion
    }
}
