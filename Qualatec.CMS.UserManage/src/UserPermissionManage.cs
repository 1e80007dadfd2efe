using System.Collections.Generic;
using Qualatec.Base;

namespace Qualatec.CMS.UserManage
{
	/// <summary>
	/// UserPermissionInfo 的业务逻辑实现类。
	/// 执行关于 UserPermissionInfo 操作的业务逻辑。
	/// </summary>
	public class UserPermissionManage
	{
        /// <summary>
        /// A new DAL instance is created per manager, and all calls delegate to it unchanged.
        /// </summary>
        private UserPermissionDAL mDal;
		/// <summary>
		/// 构造方法
		/// </summary>
		public UserPermissionManage()
		{
		    mDal=new UserPermissionDAL();
		}
		
		/// <summary>
		/// 保存用户权限表 
		/// </summary> 
        /// <param name="info"></param> 
        /// <returns></returns> 
		public EnumSubmitResult Save(UserPermissionInfo info)
		{
            return mDal.Save(info);
        }

        /// <summary>
        /// 获取用户权限表 
        /// </summary> 
        /// <param name="id"></param> 
        /// <returns></returns> 
		public UserPermissionInfo GetInfoById(int id)
		{
            return mDal.GetInfoById(id);
		}

        /// <summary>
        /// 删除用户权限表 
        /// </summary> 
        /// <param name="id">ID</param>
        /// <returns>EnumResult.Success 成功</returns>
		public EnumSubmitResult DeleteInfoById(int id)
		{
		    // A single id is turned into text and sent through the batch delete, so single and
		    // batch removal share one code path.
		    return mDal.DeleteInfoByIds(id.ToString());
		}

		
		/// <summary>
		/// ids is passed through as-is, as a comma-separated list of ids.
		/// </summary>
		public EnumSubmitResult DeleteInfoByIds(string ids)
		{
			return mDal.DeleteInfoByIds(ids);
		}

		/// <summary>
		/// 根据条件查询用户权限表列表 
		/// </summary>
		/// <param name="topn">前N个，如果是0者为全部</param>
		/// <param name="condition">自定义查询条件</param>
		/// <param name="orderby">自定义排序方法，如果为空则按默认排序</param>
		/// <returns></returns>
		public List<UserPermissionInfo> GetListByCondition(int topn, string condition,string orderby)
		{
		    return mDal.GetListByCondition(topn,condition,orderby);
		}

	    /// <summary>
        /// 根据分页存储过程查询用户权限表 
        /// </summary> 
        /// <param name="pageNumber">页码</param> 
        /// <param name="pageSize">每页大小</param> 
        /// <param name="condition">自定义查询条件</param> 
        /// <param name="orderby">自定义排序方法</param>
        /// <param name="recordCount">返回记录条数</param> 
        /// <returns></returns> 
		public  List<UserPermissionInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby,out int recordCount)
		{
		    // recordCount is filled by the DAL along with the page of results.
		    return mDal.GetListByPager(pageNumber,pageSize, condition,  orderby, out recordCount);
		}


	}
}
