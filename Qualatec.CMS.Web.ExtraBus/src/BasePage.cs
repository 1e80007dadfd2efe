/*
 * Base page for the CMS front-end pages. Its field initializers capture the request URL, a cache
 * key derived from it, the cache switch from SYSConfig and a cache instance, and subclasses share
 * all of these. Subclasses call ExecutePageURLCahche in OnPreInit to replay a cached page, and
 * later save their rendered HTML under mCacheKey. Unhandled page errors are written to the log
 * store in OnError.
 */
using System;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;


namespace Qualatec.CMS.Web.ExtraBus
{
    /// <summary>
    /// CMS页面基类
    /// </summary>
    public  class BasePage : System.Web.UI.Page
    {
        protected  string mCurrentUrl=RequestHelper.GetCurrentUrl();

        /// <summary>
        /// Built from the same URL as mCurrentUrl, so each URL reads and writes its own cache
        /// entry.
        /// </summary>
        protected  string mCacheKey=CacheKeys.Get_Dynamic(RequestHelper.GetCurrentUrl());

        protected  bool mBlnEnableCache=SYSConfig.CacheEnable;

        /// <summary>
        /// Lifetime passed to every cache save: 3 * 60 = 180 seconds.
        /// </summary>
        protected const double mCacheSeconds = 3 * 60;

        protected ICache mICache = ICacheAccess.GetInstance();


        /// <summary>
        /// 页面缓存执行
        /// </summary>
        /// <returns></returns>
        public bool ExecutePageURLCahche()
        {
            object cache = mICache.Read(mCacheKey);

            // A hit needs both the cache switch turned on and a string stored under the key.
            // Anything else returns false and the page renders normally.
            if (mBlnEnableCache && (cache is string))
            {
                Response.Write(cache.ToString());
                // Response.End stops the page so the subclass does not render again after the
                // cached output.
                Response.End();
                return true;
            }
            return false;
            
        }

        protected override void OnError(EventArgs e)
        {
            System.Exception Ex = Server.GetLastError();
            // Each error becomes a LogInfo with user id 0 and Type 1, and SysLog builds its detail
            // text from the exception.
            Qualatec.CMS.Business.LogManage bllLog = new Qualatec.CMS.Business.LogManage();
            Qualatec.CMS.Model.LogInfo ModelLog = new Qualatec.CMS.Model.LogInfo()
            {
                AddTime = DateTime.Now,
                AddUserId = 0,
                Detail =Qualatec.CMS.Plugin.ILogAccess.GetInstance().SysLog( Ex,Ex.Message, Ex.Source, Ex.StackTrace),
                Type=1
            };
            bllLog.Save(ModelLog);
            base.OnError(e);
        }
       

        /// <summary>
        /// Reads the named request value, keeps it in ViewState under the same key and returns it.
        /// GetRequestViewState later returns that copy, or an empty string if none was stored.
        /// </summary>
        protected string InitRequestViewState(string ResquestStr)
        {
            string strPublicRequestStr = RequestHelper.RequestString(ResquestStr);
            this.ViewState[ResquestStr] =strPublicRequestStr;
            return this.ViewState[ResquestStr].ToString();
        }

        protected string GetRequestViewState(string ResquestStr)
        {
            if(this.ViewState[ResquestStr]!=null)
                return this.ViewState[ResquestStr].ToString();
            return "";
        }

    }
}
