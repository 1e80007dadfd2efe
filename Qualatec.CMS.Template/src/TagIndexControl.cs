/*
 * Drives tag resolution for one HTML buffer: TagsAnalysis keeps finding the leftmost tag of any
 * kind in the whole current text and hands it to the complex-tag, variable or function handler.
 * Because the scan restarts from the top each time, every handler must replace or remove the text
 * it matched, or the same match comes back. The helpers below expose the combined pattern and its
 * three parts separately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;

namespace Qualatec.CMS.Template
{
    internal class TagIndexControl
    {
        /// <summary>
        /// 从复杂标签或变量或函数开始解析
        /// </summary>
        /// <param name="strBuilderHtml">操作对象</param>
        /// <param name="oPageInfo">当前PageInfo对象</param>
        public static void TagsAnalysis(StringBuilder strBuilderHtml, PageInfo oPageInfo)
        {
            Match oMakTemp = null;
            //flag标记控制标记的类型
            int flag = -1;

            // Each round re-reads the buffer, so text inserted by a handler is scanned in the next
            // round.
            while ((oMakTemp = GetTopOneAnalysisTag(strBuilderHtml.ToString(), ref flag)).Success && flag != -1)
            {
                switch (flag)
                {
                    case 0:
                        ComplexTagAnalysisIndex.ComplexTagAnalysisIndexControl(strBuilderHtml, oMakTemp, oPageInfo);
                        break;
                    case 1:
                        TagVarManage.IndexVarOperate(strBuilderHtml, oMakTemp, oPageInfo);
                        break;
                    case 2:
                        TagsFuncManage.FuncTagOperate(strBuilderHtml, oMakTemp, oPageInfo);
                        break;
                }
                // Stops early once a page-list tag has been found but not yet processed, according
                // to the PageInfo flags; the list, recommendation and search handlers run a second
                // pass after their End step.
                if (oPageInfo.FindPageListTagInner && !oPageInfo.PageListTagOperedOut)
                    return;
            }

        }

        #region 标签&&变量集合操作


        /// <summary>
        /// 获取最顶部被解析的标签:复杂标签或行数或函数
        /// </summary>
        /// <param name="strHtml">要解析的Html</param>
        /// <param name="index">被解析对象的标示</param>
        /// <returns></returns>
        public static Match GetTopOneAnalysisTag(string strHtml, ref int index)
        {
            // Flag 0 means a complex tag, 2 a [@func(...)] call, 1 a [$...] variable, and -1 that
            // nothing is left. A bare [$] matches with every group empty and still counts as a
            // variable.
            Match m = GetTopOneAnalysisTag(strHtml);
            if (m.Success)
            {
                if (!TypeHelper.IsEmpty(m.Groups["TagName"].Value)) index = 0;
                else if (!TypeHelper.IsEmpty(m.Groups["func"].Value)) index = 2;
                else
                    index = 1;
            }
            else
                index = -1;



            return m;
        }
        /// <summary>
        /// 获取最顶层的一个需要处理的对象,这个对象可能是载入标签,可能是cms标签
        /// </summary>
        /// <param name="strHtmlContent">Html内容</param>
        /// <returns></returns>
        public static Match GetTopOneAnalysisTag(string strHtmlContent)
        {
            // Three alternatives: an opening <include, <cms, <if, <op, <var or <loop followed by
            // whitespace; [$var], [$set.var] or [$set.n.var]; and [@name(params)]. Only the
            // opening of a complex tag is matched.
            return MatchUtil.GetMatchCommon(strHtmlContent,
                                            @"(<(?<TagName>((include)|(cms)|(if)|(op)|(var)|(loop)))\s)|(\[\$(((?<DataSet>(\w)*)[.](?<index>(\d)*)[.](?<var>(\w)*))|((?<DataSet>(\w)*)[.](?<var>(\w)*))|((?<var>\w*)))\])|([\[][@](?<func>((\w)|[!])+?)[(](?<param>[\s\S]*?)[)][\]])");
        }

        /// <summary>
        /// 获取最顶层的一层cms标签
        /// </summary>
        /// <param name="strHtmlContent">Html内容</param>
        /// <returns></returns>
        public static Match GetTopOneComplexTag(string strHtmlContent)
        {
            return MatchUtil.GetMatchCommon(strHtmlContent, @"<(?<TagName>((include)|(cms)|(if)|(op)|(var)|(loop)))\s");
        }

        /// <summary>
        /// 取第一匹配的索引标签:[$n.var]-变量带序号的形式
        /// </summary>
        /// <param name="strHtmlContent"></param>
        /// <returns></returns>
        public static Match GetTopOneAlltypeVar(string strHtmlContent)
        {
            return MatchUtil.GetMatchCommon(strHtmlContent, @"\[\$(((?<DataSet>(\w)*)[.](?<index>(\d)*)[.](?<var>(\w)*))|((?<DataSet>(\w)*)[.](?<var>(\w)*))|((?<var>\w*)))\]");
        }

        /// <summary>
        /// 取第一匹配的动态函数
        /// </summary>
        /// <param name="strHtmlContent"></param>
        /// <returns></returns>
        public static Match GetTopOneFuncTag(string strHtmlContent)
        {
            return MatchUtil.GetMatchCommon(strHtmlContent, @"[\[][@](?<func>((\w)|[!])+?)[(](?<param>[\s\S]*?)[)][\]]");
        }


        /// <summary>
        /// 获取从左侧为起点,左边最接近的匹配对象
        /// </summary>
        /// <param name="oMatchList"></param>
        /// <returns></returns>
        public static int SelectTopMatch(List<Match> oMatchList)
        {
            // Returns the list position of the successful match with the smallest Index, or -1 if
            // none succeeded; on equal Index the earlier entry is kept because the comparison is
            // strict.
            int restultIndex = -1;

            int preSelect = int.MaxValue;
            for (int i = 0; i < oMatchList.Count; i++)
            {
                if (oMatchList[i].Success)
                {
                    if (oMatchList[i].Index < preSelect)
                    {
                        restultIndex = i;
                        preSelect = oMatchList[i].Index;
                    }
                }
            }
            return restultIndex;
        }
        #endregion


    }
}
