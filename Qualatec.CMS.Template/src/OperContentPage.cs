/*
 * Splits one content record into several output pages. ContentPageOper_Pre decides whether the
 * record's main field is cut by explicit [page:...] markers or by the system's automatic length
 * limit. If it is, Pre rewrites the template's field and PageList placeholders into <field> and
 * <PageList> markers. ContentPageOper_End then splits the content, builds a pager for each part
 * and returns one full HTML string per page. Pre must run first, since End relies on those markers
 * and on the flags Pre sets.
 */
using System;
using System.Linq;
using System.Text;
using Qualatec.CMS.Plugin;
using Qualatec.Base.Common;
using Qualatec.CMS.Common;
using System.Text.RegularExpressions;
using System.Collections;

namespace Qualatec.CMS.Template
{
    class OperContentPage
    {
        /// <summary>
        /// Returns true when the content stays on one page and false when it is paged. Markers take
        /// priority. The length rule applies only when no marker is found, the configured cut
        /// length is positive and the content is longer, e.g. a limit of 3000 with 4500 characters.
        /// The match collection is assigned only locally here, and End runs the same pattern again.
        /// </summary>
        public static bool ContentPageOper_Pre(StringBuilder strBuilderHtml, PageInfo oCurrentPageInfo, IDAL m_IDAL, ref bool blnIsTagCut, ref bool blnisLengthCut, MatchCollection oMatchCollection)
        {
            string strContent = "";
            if (!TypeHelper.IsEmpty(oCurrentPageInfo.ContentTableIndexFiledOut) && oCurrentPageInfo.ContentTableOut.Columns.Contains(oCurrentPageInfo.ContentTableIndexFiledOut))
            {
                strContent = oCurrentPageInfo.ContentTableOut.Rows[0][oCurrentPageInfo.ContentTableIndexFiledOut].ToString();//具体内容
                int intAtuoContentCutLength = m_IDAL.GetAtuoContentCut();                                   //获取系统设置
                // Matches a marker such as [page:2].
                oMatchCollection = MatchUtil.GetMatchCollectionCommon(strContent, @"[[]page[\s]*:[\d\S]*[\s]*[]]");
                if (oMatchCollection.Count > 0)
                {
                    blnIsTagCut = true;
                }
                else if (intAtuoContentCutLength > 0 && strContent.Length > intAtuoContentCutLength)
                {
                    blnisLengthCut = true;
                }
            }
            if (blnIsTagCut || blnisLengthCut)
            {
                oCurrentPageInfo.ContentCutFlag = true;
                // [$field] and [$PageList] become plain angle-bracket markers so End can fill them
                // per page with simple string replacement.
                TagUtil.ReplaceByRegex(strBuilderHtml, @"[[][$]" + oCurrentPageInfo.ContentTableIndexFiledOut + @"[]]", "<" + oCurrentPageInfo.ContentTableIndexFiledOut + ">");
                TagUtil.ReplaceByRegex(strBuilderHtml, @"[[][$]PageList[]]", "<PageList>");
                if (oCurrentPageInfo.TemplateVars.ContainsKey("PageList"))
                {
                    oCurrentPageInfo.TemplateVars["PageList"] = "pagelist";
                }
                else
                {
                    oCurrentPageInfo.TemplateVars.Add("PageList", "pagelist");
                }
            }
            else
            {
                // Without paging, the PageList variable is cleared: an existing entry becomes
                // empty, and a new one is added as a single space.
                if (oCurrentPageInfo.TemplateVars.ContainsKey("PageList"))
                {
                    oCurrentPageInfo.TemplateVars["PageList"] = "";
                }
                else
                {
                    oCurrentPageInfo.TemplateVars.Add("PageList", " ");
                }
            }
            return !(blnIsTagCut || blnisLengthCut);
        }
        /// <summary>
        /// Returns an ArrayList of page HTML strings, which is empty when neither flag is set. The
        /// content is read from the first row again, so the index field must still exist there.
        /// </summary>
        public static object ContentPageOper_End(StringBuilder strBuilderHtml, PageInfo oCurrentPageInfo, IDAL m_IDAL, bool blnIsTagCut, bool blnisLengthCut, MatchCollection oMatchCollection)
        {
            ArrayList arrylstPageList = new ArrayList();
            ArrayList arrylstAllPageList = new ArrayList();
            string strContent = oCurrentPageInfo.ContentTableOut.Rows[0][oCurrentPageInfo.ContentTableIndexFiledOut].ToString();//具体内容
            // The text before each marker becomes a page, and the text after the last one is added
            // only if non-empty: "A[page:1]B[page:2]C" gives A, B, C, while "A[page:1]B[page:2]"
            // gives A, B.
            if (blnIsTagCut && (oMatchCollection = MatchUtil.GetMatchCollectionCommon(strContent, @"[[]page[\s]*:[\d\S]*[\s]*[]]")) != null)
            {
                int intIndex = 0;
                foreach (Match oItem in oMatchCollection)
                {
                    arrylstPageList.Add(strContent.Substring(intIndex, oItem.Index - intIndex));
                    intIndex = oItem.Index + oItem.Length;
                }
                if (oMatchCollection[oMatchCollection.Count - 1].Index + oMatchCollection[oMatchCollection.Count - 1].Length < strContent.Length)
                {
                    arrylstPageList.Add(strContent.Substring(oMatchCollection[oMatchCollection.Count - 1].Index + oMatchCollection[oMatchCollection.Count - 1].Length));
                }
            }
            else if (blnisLengthCut)
            {
                // A length-based split uses the page length held in PageInfo.
                arrylstPageList = CutHtml.GetPageContent(strContent, oCurrentPageInfo.ContentPageLengthOut, true);
            }
            for (int i = 1; i <= arrylstPageList.Count; i++)
            {
                // The page number i is 1-based. The name is lower-cased before "{indexid}" is
                // swapped for the content id, so the placeholder is replaced whatever its case in
                // the page name.
                String pagelist=ContentPage.GetContentPaging(oCurrentPageInfo.ContentPagingTypeOut, i, arrylstPageList.Count, oCurrentPageInfo.PageNameOut.ToLower().Replace("{indexid}", oCurrentPageInfo.ContentIdOut.ToString()), oCurrentPageInfo.PageExtNameOut);
                // Each page is a fresh copy of the whole template carrying its own content part
                // and pager.
                arrylstAllPageList.Add(strBuilderHtml.ToString()
                    .Replace("<" + oCurrentPageInfo.ContentTableIndexFiledOut + ">", arrylstPageList[i - 1].ToString())
                    .Replace("<PageList>", pagelist));
            }
            return arrylstAllPageList;
        }

    }
}
