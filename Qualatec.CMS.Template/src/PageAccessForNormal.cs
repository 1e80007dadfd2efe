/*
 * Handles static pages with a single tag-analysis pass and no data-loading step, returning the
 * analysed HTML as a string.
 */
using System.Text;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;

namespace Qualatec.CMS.Template
{
    internal class PageAccessForNormal
    {
        #region 静态页操作对象
        /// <summary>
        /// 分析5-静态页方法
        /// </summary>
        /// <param name="strBuilderHtml">模版对象</param>
        /// <param name="oCurrentPageInfo">干净的Pageinfo对象,用于此次解析的变量或对象集合</param>
        /// <returns>访问成功?返回字符串对象0-没有找到该信息返回1-返回html对象</returns>
        public static object NormalPageOper(StringBuilder strBuilderHtml, PageInfo oCurrentPageInfo)
        {

            // With no Pre or End step, this handler never returns null.
            TagIndexControl.TagsAnalysis(strBuilderHtml, oCurrentPageInfo);
            return strBuilderHtml.ToString();
        }
        #endregion


    }
}
