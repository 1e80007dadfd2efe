/*
 * Handles an <op .../> tag, which assigns to a template variable. OpTagOperate finds the tag via
 * GetTopOneOpCMSTag and turns its exp attribute into a variable name and an expression. It
 * evaluates the expression through TagIfManage.ExecuteExp and stores the result in the page's
 * TemplateVars. Finally it replaces the tag in the HTML with a space or an error message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Qualatec.CMS.Plugin;
using Qualatec.Base.Common;

namespace Qualatec.CMS.Template
{
    class TagOpManage
    {
        public static void OpTagOperate(StringBuilder strBuilderHtml, Match oMatch, PageInfo oPageInfo)
        {
            Match oTopCMSTagMatch = GetTopOneOpCMSTag(strBuilderHtml.ToString(),oMatch);
            string strReplaceText = " ";
            if (oTopCMSTagMatch.Success)
            {
                Dictionary<string, string> oDictionary = TagUtil.GetAttribute(oTopCMSTagMatch.Groups["attribute"].ToString());
                if (oDictionary.ContainsKey("exp"))//属性exp是否存在
                {
                    string strExp = oDictionary["exp"];
                    string strVar = "";
                    string strVarExp = "";
                    // Handled forms: "$i = $i*2" gives variable i and expression "$i*2", "$i++"
                    // gives "$i+1", and "$i--" gives "$i-1". Assignment is tested first; any other
                    // form leaves both parts empty and yields ExpError.
                    if (strExp.Contains('='))
                    {
                        strVar = strExp.Substring(0, strExp.IndexOf('=')).Replace("$", "").Trim();
                        strVarExp = strExp.Substring(strExp.IndexOf('=') + 1).Trim();
                    }
                    else if (strExp.Contains("++"))
                    {
                        strVar = strExp.Replace("$", "").Replace("+", "").Trim();
                        strVarExp = ("$" + strVar + "+1").Trim();
                    }
                    else if (strExp.Contains("--"))
                    {
                        strVar = strExp.Replace("$", "").Replace("-", "").Trim();
                        strVarExp = ("$" + strVar + "-1").Trim();
                    }
                    if (strVar != "" && strVarExp != "")
                    {
                        // The variable is created empty before evaluation, so a self-reference
                        // like "$i+1" can resolve on first use.
                        if (!oPageInfo.TemplateVars.ContainsKey(strVar))
                            oPageInfo.TemplateVars.Add(strVar,"");
                        // ExecuteExp takes the expression by ref, and the value left in strVarExp
                        // after a successful call is what gets stored.
                        if (!TagIfManage.ExecuteExp(ref strVarExp, oPageInfo))//执行运算表达 strVarExp是否正确
                        {
                            strReplaceText = TagsError.GetTagsError(TagsError.TagsErrorAnalysis.ExpError, strVarExp);
                        }
                        else
                            oPageInfo.TemplateVars[strVar] = strVarExp;
                    }
                    else
                    {
                        strReplaceText = TagsError.GetTagsError(TagsError.TagsErrorAnalysis.ExpError);
                    }
                }
                else
                {
                    strReplaceText = TagsError.GetTagsError(TagsError.TagsErrorAnalysis.ArrtibuteError);
                }
                // A processed tag is replaced by a single space on success, or by the error text.
                TagUtil.TagsReplace(strBuilderHtml, oTopCMSTagMatch, strReplaceText);
            }
            else
            {
                // If no op tag is found, the original match is replaced with a running error.
                TagUtil.TagsReplace(strBuilderHtml, oMatch, TagsError.GetTagsError(TagsError.TagsErrorAnalysis.RunningError));
            }
        }
        public static Match GetTopOneOpCMSTag(string strHtmlContent, Match oMatch)
        {
            // The character after "<op" must not be '-', '/' or '>'; the attributes then run
            // lazily up to the first "/>".
            return MatchUtil.GetMatchCommon(strHtmlContent, @"<op(?<attribute>([^-\/>]).*?)\/>", oMatch);
        }

    }
}
