/*
 * Relays template display and save requests for a content node to whatever handlers subscribe to
 * two events. It also fills a template-engine key/value dictionary with recommendation URLs when
 * the site configuration enables them. With no subscribers, the show and save calls do nothing,
 * and disposal only marks the instance as disposed.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using System.Collections.Generic;
using Qualatec.CMS.Model;


namespace Qualatec.CMS.Plugin
{
    public class PluginAssistForTemplate : IDisposable
    {
        public delegate void delNodeTemplateHander(System.Web.UI.WebControls.Literal ltTemplate, int intNodeid);
        public event delNodeTemplateHander NodeTemplateShowEvent;

        public delegate void delSaveNodeTemplate(int intNodeid);
        public event delSaveNodeTemplate NodeTemplateSaveEvent;

        public void InitPluginTemplate(System.Web.UI.WebControls.Literal ltTemplate, int intNodeid)
        {
            // The null check is needed because raising an event that has no subscribers would
            // throw a NullReferenceException.
            if (NodeTemplateShowEvent != null)
            {
                NodeTemplateShowEvent(ltTemplate, intNodeid);
            }
        }

        public void SavePluginTemplate(int intNodeid)
        {
            if (NodeTemplateSaveEvent != null)
            {
                NodeTemplateSaveEvent(intNodeid);
            }
        }

        /// <summary>
        /// 初始化正文模板引擎
        /// </summary>
        public void InitTemplateEngeen(Dictionary<string, string> oDictionary, string ContentIdOut)
        {
            // When recommendations are disabled, the dictionary is left untouched.
            if (Config.SYSConfig.RecommentEnable)
            {
                if (!oDictionary.ContainsKey("RecommentGetCountUrl")) oDictionary.Add("RecommentGetCountUrl", Config.SYSConfig.RecCountPage);
                if (!oDictionary.ContainsKey("RecommentSubmitUrl")) oDictionary.Add("RecommentSubmitUrl", Config.SYSConfig.RecommentSubmitUrl);
                if (!oDictionary.ContainsKey("RecommentListUrl")) oDictionary.Add("RecommentListUrl", Config.SYSConfig.RecommentListUrl);
                if (!oDictionary.ContainsKey("RecommentCheckCodeUrl")) oDictionary.Add("RecommentCheckCodeUrl", Config.SYSConfig.RecommentCheckCodeUrl);
                // This overwrites any earlier value, including one the caller supplied. For
                // example, a count page of /Rec/Count.aspx?id={IndexId} with ContentIdOut 42
                // becomes /rec/count.aspx?id=42, because lowercasing happens before the
                // placeholder is replaced.
                oDictionary["RecommentGetCountUrl"] = Config.SYSConfig.RecCountPage.ToLower().Replace("{indexid}", ContentIdOut);
                // The page placeholder is fixed to 1, so the list starts at its first page. The
                // submit and check-code URLs keep any values the caller already set.
                oDictionary["RecommentListUrl"] = Config.SYSConfig.RecommentListUrl.ToLower().Replace("{indexid}", ContentIdOut).Replace("{page}", "1");
            }
        }

        #region IDisposable 成员
        #region 实现IDisposable清理资源
        private bool mDisposed = false;

        /// <summary>
        /// 清理资源。
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 清理资源。
        /// </summary>
        /// <param name="disposing">指示是否清理托管资源</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls return here, so cleanup runs at most once.
            if (mDisposed)
                return;
            if (disposing)
            {
            }
            mDisposed = true;
        }

        /// <summary>
        /// 清理资源方法
        /// </summary>
        ~PluginAssistForTemplate()
        {
            // Passing false keeps the finalizer from touching managed objects.
            Dispose(false);
        }
        #endregion
        #endregion
    }
}
