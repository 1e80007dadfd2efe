/*
 * Runs template function calls. FuncTagOperate handles a [@name(params)] tag found in the page,
 * and ExecuteFunction, which TagIfManage also uses, turns the comma-separated parameter text into
 * resolved argument strings. It passes these with the shared function instance to IFuncControl.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using Qualatec.CMS.Plugin;

namespace Qualatec.CMS.Template
{
    /// <summary>
    /// 执行模板方法
    /// </summary>
    internal class TagsFuncManage
    {
        #region 解析函数
        /// <summary>
        /// 解析动态直接函数
        /// </summary>
        /// <param name="strBuilderHtml">要解析的html</param>
        /// <param name="oMatch">当前要解析的cms标签</param>
        /// <param name="oPageInfo"></param>
        public static void FuncTagOperate(StringBuilder strBuilderHtml, Match oMatch, PageInfo oPageInfo)
        {
            // Starts false, so the tag gets the output only if IFuncControl sets the flag to true;
            // otherwise the output is wrapped in a function-error marker.
            bool blnFlag = false;
            string strOut = TagsFuncManage.ExecuteFunction(oMatch.Groups["func"].Value, oMatch.Groups["param"].Value, ref blnFlag, oPageInfo).ToString();
            if (blnFlag)
                TagUtil.TagsReplace(strBuilderHtml, oMatch, strOut);
            else
                TagUtil.TagsReplace(strBuilderHtml, oMatch, TagsError.GetTagsError(TagsError.TagsErrorAnalysis.FuncRunningError, strOut));
        }


        /// <summary>
        /// 执行静态函数
        /// </summary>
        /// <param name="strFunc">方法名</param>
        /// <param name="strParam">参数列表,以,分开</param>
        /// <param name="blnFlag"></param>
        /// <param name="oPageInfo">要处理的模版对象</param>
        /// <returns></returns>
        public static object ExecuteFunction(string strFunc, string strParam, ref bool blnFlag, PageInfo oPageInfo)
        {
            System.Collections.ArrayList m_arrList = new System.Collections.ArrayList();

            // Splits on every comma, including commas inside quotes, and an empty parameter text
            // gives one empty argument.
            string[] vars = strParam.Split(',');

            string strTemp;
            string strTemp1;

            for (int i = 0; i < vars.Length; i++)
            {
                strTemp = vars[i];
                // Single quotes are removed everywhere in the argument before variable
                // substitution, so 'abc' is passed in as abc; afterwards one leading and one
                // trailing double quote are cut.
                strTemp1 = TagVarManage.SaveVarValueWithNoSign(strTemp.Trim().Replace("'", ""), oPageInfo);
                if (strTemp1.StartsWith("\""))
                {
                    strTemp1 = strTemp1.Remove(0, 1);
                }
                if (strTemp1.EndsWith("\""))
                {
                    strTemp1 = strTemp1.Remove(strTemp1.Length - 1);
                }

                m_arrList.Add(strTemp1);
            }

            return IFuncControl.ExecuteFunction(strFunc.Trim(),
                m_arrList,
                ref blnFlag,
                PageAccess.m_IFunc,
                oPageInfo);

        }
        #endregion

    }
}
