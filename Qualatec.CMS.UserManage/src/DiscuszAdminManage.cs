/*
 * Connects the CMS admin-user interface to forum accounts. The current admin is found by reading a
 * "userid" value from the "dnt" request cookie and fetching that user through a DiscuzSession
 * built from the constant key, secret and base address. GetCurrentInfo carries this path, and
 * CheckLogin, getUserBaseInfo and both CheckUserPermission overloads rely on it, so each of these
 * calls makes a fresh remote lookup. Login and logout pages are reached by redirecting the browser
 * to the forum. The permission-tree, save, delete and listing members return fixed values and use
 * no store.
 */
using System;
using System.Collections.Generic;
using Qualatec.CMS.Plugin;
using System.Web;
using Discuz.Toolkit;
using static Qualatec.CMS.Plugin.PermissionKeys;

namespace Qualatec.CMS.UserManage
{
    /// <summary>
    /// 后台用户管理
    /// </summary>
    public class DiscuszAdminManage : IAdminUser
    {
        /// <summary>
        /// 管理员级别类型
        /// </summary>
        private const string mstrAdministratorship = "Administratorship";
        /// <summary>
        /// 管理员所有权限的缓存key
        /// </summary>
        private const string mstrAllPermissionCahceKey = "AllPermissionCahceKey";
        /// <summary>
        /// 配置参数
        /// </summary>
        private const string mstrApi = "YOUR_API_KEY";
        /// <summary>
        /// These API credentials and the base address are passed to every DiscuzSession created in
        /// this class.
        /// </summary>
        private const string mstrSecret = "YOUR_API_SECRET";
        private const string mstrUrl = "http://bbs.example/";
        /// <summary>
        /// This is the logout redirect target, and the user key travels in its query string.
        /// </summary>
        private const string mstrLoginout = "http://bbs.example/logout.aspx?userkey=YOUR_USER_KEY";
        /// <summary>
        /// CheckLogin sends any visitor whose user cannot be resolved to this address, whose
        /// referer parameter names the CMS address.
        /// </summary>
        private const string mstrRedirectLogin = "http://bbs.example/login.aspx?referer=http://cms.example/cms/";

        /// <summary>
        /// 管理员登录
        /// </summary>
        /// <param name="strUserName"></param>
        /// <param name="strPassword"></param>
        /// <returns></returns>
        public bool AdminLogin(string strUserName, string strPassword)
        {
            // Returns false for every name and password.
            return false;
        }

        /// <summary>
        /// 检查管理员登录
        /// </summary>
        /// <returns></returns>
        public bool CheckLogin()
        {
            // A missing cookie, a non-numeric userid or an unknown user all produce null here, and
            // each one leads to the redirect.
            if (GetCurrentInfo() == null)
            {
                // Response.Redirect with a single argument ends the response by default, so the
                // return below is normally not reached during a live request.
                HttpContext.Current.Response.Redirect(mstrRedirectLogin);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 获取登陆的管理员的信息
        /// </summary>
        /// <returns></returns>
        public object getUserBaseInfo()
        {
            // Returns the same object as GetCurrentInfo, typed as object.
            return GetCurrentInfo();
        }

        /// <summary>
        /// 通过UserId获取管理员名
        /// </summary>
        /// <param name="intUserID"></param>
        /// <returns></returns>
        public string GetAdminNameById(int intUserID)
        {
            // Creates a new session on each call and returns null instead of a name when
            // GetUserInfo finds no user.
            DiscuzSession oSession = new DiscuzSession(mstrApi, mstrSecret, mstrUrl);
            User ouser = oSession.GetUserInfo(intUserID);
            if (ouser == null)
            {
                return null;
            }
            return ouser.UserName;
        }

        /// <summary>
        /// 获取管理员的基本信息（AdminUserInfo）
        /// </summary>
        /// <param name="intid">UserID</param>
        /// <returns></returns>
        public object getUserBaseInfo(int intid)
        {
            // Builds the same AdminUserInfo shape as GetCurrentInfo, but for any id the caller
            // passes instead of the cookie's user.
            DiscuzSession oSession = new DiscuzSession(mstrApi, mstrSecret, mstrUrl);
            User ouser = oSession.GetUserInfo(intid);
            if (ouser == null)
            {
                return null;
            }
            AdminUserInfo ouserinfo=new AdminUserInfo ();
            // The forum user has a single name, so it fills both the login name and the display
            // name.
            ouserinfo.LogName=ouser.UserName ;
            ouserinfo.Name=ouser.UserName ;
            // UserBaseId is set to the forum's admin id, not to the user id passed in, and the
            // permission checks below test it.
            ouserinfo.UserBaseId =ouser.Adminid.Value ;
            return ouserinfo;
        }

        /// <summary>
        /// 检查当前登录用户是否拥有某个权限
        /// </summary>
        /// <param name="oPermissionKeys"></param>
        /// <returns></returns>
        public bool CheckUserPermission(PermissionEnum oPermissionKeys)
        {
            // Only a resolved user and a positive admin id decide the result, so every key gets
            // the same answer for a given user: admin id 1 passes and 0 fails.
            AdminUserInfo oInfo = GetCurrentInfo();
            return oInfo != null && oInfo.UserBaseId > 0;
        }

        /// <summary>
        /// 检查当前登录用户是否拥有某个权限
        /// </summary>
        /// <param name="strPermissionKeywords"></param>
        /// <returns></returns>
        public bool CheckUserPermission(string strPermissionKeywords)
        {
            // Follows the same rule as the enum overload, and the keyword string does not change
            // the result.
            AdminUserInfo oInfo = GetCurrentInfo();
            return oInfo != null && oInfo.UserBaseId > 0;
        }

        /// <summary>
        /// 用户登出
        /// </summary>
        public void LoginOut()
        {
           
            // Sends the browser to the forum's logout page and clears no local state.
            HttpContext.Current.Response.Redirect(mstrLoginout);
        }

        /// <summary>
        /// 通过父权限ID获取子权限列表
        /// </summary>
        /// <param name="intParentid"></param>
        /// <returns></returns>
        public List<Object> GetPermissionListByParentId(int intParentid)
        {
            // Returns a new empty list for any parent id.
            List<Object> oList = new List<object>();
            return oList;
        }

        /// <summary>
        /// 添加权限节点
        /// </summary>
        /// <param name="intNodeId"></param>
        /// <returns></returns>
        public bool AddPermissionByNodeId(int intNodeId)
        {
            return true;
        }

        /// <summary>
        /// 获取当前用户设置权限的导航条的ID
        /// </summary>
        /// <returns></returns>
        public string GetEnabledNodeIds()
        {
            // Returns the fixed string "all" whatever user is logged in.
            return "all";
        }

        /// <summary>
        /// 保存用户实体信息
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool SaveUserInfo(object obj)
        {
            // Reports success without storing anything, and DeleteUserInfoById below does the same
            // for deletes.
            return true;
        }

        /// <summary>
        /// 删除管理员信息
        /// </summary>
        /// <param name="intUserID"></param>
        /// <returns></returns>
        public bool DeleteUserInfoById(int intUserID)
        {
            return true;
        }

        /// <summary>
        /// 通过查询条件，获取业务内容列表，按发表次数排倒序
        /// </summary>
        /// <param name="topn"></param>
        /// <param name="condition"></param>
        /// <param name="orderby"></param>
        /// <returns></returns>
        public List<object> GetListByConditionForRealPubCount(int topn, string condition, string orderby)
        {
            // This listing method and the one below return new empty lists whatever the top count,
            // condition or ordering.
            List<object> oList = new List<object>();
            return oList;
        }

        /// <summary>
        /// 通过查询条件获取用户列表
        /// </summary>
        /// <param name="topn"></param>
        /// <param name="condition"></param>
        /// <param name="orderby"></param>
        /// <returns></returns>
        public List<object> GetUserListByCondition(int topn, string condition, string orderby)
        {
            List<object> oList = new List<object>();
            return oList;
        }

        #region 自定义方法
        /// <summary>
        /// 取得当前COOKIE
        /// </summary>
        /// <returns></returns>
        public static HttpCookie GetCurrentCookie()
        {
            // This must run inside an HTTP request, because HttpContext.Current is dereferenced
            // directly.
            HttpContext context = HttpContext.Current;
            // The result is null when the browser sent no "dnt" cookie, and GetCurrentInfo checks
            // for that.
            HttpCookie c = context.Request.Cookies["dnt"];
            return c;
        }
        /// <summary>
        /// 查询当前管理员登陆信息
        /// </summary>
        /// <returns></returns>
        public static AdminUserInfo GetCurrentInfo()
        {
            HttpCookie cookies = GetCurrentCookie();
            if(cookies ==null)
            {
                return null;
            }
            int uid;
            // TryParse fails on a missing or non-numeric value such as null or "abc", which counts
            // as not logged in rather than as an error.
            if (!Int32.TryParse(cookies.Values["userid"], out uid))
            {
                return null;
            }
            DiscuzSession oSession = new DiscuzSession(mstrApi, mstrSecret, mstrUrl);
            // Makes one remote lookup per call, and results are not kept between calls.
            User ouser = oSession.GetUserInfo(uid);
            if (ouser == null)
            {
                return null;
            }
            AdminUserInfo ouserinfo = new AdminUserInfo();
            ouserinfo.LogName = ouser.UserName;
            ouserinfo.Name = ouser.UserName;
            ouserinfo.UserBaseId = ouser.Adminid.Value;
            return ouserinfo;
        }
        #endregion
    }
}
