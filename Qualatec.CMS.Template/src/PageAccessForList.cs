/*
 * Handles list pages: OperListPage prepares the data, the tags are analysed, and if the End step
 * succeeds a second tag pass runs before the HTML is returned as a string.
 */
using System.Collections.Generic;
using System.Text;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;

namespace Qualatec.CMS.Template
{
    internal class PageAccessForList
    {
        #region 列表页操作对象
        /// <summary>
        /// 分析2-列表页方法
        /// </summary>
        /// <param name="strBuilderHtml">模版对象</param>
        /// <param name="oCurrentPageInfo">干净的Pageinfo对象,用于此次解析的变量或对象集合</param>
        /// <returns>访问成功?返回字符串对象0-没有找到该信息返回1-返回html对象</returns>
        public static object ListPageOper(StringBuilder strBuilderHtml, PageInfo oCurrentPageInfo)
        {

            OperListPage.OperListPage_Pre(oCurrentPageInfo, PageAccess.m_IDAL);
            TagIndexControl.TagsAnalysis(strBuilderHtml, oCurrentPageInfo);

            // On failure the buffer is emptied and null is returned; TrialVersionAdd passes null
            // through unchanged.
            if (OperListPage.OperListPage_End(strBuilderHtml, oCurrentPageInfo))
            {
                // Second pass over the buffer after OperListPage_End has worked on it.
                TagIndexControl.TagsAnalysis(strBuilderHtml, oCurrentPageInfo);
                return strBuilderHtml.ToString();
            }
            strBuilderHtml.Remove(0, strBuilderHtml.Length);
            return null;
        }

        #endregion
    }
}
