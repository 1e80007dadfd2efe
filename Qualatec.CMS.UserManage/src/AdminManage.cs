/*
 * Handles administrator login state for the CMS through the ASP.NET session, so each call needs
 * `HttpContext.Current` with session state available. `AdminLogin` looks up one user record by
 * login name and compares its stored password with an MD5 digest of the supplied password. On a
 * match it stores that record in the session and saves a new last-login time. `CheckLogin`,
 * `getUserBaseInfo` and `GetCurrentInfo` later read that same session entry, and `LoginOut`
 * discards it. The cookie helpers write, read and decode an "admincms" cookie that carries a user
 * id and a DES-encoded, URL-encoded password, using one shared key.
 */
using System;
using System.Collections.Generic;
using System.Web;

using Qualatec.Base;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;
using VS.Tools;

namespace Qualatec.CMS.UserManage
{
    public class AdminManage:IAdminUser
    {
        /// <summary>
        /// SaveCurrentInfo writes under this key and GetCurrentInfo reads it, so logged-in state
        /// depends on both using the same name.
        /// </summary>
        private const string mstrAdministratorship = "Administratorship"; //保存管理员的session名称
        private const string strCookiesName = "admincms";//保存在客户端cookies的名称
        /// <summary>
        /// CerateCookies encodes with this key and DecodeCookiePwd decodes with it, so cookies
        /// written under one value will not decode to their password under another.
        /// </summary>
        private const string strCookiesDecodePasswordKey = "CHANGE_ME";//密码解密key，注意每个cookies保存并使用时jiami解密的key要一致

        private UserBaseManage mUserBaseManage = new UserBaseManage();

        public bool AdminLogin(string strUserName, string strPassword)
        {
            //Access SQL 防注入
            strUserName = Utils.ChkSQL(strUserName.Trim());
            // Stored LogPWD values must be MD5Normal digests of the trimmed password, so " abc "
            // and "abc" log in alike; a null name or password throws at Trim.
            strPassword = MD5.MD5Normal(strPassword.Trim());
            // At most one record (topn 1) is requested, so when several rows share a LogName only
            // the first one returned is checked; the condition begins with "and" so it can be
            // appended to an existing WHERE clause.
            List<UserBaseInfo> list = mUserBaseManage.GetListByCondition(1, " and  [LogName]='" + strUserName + "'", "");
            if (list != null && list.Count > 0 && list[0].LogPWD==strPassword)
            {
                SaveCurrentInfo(list[0]);
                UserBaseInfo info = list[0];
                // Local server time, not UTC.
                info.LastLogTime = DateTime.Now;
                mUserBaseManage.Save(info);
                return true;
            }
            else
                return false;
        }

        public bool CheckLogin()
        {
            bool blnResult = true;
            // True only when the session slot holds a UserBaseInfo; an empty slot or an object of
            // any other type counts as logged out.
            blnResult = (getUserBaseInfo() != null && getUserBaseInfo() is UserBaseInfo);
            return blnResult;
        }

        public object getUserBaseInfo()
        {
            return GetCurrentInfo();
        }

        public string GetAdminNameById(int intUserId)
        {
            // The as-cast gives null for a missing record, which makes the result an empty string
            // rather than null.
            UserBaseInfo oUserBaseInfo = getUserBaseInfo(intUserId) as UserBaseInfo;
            if (oUserBaseInfo != null)
                return oUserBaseInfo.Name;
            else
                return "";
        }

        /// <summary>
        /// Reads a stored record by id, unlike the parameterless overload, which returns the
        /// session copy.
        /// </summary>
        public object getUserBaseInfo(int intUserId)
        {
            return mUserBaseManage.GetInfoById(intUserId);
        }

        public object  GetCurrentInfo()
        {
            return System.Web.HttpContext.Current.Session[mstrAdministratorship];
        }

        public void SaveCurrentInfo(object obj)
        {
            System.Web.HttpContext.Current.Session[mstrAdministratorship] = obj;
            // HttpSessionState.Timeout is in minutes, so the session ends after 20 idle minutes,
            // and it is reset on every successful login.
            System.Web.HttpContext.Current.Session.Timeout = 20;
        }

        public bool CheckUserPermission(Qualatec.CMS.Plugin.PermissionKeys.PermissionEnum oPermissionKeys)
        {
            return true;
        }

        public bool CheckUserPermission(string oPermissionKeys)
        {
            return true;
        }

        public void LoginOut()
        {
            // Abandon clears the whole session, including entries stored by other code, and
            // ASP.NET completes it at the end of the current request.
            HttpContext.Current.Session.Abandon();
        }

        public List<object> GetPermissionListByParentId(int intParentid)
        {
            return new List<object>();
        }

        public string GetEnabledNodeIds()
        {
            return "all";
        }

        public bool SaveUserInfo(object obj) 
        {
            // Uses a new UserBaseManage rather than the field; an argument that is not a
            // UserBaseInfo reaches Save as null.
            return new UserBaseManage().Save(obj as UserBaseInfo)== EnumSubmitResult.Success;
        }

        public bool DeleteUserInfoById(int intUserID) {
            return true;
        }

        public List<object> GetListByConditionForRealPubCount(int topn, string condition, string orderby) {
            return new List<object>();
        }

        public List<object> GetUserListByCondition(int topn, string condition, string orderby) {
            return new List<object>();
        }

        public bool AddPermissionByNodeId(int intNodeId) {
            return true;
        }

        #region cookies

        /// <summary>
        /// No Expires is set, so this is a browser-session cookie that is dropped when the browser
        /// closes.
        /// </summary>
        public static void CerateCookies(int userid, string paswd)
        {
            System.Web.HttpCookie cookies = new System.Web.HttpCookie(strCookiesName);
            cookies.Values["userid"] = userid.ToString();
            cookies.Values["password"] = Utils.UrlEncode(VS.Tools.Encryption.DES.Encode(paswd, strCookiesDecodePasswordKey));
            string strDomain = System.Web.HttpContext.Current.Request.Url.Host;
            // A host with two or more dots loses its first label ("a.b.c" becomes "b.c") so
            // sibling subdomains share the cookie; "b.c" or a dotless host stays unchanged,
            // because both IndexOf calls agree.
            if (strDomain.IndexOf('.') != strDomain.LastIndexOf('.'))
                strDomain = strDomain.Substring(strDomain.IndexOf('.') + 1);
            cookies.Domain = strDomain;
            System.Web.HttpContext.Current.Response.AppendCookie(cookies);
        }

        /// <summary>
        /// Same as the overload above, but Expires makes the cookie persist until that time.
        /// </summary>
        public static void CerateCookies(int userid, string paswd, DateTime expires)
        {
            System.Web.HttpCookie cookies = new System.Web.HttpCookie(strCookiesName);
            cookies.Values["userid"] = userid.ToString();
            cookies.Values["password"] = Utils.UrlEncode(VS.Tools.Encryption.DES.Encode(paswd, strCookiesDecodePasswordKey));
            string strDomain = System.Web.HttpContext.Current.Request.Url.Host;
            if (strDomain.IndexOf('.') != strDomain.LastIndexOf('.'))
                strDomain = strDomain.Substring(strDomain.IndexOf('.') + 1);
            cookies.Domain = strDomain;
            cookies.Expires = expires;
            System.Web.HttpContext.Current.Response.AppendCookie(cookies);
        }

        public HttpCookie GetAdminCookie()
        {
            HttpContext context = HttpContext.Current;
            // Null when the request carries no such cookie.
            HttpCookie cookies = context.Request.Cookies[strCookiesName];
            return cookies;
        }

        public string DecodeCookiePwd(HttpCookie hcCookie)
        {
            string strRealPwd = "";
            if (hcCookie != null)
            {
                try
                {
                    // A missing "password" value throws at ToString and is caught, so an empty
                    // result covers a missing cookie, a missing value and any decoding failure
                    // alike.
                    string strPwd = HttpUtility.UrlDecode(hcCookie.Values["password"].ToString());
                    strRealPwd = VS.Tools.Encryption.DES.Decode(strPwd, strCookiesDecodePasswordKey);
                }
                catch
                {
                    return "";
                }
            }
            else
            {
                return "";
            }

            return strRealPwd;
        }
        #endregion
    }
}
