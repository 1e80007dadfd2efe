/*
 * Declares the contract for administrator accounts and sessions. It covers logging in and out and
 * checking the current login. It checks per-action permissions, either by
 * PermissionKeys.PermissionEnum value or by keyword string. It reads user info for the current
 * user or by id, saves and deletes users, and lists permissions and users with top-n, condition
 * and order-by arguments. Most results are typed as object or List<object>, so callers cast them
 * to whatever the implementation returns.
 */
using System.Collections.Generic;
using Qualatec.CMS.Model;
using Qualatec.CMS.ComSqlDAL;
namespace Qualatec.CMS.Plugin
{
    public interface IAdminUser
    {
        /// <summary>
        /// 管理员登陆
        /// </summary>
        /// <returns></returns>
        bool AdminLogin(string strUserName, string strPassword);
        /// <summary>
        /// 检查管理员登陆状态
        /// </summary>
        /// <returns></returns>
        bool CheckLogin();
        /// <summary>
        /// 获得管理员的基本信息
        /// </summary>
        /// <returns></returns>
        object getUserBaseInfo();
        string GetAdminNameById(int intUserName);
        /// <summary>
        /// 获得一个用户的基本信息
        /// </summary>
        /// <returns></returns>
        object getUserBaseInfo(int intid);
        /// <summary>
        /// 检查用户操作权限
        /// </summary>
        /// <returns></returns>
        bool CheckUserPermission(PermissionKeys.PermissionEnum oPermissionKeys);
        /// <summary>
        /// Overload of the permission check that takes keywords as a string instead of an enum
        /// value.
        /// </summary>
        bool CheckUserPermission(string strPermissionKeywords);
        /// <summary>
        /// 退出
        /// </summary>
        void LoginOut();
        List<object> GetPermissionListByParentId(int intParentid);
        string GetEnabledNodeIds();
        bool SaveUserInfo(object obj);
        bool DeleteUserInfoById(int intUserID);
        List<object> GetListByConditionForRealPubCount(int topn, string condition, string orderby);
        List<object> GetUserListByCondition(int topn, string condition, string orderby);
        bool AddPermissionByNodeId(int intNodeId);
    }
}
