/*
 * Handles content pages in two steps around one tag-analysis pass, with OperContentPage doing the
 * data work.
 */
using System.Text;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;

namespace Qualatec.CMS.Template
{
    internal class PageAccessForContent
    {
        #region 内容页操作对象
        /// <summary>
        /// 分析1-内容页方法
        /// </summary>
        /// <param name="strBuilderHtml">模版对象</param>
        /// <param name="oCurrentPageInfo">干净的Pageinfo对象,用于此次解析的变量或对象集合</param>
        /// <returns>访问成功?返回0-没有找到该信息返回1-返回html对象</returns>
        public static object ContentPageOper(StringBuilder strBuilderHtml, PageInfo oCurrentPageInfo)
        {
            bool bIsFind = false;
            bool bIsVote = false;
            System.Text.RegularExpressions.MatchCollection CollectionIndex = null;

            // Pre fills bIsFind and bIsVote by reference, and its return value decides whether End
            // runs at all.
            bool rest = OperContentPage.ContentPageOper_Pre(strBuilderHtml, oCurrentPageInfo, PageAccess.m_IDAL, ref bIsFind, ref bIsVote, CollectionIndex);
            // The tag pass runs after Pre whatever Pre returned.
            TagIndexControl.TagsAnalysis(strBuilderHtml, oCurrentPageInfo);


            // When Pre returns true, the analysed HTML is returned as a string and End is skipped.
            if (rest)
                return strBuilderHtml.ToString();


            object oOBJ = OperContentPage.ContentPageOper_End(strBuilderHtml, oCurrentPageInfo, PageAccess.m_IDAL, bIsFind, bIsVote, CollectionIndex);
            return oOBJ;
        }

        #endregion
    }
}
