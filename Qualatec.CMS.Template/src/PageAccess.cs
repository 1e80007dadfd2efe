/*
 * Runs one template render: the base handler and one page-type handler are attached to an event
 * and invoked in order on the same StringBuilder and PageInfo, and their result then goes through
 * the trial marker step. The shared data-access, function and cache instances are kept here as
 * static fields, and the other handlers read them.
 */
using System.Text;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;

namespace Qualatec.CMS.Template
{
    internal class PageAccess
    {
        /// <summary>
        /// Created once, when the class is first used, and shared by every handler that reads
        /// PageAccess.m_IDAL.
        /// </summary>
        public static IDAL m_IDAL = ITemplateAccess.GetIDalInstance();
        public static IFunc m_IFunc = ITemplateAccess.GetIFuncInstance();


        public static ICache mICache = ICacheAccess.GetInstance();

        #region 处理接口的信息
        protected delegate object BaseOperHtml(StringBuilder strBuilderHtml, PageInfo oCurrentPageInfo);

        /// <summary>
        /// Handlers run in the order they were added. Invoking the event yields only the last
        /// handler's return value, so the page-type handler's result replaces BaseOper's.
        /// </summary>
        protected event BaseOperHtml BaseOperHtmlEvent;

        #region 上层调度

        /// <summary>
        /// 页面Runtime引擎
        /// </summary>
        /// <param name="strBuilderHtml">模版StringBuilder对象</param>
        /// <param name="oCurrentPageInfo">运行页面信息-临时</param>
        /// <returns>返回html</returns>
        public object PageEnginee(StringBuilder strBuilderHtml, PageInfo oCurrentPageInfo)
        {

            BaseOperHtmlEvent += PageAccessForBase.BaseOper;//基础接口
            switch (oCurrentPageInfo.TemplateTypeOut)
            {
                case EnumList.TemplateType.acPage:
                    BaseOperHtmlEvent += PageAccessForContent.ContentPageOper;//内容页
                    break;
                case EnumList.TemplateType.dePage:
                    BaseOperHtmlEvent += PageAccessForList.ListPageOper;//列表页
                    break;
                case EnumList.TemplateType.eePage:
                    BaseOperHtmlEvent += PageAccessForRec.RecPageOper;//推荐页
                    break;
                case EnumList.TemplateType.fePage:
                    BaseOperHtmlEvent += PageAccessForSearch.SearchPageOper;//搜索页
                    break;
                case EnumList.TemplateType.gePage:
                    BaseOperHtmlEvent += PageAccessForNormal.NormalPageOper;//静态页
                    break;
                // An unknown template type returns null before the event is raised, so even the
                // base handler does not run.
                default:
                    return null;
            }

            object oOBJ = this.BaseOperHtmlEvent(strBuilderHtml, oCurrentPageInfo);

            oOBJ = PageAccessPowerBy.TrialVersionAdd(oOBJ, oCurrentPageInfo);

            return oOBJ;
        }
        #endregion
        #endregion
    }
}
