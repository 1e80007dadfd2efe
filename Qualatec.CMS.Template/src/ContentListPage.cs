/*
 * Builds the HTML pager for a paged content list as a div. It holds numbered links for every page,
 * an unlinked bold marker for the current page, and previous/next links when such pages exist.
 * Page file names follow the pattern name, optional "_n" suffix, then extension.
 */
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;
using Qualatec.Base.Common;

namespace Qualatec.CMS.Template
{
    /// <summary>
    /// 内容列表分页类
    /// </summary>
    public class ContentListPage
    {
        public static string GetContentPaging(string strPageingType,int intIndexPage, int intPageCount,string strPagename,string strPageExtName)
        {
            string strHtml = string.Empty;
            string strAfterHtml = "<b><a href='{0}' >{1}</a></b>";
            string strBeforeHtml = "<b><a href='{0}' >{1}</a></b>";
            string strPageNum = "<a href='{0}'>{1}</a>&nbsp;";
            // Previous appears only after page 1, and next only before the last page.
            bool blnBefore = intIndexPage > 1;
            bool blnAfter = intIndexPage < intPageCount;
            for (int i = 1; i <= intPageCount; i++)
            {
                // The current page is shown as bold "[n]" without a link. Every other page from 1
                // to intPageCount gets a link.
                if (i == intIndexPage)
                    strHtml += string.Format("<b>[{0}]</b>&nbsp;",intIndexPage);
                else
                {
                    strHtml += string.Format(strPageNum, strPagename + GetPageNameNum(i) + strPageExtName,i.ToString());
                }
            }
            strBeforeHtml = blnBefore ? string.Format(strBeforeHtml, strPagename + GetPageNameNum(intIndexPage - 1) + strPageExtName, "上一页") : "";
            strAfterHtml =blnAfter? string.Format(strAfterHtml, strPagename + GetPageNameNum(intIndexPage + 1) +  strPageExtName, "下一页"):"";
            // Example: name "news", extension ".html", page 2 of 3 gives "上一页" to news.html, links
            // 1 (news.html) and 3 (news_2.html), then "[2]", and "下一页" to news_2.html.
            strHtml = string.Format("<div class=\"pageingClass\">&nbsp;&nbsp;{0}" + strHtml + "&nbsp;&nbsp;{1}</div>", strBeforeHtml, strAfterHtml);
            return strHtml;
        }

        public static string GetPageNameNum(int intPageIndex)
        {
            // Page 1 (or anything lower) has no suffix. Page n gets "_" plus n-1, so page 3 maps
            // to "_2".
            return intPageIndex <= 1 ? "" : "_" + (intPageIndex-1).ToString();
        }
    }
}
