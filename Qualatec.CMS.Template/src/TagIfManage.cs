/*
 * Evaluates conditional blocks written as <if test="...">, optional <elseif test="..."> and <else>
 * branches, and </if>. IfTagOperate locates the whole block and swaps it for the chosen branch
 * text. IfGrammarManage splits the block into its markers and tests the conditions in order, and
 * ExecuteExp rewrites one condition into an expression for ExecuteCsharpString after resolving
 * functions and $variables. ExecuteExpFunc replaces each name(args) call with its result, and the
 * chosen branch text is inserted as is, with no tag analysis of its own here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Text.RegularExpressions;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;

namespace Qualatec.CMS.Template
{
    internal class TagIfManage
    {
        #region 解析if标签


        /// <summary>
        /// 解析CMS动态If标签
        /// </summary>
        /// <param name="strBuilderHtml">当前解析的html</param>
        /// <param name="oMatch">当前要解析的CMS动态If标签</param>
        /// <param name="m_PageInfo">当前的PageInfo对象</param>
        public static void IfTagOperate(StringBuilder strBuilderHtml, Match oMatch, PageInfo m_PageInfo)
        {
            // The body in the pattern is lazy, so the match ends at the first </if> after the
            // opening tag.
            Match match = GetTopOneIFCMSTag(strBuilderHtml.ToString(), oMatch);
            string strOut = "";
            if (match.Success)
            {
                strOut = IfGrammarManage(match.Value, m_PageInfo);

                TagUtil.TagsReplace(strBuilderHtml, match, strOut);
            }
            else
            {
                // When no complete if block is found, the tag is replaced with a running-error
                // marker.
                TagUtil.TagsReplace(strBuilderHtml, oMatch, TagsError.GetTagsError(TagsError.TagsErrorAnalysis.RunningError));
            }
        }

        #region if语句解析


        public static string IfGrammarManage(string values, PageInfo m_PageInfo)
        {
            string returnStr = "";

            //Mcms定义data：if语法
            MatchCollection collection = GetCollectionIfGramar(values);

            // Fewer than two markers, or a last marker that is not </if>, gives empty output
            // rather than an error.
            if (collection.Count <= 1) return "";

            if (collection[collection.Count - 1].Value.ToLower().Trim() != "</if>")
            {
                return "";
            }

            bool returnRslt = false;

            // Marker 0 is the <if> itself; its test attribute is evaluated in place, and strValue
            // receives the result text.
            string strValue = collection[0].Groups["test"].Value.Trim();

            //表达式解析
            if (!ExecuteExp(ref strValue, m_PageInfo))
            {
                return TagsError.GetTagsError(TagsError.TagsErrorAnalysis.ExpError, strValue);
            }
            // bool.TryParse ignores case and leaves returnRslt false for anything other than true
            // or false, so a numeric or text result counts as false.
            bool.TryParse(strValue, out returnRslt);
            if (returnRslt)
            {
                returnStr = values.Substring(collection[0].Index + collection[0].Length, collection[1].Index - collection[0].Index - collection[0].Length);
            }
            else
            {
                // Markers 1 to Count-2 are checked in order: an <else> takes its text at once, and
                // an <elseif> is evaluated and taken when true. Example: for <if
                // test="t">A<else>B</if>, Count is 3 and maxIndex is 1; with a false test the loop
                // reaches index 1, finds else, and returns B, the text up to </if>.
                int maxIndex = collection.Count - 2;
                // Count 2 means only <if> and </if>, so a false test gives empty output.
                if (maxIndex <= 0) return "";
                int index = 1;
                for (int i = 0; i <= maxIndex; i++)
                {
                    index = i + 1;
                    if (collection[index].Groups["grammar"].Value.Trim().ToLower() == "else" && !returnRslt)
                    {
                        returnStr = values.Substring(collection[index].Index + collection[index].Length, collection[index + 1].Index - collection[index].Index - collection[index].Length);
                        break;
                    }
                    strValue = collection[index].Groups["test"].Value.Trim();
                    if (!ExecuteExp(ref strValue, m_PageInfo))
                    {
                        // A failing elseif expression returns the error marker, not the text of a
                        // later branch.
                        return TagsError.GetTagsError(TagsError.TagsErrorAnalysis.ExpError, strValue);
                    }
                    bool.TryParse(strValue, out returnRslt);
                    if (returnRslt)
                    {
                        returnStr = values.Substring(collection[index].Index + collection[index].Length, collection[index + 1].Index - collection[index].Index - collection[index].Length);
                        break;
                    }
                }
            }
            return returnStr;
        }
        /// <summary>
        /// //执行表达式
        /// </summary>
        /// <param name="strValue"></param>
        /// <param name="m_PageInfo"></param>
        /// <returns></returns>
        public static bool ExecuteExp(ref string strValue, PageInfo m_PageInfo)
        {
            // The word operators and/or become && and || first; they are only caught with a space
            // on both sides.
            strValue = strValue.Replace(" and ", " && ");
            strValue = strValue.Replace(" or ", " || ");

            bool IsRight = true;

            // The branch is chosen by the first rule that fits. Any of > < ! == makes a
            // comparison, otherwise + * - / % makes arithmetic, otherwise a dot beside a quote, $
            // or space makes string joining, and otherwise the value is resolved directly. A test
            // holding both < and + is therefore treated as a comparison.
            if (strValue.Contains(">") || strValue.Contains(">=") || strValue.Contains("<") || 
                strValue.Contains("<=") || strValue.Contains("!") ||
                strValue.Contains("!=") || strValue.Contains("=="))
            {
                // Each operand run is made of letters, digits, dot, underscore, parentheses, $ or
                // quotes, with at most one leading !; operators and spaces fall between runs, so
                // && and || stay in place.
                MatchCollection collection = GetCollectionCompireParam(strValue);
                decimal number = 0;
                string strCal = "";
                foreach (Match m in collection)
                {
                    if (string.IsNullOrEmpty(m.Value.Trim())) continue;

                    number = 0;//重置为0
                    strCal = m.Value;

                    //解析函数
                    if (!ExecuteExpFunc(ref strCal, m_PageInfo))
                    {
                        strValue = strCal;
                        return false;
                    }
                    //解析变量
                    bool blnNot = strCal.Trim().StartsWith("!");
                    // A leading ! is stripped before resolution and applied afterwards, only when
                    // the operand turns out to be true or false.
                    if (blnNot) strCal = strCal.Trim().Substring(1);
                    if (strCal.Trim().StartsWith("$")) strCal = TagVarManage.SaveVarValueWithNoSign(strCal, m_PageInfo);
                    // Each operand is evaluated on its own through recursion, which resolves a
                    // function result or variable further.
                    if (!ExecuteExp(ref strCal, m_PageInfo))
                    {
                        strValue = strCal;
                        return false;
                    }
                    if (strCal.Trim().ToLower() == "false" || strCal.Trim().ToLower() == "true")
                    {
                        bool b = false;
                        bool.TryParse(strCal.Trim().ToLower(), out b);
                        TagUtil.TagsReplace(ref strValue, m, (blnNot ? !b : b).ToString().ToLower());
                        continue;
                    }
                    // Any operand that is not a boolean is read as a decimal after double quotes
                    // are removed; a non-numeric operand becomes 0.
                    decimal.TryParse(strCal.Replace("\"", ""), out number);
                    TagUtil.TagsReplace(ref strValue, m, number.ToString());
                }

                // The rewritten string goes to ExecuteCsharpString; IsRight reports whether that
                // worked, and strValue takes the text of the result.
                strValue = ExecuteCsharpString.ExecuteString(strValue, ref IsRight).ToString();


                if (!IsRight) return false;


            }
            else if (strValue.Contains("+") || strValue.Contains("*") || strValue.Contains("-")
                || strValue.Contains("/") || strValue.Contains("%"))
            {
                // This pattern also matches empty strings between operators, which is why empty
                // matches are skipped below.
                MatchCollection coll = GetCollectionArithmeticParam(strValue);

                decimal number = 0;
                string strCal = "";

                foreach (Match m in coll)
                {
                    if (string.IsNullOrEmpty(m.Value.Trim())) continue;

                    strCal = m.Value;

                    number = 0;//重置为0

                    //解析函数
                    if (!ExecuteExpFunc(ref strCal, m_PageInfo))
                    {
                        strValue = strCal;
                        return false;
                    }
                    //解析变量
                    if (strCal == m.Value && strCal.TrimStart().StartsWith("$"))
                        strCal = TagVarManage.GetVarValue("[" + strCal.Trim() + "]", m_PageInfo);
                    // Single and double quotes are dropped before parsing, and operands that do
                    // not parse count as 0.
                    decimal.TryParse(strCal.Replace("'", "").Replace("\"", ""), out number);
                    TagUtil.TagsReplace(ref strValue, m, number.ToString());
                }
                strValue = ExecuteCsharpString.ExecuteString(strValue, ref IsRight).ToString();
                if (!IsRight) return false;
            }
            else if (strValue.Trim().Contains(".'") || strValue.Trim().Contains("'.") || strValue.Trim().Contains(".$") || strValue.Trim().Contains("$.") ||
                strValue.Trim().Contains(". ") || strValue.Trim().Contains(" .") || strValue.Trim().Contains(". ") || strValue.Trim().Contains(" ."))
            {
                // Here dots act as string joins. Example: 'x' . 'y' becomes "x"  + "y" after the
                // replacements below, and that string is passed to ExecuteCsharpString.
                if (!ExecuteExpFunc(ref strValue, m_PageInfo)) return false;
                while (strValue.Contains("$"))
                {
                    strValue = TagVarManage.SaveVarValueWithNoSign(strValue, m_PageInfo);
                }
                strValue = strValue.Replace(". ", " + ").Replace(" .", " +").Replace(" '", " \"").Replace("' ", "\" ");
                // A single quote at the very start or end has no space beside it, so it is swapped
                // for a double quote separately.
                if (strValue.StartsWith("'"))
                {
                    strValue = strValue.Remove(0, 1).Insert(0, "\"");
                }
                if (strValue.EndsWith("'"))
                {
                    strValue = strValue.Remove(strValue.Length - 1, 1).Insert(strValue.Length - 1, "\"");
                }
                strValue = ExecuteCsharpString.ExecuteString(strValue, ref IsRight).ToString();
                if (!IsRight) return false;
            }
            else
            {
                // Plain values have their function calls replaced and then their $variables
                // resolved once, with no expression evaluation.
                if (!ExecuteExpFunc(ref strValue, m_PageInfo)) return false;

                strValue = TagVarManage.SaveVarValueWithNoSign(strValue, m_PageInfo);
            }
            return IsRight;
        }

        /// <summary>
        /// 在if标签中解析函数
        /// </summary>
        /// <param name="strExp">表达式</param>
        /// <param name="oPageInfo"></param>
        /// <returns>执行成功?影响正在执行的样式正确性!</returns>
        public static bool ExecuteExpFunc(ref string strExp, PageInfo oPageInfo)
        {
            // Starts true and is passed by reference to every function call, so with no call in
            // strExp the result stays true.
            bool blnResult = true;//是否继续执行
            MatchCollection collection = GetCollectionExpFunc(strExp);
            string strFunc;
            string strParame;

            foreach (Match m in collection)
            {
                strFunc = m.Groups["func"].Value;
                strParame = m.Groups["param"].Value;
                // Each $ argument is wrapped in brackets before the call, so $a, 2 becomes [$a], 2
                // when it is passed to TagsFuncManage.ExecuteFunction.
                foreach (string var in strParame.Split(','))
                {
                    if (var.TrimStart().StartsWith("$"))
                    {
                        strParame = strParame.Replace(var, "[" + var + "]");
                    }
                }
                // The whole call text, name and parentheses included, is replaced by the string
                // form of the result, and string.Replace does this for every identical occurrence.
                strExp = strExp.Replace(m.Value, TagsFuncManage.ExecuteFunction(strFunc, strParame, ref blnResult, oPageInfo).ToString());
            }
            return blnResult;
        }


        /// <summary>
        /// 获得在if标签中比较判断
        /// </summary>
        /// <param name="strContent">要解析的标签内容</param>
        /// <returns></returns>
        public static MatchCollection GetCollectionCompireParam(string strContent)
        {
            return MatchUtil.GetMatchCollectionCommon(strContent, @"[!]{0,1}[a-zA-Z.0-9_)($''""]+");
        }

        /// <summary>
        /// 获得在if标签中函数中解析函数
        /// </summary>
        /// <param name="strContent">要解析的标签内容</param>
        /// <returns></returns>
        public static MatchCollection GetCollectionExpFunc(string strContent)
        {
            // The function name is made of word characters or ! directly before the opening
            // parenthesis, and the parameter text ends at the first ).
            return MatchUtil.GetMatchCollectionCommon(strContent, @"(?<func>((\w)|[!])+?)[(](?<param>[\s\S]*?)[)]");
        }

        /// <summary>
        /// 获当前忙的if标签语法的集合
        /// </summary>
        /// <param name="strContent">要解析的标签内容</param>
        /// <returns></returns>
        public static MatchCollection GetCollectionIfGramar(string strContent)
        {
            // Matches four kinds of marker: <if ...test="...">, <elseif ...test="...">, <else> and
            // </if>; for the closing tag the grammar group reads if.
            return MatchUtil.GetMatchCollectionCommon(strContent, @"(<(?<grammar>(if)|(elseif))[^t]+?test=""(?<test>[^""]+?)""[\s\S]*?>)|(<(?<grammar>else)>)|(</(?<grammar>if)>)");
        }
        #endregion 

        /// <summary>
        /// 获取最顶层的一层cms{$}标签
        /// </summary>
        /// <param name="strHtmlContent">Html内容</param>
        /// <param name="oMatch"></param>
        /// <returns></returns>
        public static Match GetTopOneIFCMSTag(string strHtmlContent, Match oMatch)
        {
            return MatchUtil.GetMatchCommon(strHtmlContent, @"<if(?<attributes>[^>]+?)>(?<value>[\s\S]+?)</if>", oMatch);
        }


        /// <summary>
        /// 获取if判断内container值
        /// </summary>
        /// <param name="strContent"></param>
        /// <returns></returns>
        public static MatchCollection GetCollectionArithmeticParam(string strContent)
        {
            return MatchUtil.GetMatchCollectionCommon(strContent, @"[^\+\-\*\/\(\)%]*");
        }

        #endregion
    }
}
