/*
 * Strips HTML comments from the template before tag analysis, except those that contain #.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace Qualatec.CMS.Template
{
    /// <summary>
    /// 处理页面html注释,主要是注释标记代表的内容: 
    ///     &lt; ! --/\*............*/-- >
    /// </summary>
    internal class TagNoteManage
    {
        /// <summary>
        /// 此方法会清除不含#的注释,如:<!--IE--><!--[if IE]><![endif]-->,含#的注释如<!--#include-->保留
        /// </summary>
        /// <param name="strBuilderHtml"></param>
        public static void RemoveNote(StringBuilder strBuilderHtml)
        {
            // The lazy body stops at the first -->, and any # between <!-- and that --> keeps the
            // comment; for example, <!--x--> is removed and <!--#include--> stays.
            MatchCollection oList = MatchUtil.GetMatchCollectionCommon(strBuilderHtml.ToString(), @"<!--[^#]+?-->");
            foreach (Match m in oList)
            {
                TagUtil.TagsReplace(strBuilderHtml, m, "");
            }
        }
    }
}
