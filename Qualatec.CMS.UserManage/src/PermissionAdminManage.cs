/*
 * Implements IAdminUser for the CMS back office: it logs administrators in, keeps the logged-in
 * AdminUserInfo in session with a cookie as fallback, and answers permission questions. Login
 * looks the user up by LogName through AdminUserManage and compares MD5 hashes. On a match it
 * stores the user in session and writes a cookie holding the user id and the DES-encoded password
 * hash. GetCurrentInfo reads the session first; when the session is empty or unavailable, it
 * rebuilds the user from the cookie by reloading the row and matching the hash. Permission checks
 * look for "|id|" tokens in PermissionIds, resolving keys to ids through a cached list of all
 * UserPermissionInfo rows.
 */
using System;
using System.Collections.Generic;
using Qualatec.CMS.Plugin;
using Qualatec.Base;
using Qualatec.Base.Common;
using Qualatec.CMS.Business;

namespace Qualatec.CMS.UserManage
{
    /// <summary>
    /// 权限管理器
    /// </summary>
    public class PermissionAdminManage : IAdminUser
    {
        /// <summary>
        /// Session key for the logged-in AdminUserInfo; SaveCurrentInfo writes it and
        /// GetCurrentInfo reads it.
        /// </summary>
        private const string mstrAdministratorship = "Administratorship";
        private AdminUserManage mAdminUserManage = new AdminUserManage();

        #region IAdminUser 成员
        /// <summary>
        /// 管理员登录
        /// </summary>
        /// <param name="strUserName">登录用户名</param>
        /// <param name="strPassword">登录密码</param>
        /// <returns>true或false</returns>
        public bool AdminLogin(string strUserName, string strPassword)
        {
            // The user name goes through Utils.ChkSQL before it is quoted into the raw SQL
            // condition below. The password is trimmed and hashed so it can be compared with the
            // stored LogPWD hash.
            strUserName=Utils.ChkSQL(strUserName.Trim());
            strPassword=MD5.MD5Normal(strPassword.Trim());
			// topn 1 and the leading " and " fit GetListByCondition's WHERE 1=1 form; only the
			// first match is checked.
			List<AdminUserInfo> mList = mAdminUserManage.GetListByCondition(1, " and  [LogName]='" + strUserName + "'", "");
			if (mList != null && mList.Count > 0 && mList[0].LogPWD == strPassword)
            {
				// On success the session receives the user first, then LastLogTime is stamped and
				// saved. Finally a cookie is written from that user, so a later request without a
				// session can still be recognised.
				SaveCurrentInfo(mList[0]);
				AdminUserInfo mUserInfo = mList[0];
				mUserInfo.LastLogTime = DateTime.Now;
				mAdminUserManage.Save(mUserInfo);
				SaveUserInfoToCookie(mUserInfo);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否登录
        /// </summary>
        public bool CheckLogin()
        {
            // A null result also fails the is-check, so a missing user or any non-AdminUserInfo
            // counts as not logged in. Each getUserBaseInfo call may read the cookie and query the
            // database.
            if (this.getUserBaseInfo() == null || !(this.getUserBaseInfo() is AdminUserInfo))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion

        /// <summary>
        /// 获取Session里的管理员信息
        /// </summary>
        public object getUserBaseInfo()
        {
            return this.GetCurrentInfo();

        }

        /// <summary>
        /// 根据用户Id获取AdminName
        /// </summary>
        /// <param name="intUserId"></param>
        /// <returns></returns>
        public string GetAdminNameById(int intUserId)
        {
            // Returns an empty string when no row has that id.
            AdminUserInfo mAdminUserInfo = getUserBaseInfo(intUserId) as AdminUserInfo;
            if (mAdminUserInfo != null)
            {
                return mAdminUserInfo.Name;
            }
            return "";
        }

        /// <summary>
        /// 根据管理员编号获取管理对象
        /// </summary>
        public object getUserBaseInfo(int intUserId)
        {
          
            return mAdminUserManage.GetInfoById(intUserId);
        }

        /// <summary>
        /// 获取物件信息资料
        /// </summary>
        /// <returns></returns>
        public object GetCurrentInfo()
        {

            try
            {
                // Reading Session.Count is a probe: when session state is unavailable for the
                // request, the access throws and the cookie alone decides who is logged in.
                int i = System.Web.HttpContext.Current.Session.Count;
            }
            catch 
            {
                return GetUserInfoByCookie();
            }
            // A session entry wins. Otherwise the cookie is tried, which returns null unless its
            // id and password hash match a stored user.
            return System.Web.HttpContext.Current.Session[mstrAdministratorship] != null ? System.Web.HttpContext.Current.Session[mstrAdministratorship] : GetUserInfoByCookie();
        }

        /// <summary>
        /// 保存实例
        /// </summary>
        /// <param name="obj"></param>
        public void SaveCurrentInfo(object obj)
        {
            System.Web.HttpContext.Current.Session[mstrAdministratorship] = obj;
            // Session timeout is in minutes, so the session ends after 20 idle minutes.
            System.Web.HttpContext.Current.Session.Timeout = 20;
        }

        /// <summary>
        /// 退出登录
        /// </summary>
        public void LoginOut()
        {
            // Both the session and the cookie are cleared; clearing only the session would let
            // GetCurrentInfo log the user straight back in from the cookie.
            System.Web.HttpContext.Current.Session.Abandon();
            this.RemoveCookie();
        }

        /// <summary>
        /// 根据KEY判断是否拥有权限
        /// </summary>
        /// <param name="oPermissionKeys"></param>
        /// <returns></returns>
        public bool CheckUserPermission(PermissionKeys.PermissionEnum oPermissionKeys)
        {
            AdminUserInfo mAdminUserInfo = this.GetCurrentInfo() as AdminUserInfo;
            if (mAdminUserInfo == null)
                mAdminUserInfo = new AdminUserInfo();
            // NullKey needs no right, and a PermissionIds of "all", in any case and ignoring
            // surrounding spaces, grants every key.
            if (oPermissionKeys == PermissionKeys.PermissionEnum.NullKey || mAdminUserInfo.PermissionIds.Trim().ToLower() == "all")
            {
                return true;
            }

            //Key Int List
            List<UserPermissionInfo> mListUserPermissionInfoId = GetAllPermissionInfo();
            // With no permission rows to map keys to ids, nothing other than "all" or NullKey can
            // be granted.
            if (mListUserPermissionInfoId == null || mListUserPermissionInfoId.Count <= 0)
            {
                return false;
            }

            return CheckIsHavePermission(oPermissionKeys, mAdminUserInfo, mListUserPermissionInfoId);

        }

        /// <summary>
        /// 根据Key名称判断是否拥有此权限
        /// </summary>
        /// <param name="oPermissionKey"></param>
        /// <returns></returns>
        public bool CheckUserPermission(string oPermissionKey)
        {
            List<UserPermissionInfo> mListUserPermissionInfoList = this.GetAllPermissionInfo();
            AdminUserInfo mAdminUserInfo = this.GetCurrentInfo() as AdminUserInfo;
            // Unlike the enum overload, this one matches the key name exactly, needs a logged-in
            // user and skips the prefix rules of CheckIsHavePermission; an unknown key name is
            // denied.
            UserPermissionInfo mCurrentPermissionInfo = mListUserPermissionInfoList.Find(delegate(UserPermissionInfo TempObj) { return TempObj.KeyWord == oPermissionKey; });
            // Ids are delimited by '|'. With PermissionIds "|3|17|", right 17 matches "|17|", but
            // right 7 does not, because "|7|" is not a substring.
            if (mAdminUserInfo != null && mCurrentPermissionInfo != null
                && (mAdminUserInfo.PermissionIds.Trim().ToLower() == "all" || mAdminUserInfo.PermissionIds.Contains("|" + mCurrentPermissionInfo.UserRightCodeId + "|")))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 根据key值判断是否拥有权限
        /// </summary>
        /// <param name="oPermissionKeys"></param>
        /// <param name="oAdminUserInfo"></param>
        /// <returns></returns>
        public bool CheckIsHavePermission(PermissionKeys.PermissionEnum oPermissionKeys, AdminUserInfo oAdminUserInfo, List<UserPermissionInfo> oList)
        {
            // The enum is turned into its key name, and the text before the first '_' selects the
            // rule below; a key such as Node_X selects the Node case.
            string strPermissionKeyName = PermissionKeys.GetPermissionKey(oPermissionKeys);
            //本权限
            UserPermissionInfo mCurrentUserPermissionInfo = oList.Find(delegate(UserPermissionInfo TempObj) { return TempObj.KeyWord == strPermissionKeyName; });
            switch (strPermissionKeyName.Trim().Split('_')[0])
            {
                // Node keys are granted by the NodeContent_all or NodeContent_Node right; the
                // key's own right is not consulted.
                case "Node":
                    //权限的特殊性
                    foreach (UserPermissionInfo mUserPermissionInfo in oList.FindAll(delegate(UserPermissionInfo TempObj) { return TempObj.KeyWord == "NodeContent_all" || TempObj.KeyWord == "NodeContent_Node"; }))
                    {
                        if (oAdminUserInfo.PermissionIds.Contains("|" + mUserPermissionInfo.UserRightCodeId.ToString() + "|"))
                        {
                            return true;
                        }
                    }
                    return false;
                // Content keys likewise accept only the NodeContent_all or NodeContent_Content
                // right.
                case "Content":
                    foreach (UserPermissionInfo mUserPermissionInfo in oList.FindAll(delegate(UserPermissionInfo TempObj) { return TempObj.KeyWord == "NodeContent_all" || TempObj.KeyWord == "NodeContent_Content"; }))
                    {
                        if (oAdminUserInfo.PermissionIds.Contains("|" + mUserPermissionInfo.UserRightCodeId.ToString() + "|"))
                        {
                            return true;
                        }
                    }
                    return false;
                // A SystemManage key that has its own row is granted by that right or by
                // SystemManage_All. A key with no row falls back to SystemManage_All or
                // SystemManage_Other.
                case "SystemManage":
                    if (mCurrentUserPermissionInfo != null)
                    {
                        if (oAdminUserInfo.PermissionIds.Contains("|" + mCurrentUserPermissionInfo.UserRightCodeId + "|"))
                        {
                            return true;
                        }
                        mCurrentUserPermissionInfo = oList.Find(delegate(UserPermissionInfo TempObj) { return TempObj.KeyWord == PermissionKeys.GetPermissionKey(PermissionKeys.PermissionEnum.SystemManage_All); });
                        if (mCurrentUserPermissionInfo != null && oAdminUserInfo.PermissionIds.Contains("|" + mCurrentUserPermissionInfo.UserRightCodeId + "|"))
                        {
                            return true;
                        }
                        return false;
                    }
                    else
                    {
                        string strAllKey = PermissionKeys.GetPermissionKey(PermissionKeys.PermissionEnum.SystemManage_All);
                        string strOtherKey = PermissionKeys.GetPermissionKey(PermissionKeys.PermissionEnum.SystemManage_Other);
                        foreach (UserPermissionInfo mUserPermissionInfo in oList.FindAll(delegate(UserPermissionInfo TempObj) { return TempObj.KeyWord == strAllKey || TempObj.KeyWord == strOtherKey; }))
                        {
                            if (oAdminUserInfo.PermissionIds.Contains("|" + mUserPermissionInfo.UserRightCodeId + "|"))
                            {
                                return true;
                            }
                        }
                        return false;
                    }
                    
                // A Plugin key is granted by its own right or by Plugin_All; when the key has no
                // row, only Plugin_All can grant it.
                case "Plugin":
                    if (mCurrentUserPermissionInfo == null)
                    {
                        UserPermissionInfo mAllPermissionPlugin = oList.Find(delegate(UserPermissionInfo TempObj) { return TempObj.KeyWord == PermissionKeys.GetPermissionKey(PermissionKeys.PermissionEnum.Plugin_All); });
                        if (mAllPermissionPlugin != null && oAdminUserInfo.PermissionIds.Contains("|" + mAllPermissionPlugin.UserRightCodeId + "|"))
                        {
                            return true;
                        }
                        return false;
                    }
                    if (oAdminUserInfo.PermissionIds.Contains("|" + mCurrentUserPermissionInfo.UserRightCodeId + "|"))
                    {
                        return true;

                    }
                    mCurrentUserPermissionInfo = oList.Find(delegate(UserPermissionInfo TempObj) { return TempObj.KeyWord == PermissionKeys.GetPermissionKey(PermissionKeys.PermissionEnum.Plugin_All); });
                    if (mCurrentUserPermissionInfo != null && oAdminUserInfo.PermissionIds.Contains("|" + mCurrentUserPermissionInfo.UserRightCodeId + "|"))
                    {
                        return true;
                    }
                    return false;
                default:
                    // A page's own key (no Node_/Content_/SystemManage_/Plugin_ prefix) is granted by its own right.
                    return mCurrentUserPermissionInfo != null && oAdminUserInfo.PermissionIds.Contains("|" + mCurrentUserPermissionInfo.UserRightCodeId + "|");
            }
        }

        /// <summary>
        /// 获取所有权限
        /// </summary>
        /// <returns></returns>
        public List<UserPermissionInfo> GetAllPermissionInfo()
        {
            // The full permission list is cached under mstrAllPermissionCahceKey, with 600 passed
            // to CacheHelper as its lifetime. On a cache miss the loader reads every row: topn 0,
            // no condition, default order.
            return CacheHelper.GetByICache<List<UserPermissionInfo>>(mstrAllPermissionCahceKey, 600, ICacheAccess.GetInstance(), () =>
            {
                return new UserPermissionManage().GetListByCondition(0, "", "");
            });
        }

        const string mstrAllPermissionCahceKey = "AllPermissionCahceKey";

        /// <summary>
        /// 根据父权限得到子权限
        /// </summary>
        /// <param name="intParentid">父权限编号</param>
        /// <returns>权限信息对象列表</returns>
        public List<object> GetPermissionListByParentId(int intParentid)
        {
            List<object> mAllUserPermissionInfoList = new List<object>();
            // Children are filtered from the cached list rather than queried, then returned as
            // List<object>.
            foreach (UserPermissionInfo mUserPermissionInfo in GetAllPermissionInfo().FindAll(delegate(UserPermissionInfo TempObj) { return TempObj.ParentId == intParentid; }))
            {
                mAllUserPermissionInfoList.Add(mUserPermissionInfo);
            }

            return mAllUserPermissionInfoList;
        }

        /// <summary>
        /// 获取管理员可以管理的节点Id集合(字符串)
        /// </summary>
        /// <returns>节点Id集合(字符串)</returns>
        public string GetEnabledNodeIds()
        {
            AdminUserInfo mAdminUserInfo = getUserBaseInfo() as AdminUserInfo;
            // No logged-in user, or empty NodeIds, yields "0", a single id that still forms a
            // valid comma list.
            if (mAdminUserInfo == null || TypeHelper.IsEmpty(mAdminUserInfo.NodeIds))
                return "0";
            else
            {
                // Turns the '|'-delimited list into a comma list: "|3|5|" becomes ",3,5,", then
                // "3,5" once the edge commas are removed. A value of "all" comes back as "all".
                string mstrNodeIds = mAdminUserInfo.NodeIds.Replace("|", ",").Trim();
                if (mstrNodeIds.StartsWith(","))
                {
                    mstrNodeIds = mstrNodeIds.Substring(1);
                }
                if (mstrNodeIds.EndsWith(","))
                {
                    mstrNodeIds = mstrNodeIds.Remove(mstrNodeIds.Length - 1);
                }

                return mstrNodeIds.Trim().ToLower();
            }
        }

        /// <summary>
        /// 保存用户信息并更新缓存
        /// </summary>
        /// <param name="obj"></param>
        public bool SaveUserInfo(object obj)
        {
            if (new AdminUserManage().Save(obj as AdminUserInfo) == EnumSubmitResult.Success)
            {
                object mAdminUserBaseInfo = getUserBaseInfo();
                //判断是否已过登录状态
                if (mAdminUserBaseInfo != null && mAdminUserBaseInfo is AdminUserInfo && (mAdminUserBaseInfo as AdminUserInfo).UserBaseId == (obj as AdminUserInfo).UserBaseId)
                {
                    SaveCurrentInfo(obj as AdminUserInfo);//更新管理员信息 
                    SaveUserInfoToCookie(obj as AdminUserInfo);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 删除用户信息并更新缓存
        /// </summary>
        /// <param name="intUserID">用户编号</param>
        public bool DeleteUserInfoById(int intUserID)
        {
            // Deleting a user leaves the session and cookie untouched.
            return new AdminUserManage().DeleteInfoById(intUserID) == EnumSubmitResult.Success;
        }

        /// <summary>
        /// 根据条件获取发布总数最多的
        /// </summary>
        /// <param name="topn">前N个，如果是0者为全部</param>
        /// <param name="condition">自定义查询条件</param>
        /// <param name="orderby">自定义排序方法，如果为空则按默认排序</param>
        /// <returns></returns>
        public List<object> GetListByConditionForRealPubCount(int topn, string condition, string orderby)
        {
            return new AdminUserManage().GetListByConditionForRealPubCount(topn, condition, orderby);
        }

        /// <summary>
        /// 根据条件获取管理员对象列表
        /// </summary>
        /// <param name="topn">前N个，如果是0者为全部</param>
        /// <param name="condition">自定义查询条件</param>
        /// <param name="orderby">自定义排序方法，如果为空则按默认排序</param>
        /// <returns></returns>
        public List<object> GetUserListByCondition(int topn, string condition, string orderby)
        {
            List<object> mUserList = new List<object>();
            // Each AdminUserInfo is copied into a List<object> in the same order.
            foreach (AdminUserInfo mUserInfo in new AdminUserManage().GetListByCondition(topn, condition, orderby))
            {
                mUserList.Add(mUserInfo);
            }
            return mUserList;
        }


        /// <summary>
        /// 根据NodeId给当前登录用户增加权限
        /// </summary>
        /// <param name="intNodeId"></param>
        /// <returns></returns>
        public bool AddPermissionByNodeId(int intNodeId)
        {
            if (intNodeId <= 0)
            {
                return false;
            }
            AdminUserInfo mAdminUserInfo = this.GetCurrentInfo() as AdminUserInfo;
            if (mAdminUserInfo == null)
                return false;
            // A user whose NodeIds is "all" already reaches every node, so nothing is saved.
            if (mAdminUserInfo.NodeIds.Trim().ToLower() == "all")
                return true;
            // Appends "|id|" and keeps the delimiter form: "|3|" plus node 9 gives "|3|9|", and an
            // empty NodeIds gives "|9|". The id is appended even if it is already present.
            mAdminUserInfo.NodeIds+=(mAdminUserInfo.NodeIds.Trim().EndsWith("|")?"": "|") + intNodeId+"|";

            // SaveUserInfo persists the change and, because this is the logged-in user, also
            // refreshes the session and cookie.
            return this.SaveUserInfo(mAdminUserInfo);
        }

        #region Cookies
        static string SiteCMSCookiesName
        {
            get { return "SiteCMS"; }
        }

        /// <summary>
        /// Key used by both DES Encode and Decode; both must use the same value, or existing
        /// cookies stop decoding.
        /// </summary>
        static string SiteCMSDesKey
        {
            get { return "YOUR_DES_KEY"; }
        }

        /// <summary>
        /// 用户ID的值
        /// </summary>
        static string UserIDCookieFlag
        {
            // Sub-key names inside the cookie are MD5 hashes of fixed strings, recomputed on every
            // access; the writer and the readers must use these same properties.
            get { return MD5.MD5Normal("SiteCMSUserID"); }
        }

        /// <summary>
        /// 用户密码的值
        /// </summary>
        static string UserPasswordCookieFlag
        {
            get { return MD5.MD5Normal("SiteCMSUserPassword"); }
        }
       
        /// <summary>
        /// 创建Cookies
        /// </summary>
        /// <param name="userid">用户ID</param>
        /// <param name="paswd">密码</param>
        public static void CerateCookies(int userid, string paswd)
        {
            CerateCookies(userid, paswd, DateTime.Now.AddMinutes(20));
        }

        /// <summary>
        /// 创建Cookies
        /// </summary>
        /// <param name="userid">用户ID</param>
        /// <param name="paswd">密码</param>
        public static void CerateCookies(int userid, string paswd, DateTime expires)
        {
            System.Web.HttpCookie myCookie = new System.Web.HttpCookie(SiteCMSCookiesName);

            myCookie.Values[UserIDCookieFlag] = userid.ToString();
            // The password value is DES-encoded with SiteCMSDesKey and then URL-encoded;
            // GetAdminCookieUserPwd undoes these steps in reverse order.
            myCookie.Values[UserPasswordCookieFlag] = Utils.UrlEncode(VS.Tools.Encryption.DES.Encode(paswd, SiteCMSDesKey));
             // Domain is set to the request host only when the host contains a dot, so a host such
             // as localhost gets a host-only cookie.
             if(System.Web.HttpContext.Current.Request.Url.Host.Contains("."))
               myCookie .Domain= System.Web.HttpContext.Current.Request.Url.Host;
            // Path "/" sends the cookie with every request on the site. RemoveCookie repeats the
            // same domain and path, so its expired copy replaces this cookie.
            myCookie.Path = "/";
            System.Web.HttpContext.Current.Response.AppendCookie(myCookie);
            myCookie= GetAdminCookie();
        }

        /// <summary>
        /// 得到Cookie
        /// </summary>
        /// <returns></returns>
        public static System.Web.HttpCookie GetAdminCookie()
        {
            System.Web.HttpCookie myCookie = System.Web.HttpContext.Current.Request.Cookies[SiteCMSCookiesName];
            // A cookie missing either sub-value is treated as absent, so callers get null rather
            // than a half-filled cookie.
            return (myCookie != null && myCookie[UserIDCookieFlag] != null && myCookie[UserPasswordCookieFlag] != null) ? myCookie : null;
        }

        /// <summary>
        /// 获取用户ID
        /// </summary>
        /// <param name="hcCookie">Cookies对象</param>
        /// <returns>用户ID</returns>
        public static string GetAdminCookieUserID(System.Web.HttpCookie hcCookie)
        {
            if (hcCookie == null)
                return "";

            // Returns the id as text; GetUserInfoByCookie parses it and uses 0 when parsing fails.
            return hcCookie.Values[UserIDCookieFlag].ToString();
        }

        /// <summary>
        /// 获取用户密码
        /// </summary>
        /// <param name="hcCookie">Cookies对象</param>
        /// <returns>用户密码</returns>
        public string  GetAdminCookieUserPwd(System.Web.HttpCookie hcCookie)
        {

            if (hcCookie == null)
                return "";
            // URL-decodes first and then DES-decodes, the reverse of CerateCookies. The result is
            // the stored password hash, not the typed password.
            return VS.Tools.Encryption.DES.Decode(System.Web.HttpUtility.UrlDecode(hcCookie.Values[UserPasswordCookieFlag].ToString()), SiteCMSDesKey);
            
        }
        

        /// <summary>
        /// 清除Cookies
        /// </summary>
        public void RemoveCookie()
        {
            System.Web.HttpCookie MyCookie = GetAdminCookie();
            if (MyCookie != null)
            {
                // A browser drops a cookie whose expiry is in the past; the values are also
                // blanked so the response carries no id or hash.
                MyCookie.Expires = System.DateTime.Now.AddDays(-1);
                MyCookie.Values[UserIDCookieFlag] = "0";
                MyCookie.Values[UserPasswordCookieFlag] = "";
                if (System.Web.HttpContext.Current.Request.Url.Host.Contains("."))
                    MyCookie.Domain = System.Web.HttpContext.Current.Request.Url.Host;
                MyCookie.Path = "/";
                System.Web.HttpContext.Current.Response.Cookies.Add(MyCookie);
            }
        }

        /// <summary>
        /// 保存用户对象到cookie
        /// </summary>
        /// <param name="oAdminUserInfo"></param>
        public void SaveUserInfoToCookie(AdminUserInfo oAdminUserInfo)
        {
            // LogPWD is already the MD5 hash, so the cookie never holds the typed password; the
            // expiry passed is two hours ahead.
            CerateCookies(oAdminUserInfo.UserBaseId, oAdminUserInfo.LogPWD, DateTime.Now.AddHours(2));
        }

        /// <summary>
        /// 根据cookie获取user对象
        /// </summary>
        /// <returns></returns>
        public  object GetUserInfoByCookie()
        {
            System.Web.HttpCookie oHttpCookie = GetAdminCookie();
            if (oHttpCookie == null)
                return null;
            int intUserId=0;
            object oUser=null;
            // An unparsable id leaves intUserId at 0, which is looked up like any other id.
            int.TryParse(GetAdminCookieUserID(oHttpCookie),out intUserId);
            oUser = getUserBaseInfo(intUserId);
            // The stored hash must equal the decoded cookie value, so changing a user's password
            // invalidates cookies issued before the change.
            if (oUser != null && oUser is AdminUserInfo && (oUser as AdminUserInfo).LogPWD == GetAdminCookieUserPwd(oHttpCookie))
            {
                return oUser;
            }
            return null;
        }
        #endregion
    }
}
