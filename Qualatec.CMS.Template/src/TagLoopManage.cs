/*
 * Expands <loop name="..." var="...">...</loop> blocks by repeating the body once for each row of
 * a DataTable taken from PageInfo. LoopTagOperate pairs the first opening tag in the buffer with
 * its balancing close by counting nesting. It rewrites $var in each copy to $var.rowIndex so that
 * the variable tags address that row, then replaces the whole block with the copies.
 * GetTableForLoop finds the table either in dbHashtable or, for .navigation names, in a column of
 * a stored row read by GetObject.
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
    internal class TagLoopManage
    {
        #region 解析loop标签


        /// <summary>
        /// 解析CMS动态Loop标签
        /// </summary>
        /// <param name="strBuilderHtml">当前解析的html</param>
        /// <param name="oMatch">当前要解析的CMS动态Loop标签</param>
        /// <param name="oPageInfo">当前的PageInfo对象</param>
        public static void LoopTagOperate(StringBuilder strBuilderHtml, Match oMatch, PageInfo oPageInfo)
        {
            //取所有loop标签
            MatchCollection loopMatchCollection = GetCollectionLoopGramar(strBuilderHtml.ToString());
            // The scan covers the whole buffer, not only the text after oMatch; fewer than two
            // markers cannot form a pair, so the tag becomes an error marker.
            if (loopMatchCollection.Count <= 1)
            {
                TagUtil.TagsReplace(strBuilderHtml,
                    oMatch,
                    TagsError.GetTagsError(TagsError.TagsErrorAnalysis.RunningError));
                return;
            }

            int beginLoopIndex = -1;
            int endLoopIndex = -1;

            //找到第一个loop标签,也就是成对标签的第一个标签
            for (int i = 0; i < loopMatchCollection.Count; i++)
            {
                Match ooMatch = loopMatchCollection[i];
                if (ooMatch.Groups["TagName"].Value.Trim().ToLower() == "loop")
                {
                    beginLoopIndex = i;
                    break;
                }
            }
            if (beginLoopIndex == -1)
            {
                TagUtil.TagsReplace(strBuilderHtml,
                    oMatch,
                    TagsError.GetTagsError(TagsError.TagsErrorAnalysis.RunningError));
                return;
            }
            //从第一个loop到最后一个loop遍历,找到有匹配的标签
            int tempBefore = 1; //开始为1,为了下面方便运算,但是数值还是1
            int tempLater = 0; //跟上面一个作用,数值还是0,设置为1,根本不匹配的
            // Depth counting: openings after the first add to tempBefore, which is already 1 for
            // the first, closings add to tempLater, and equality marks the matching close.
            // Example: <loop><loop></loop></loop> gives markers 0 to 3; at 1 before is 2, at 2
            // later is 1, at 3 later is 2, so endLoopIndex is 3.
            for (int i = beginLoopIndex + 1; i < loopMatchCollection.Count; i++)
            {
                Match ooMatch = loopMatchCollection[i];
                if (ooMatch.Groups["TagName"].Value.Trim().ToLower() == "loop") tempBefore++;
                else tempLater++;

                if (tempBefore == tempLater)
                {
                    endLoopIndex = i;
                    break;
                }
            }
            // Still -1 when the closings never catch up with the openings.
            if (endLoopIndex <= 0)
            {
                TagUtil.TagsReplace(strBuilderHtml,
                    oMatch,
                    TagsError.GetTagsError(TagsError.TagsErrorAnalysis.RunningError));
                return;
            }
            //第一个被匹配loop到最后一个被匹配的loop之间的html内容,属于此循环的操作对象
            string strLoopContent = strBuilderHtml.ToString().Substring(
                loopMatchCollection[beginLoopIndex].Index,  //开始循环的index
                loopMatchCollection[endLoopIndex].Index - loopMatchCollection[beginLoopIndex].Index + loopMatchCollection[endLoopIndex].Value.Length);

            //解析循环体的循环属性
            Match loopBodyMatch = GetTopOneLoopAttribute(strLoopContent);
            // < !--Loop循环体操作-- > ,当循环体的属性解析循环体成功时候,
            // 才进行循环体内部的具体内容去除掉前后标签的解析 
            StringBuilder willReplaceHtml = new StringBuilder();
            // The block runs from the first opening tag through the full text of its closing
            // match. If the opening tag cannot be parsed, name or var is missing, or the table is
            // empty or absent, the whole block is replaced by an empty string.
            if (loopBodyMatch.Success)//获得当前的正则匹配正确的. 开始所有loop标签
            {
                //去掉开头的loop标签
                string strOldLoopContent = strLoopContent.Replace(loopBodyMatch.Value, "");

                //移除掉末尾的</loop>
                strOldLoopContent = strOldLoopContent.Remove(strOldLoopContent.Length - 7, 7);

                //解析循环体的循环属性:name属性取数据集,var属性取变量
                Dictionary<string, string> tbXmlAttribute = TagUtil.GetAttribute(loopBodyMatch.Groups["attribute"].ToString());
                // By this point the opening tag text has been removed and the last 7 characters,
                // the length of </loop>, have been cut off; name selects the table and var is the
                // prefix rewritten in the body.
                if (tbXmlAttribute.ContainsKey("name") && tbXmlAttribute.ContainsKey("var"))
                {
                    //取是否有标注key标志
                    string strNam = tbXmlAttribute["name"].ToString();
                    string strVar = tbXmlAttribute["var"].ToString();
                    string strKey = "";
                    string strStartValueNum = "";
                    // key names a template variable that is created if missing, and start, if
                    // given, sets its value; in the body, [$key] and $key become a placeholder
                    // that is later filled with the 1-based row number.
                    if (tbXmlAttribute.ContainsKey("key"))
                    {
                        strKey = tbXmlAttribute["key"];
                        strStartValueNum = tbXmlAttribute.ContainsKey("start") ? tbXmlAttribute["start"] : "";
                        if (!oPageInfo.TemplateVars.ContainsKey(strKey

                            )) oPageInfo.TemplateVars.Add(strKey, ""
                                );
                        if (strStartValueNum != "") //固定编号
                            oPageInfo.TemplateVars[strKey] = strStartValueNum;
                    }

                    using (DataTable oDT = GetTableForLoop(strNam, oPageInfo))
                    {
                        if (oDT != null && oDT.Rows.Count > 0)
                        {
                            #region 开始循环遍历
                            // Both the table and its last row are stored under the var name
                            // through TagUtil.SavemHashtable before the body copies are built.
                            TagUtil.SavemHashtable(strVar, oDT, oPageInfo);
                            TagUtil.SavemHashtable(strVar, oDT.Rows[oDT.Rows.Count - 1], oPageInfo);

                            //开始循环
                            //处理循环行号亦添加功能
                            if (strKey != "") strOldLoopContent = strOldLoopContent.Replace("[$" + strKey + "]", "[$Key$]").Replace("$" + strKey, "[$Key$]");
                            // Example: var="r", three rows and body [$r.title] give
                            // [$r.0.title][$r.1.title][$r.2.title]. The (?!\w) check leaves names
                            // such as $rows alone, and because the text comes from a
                            // MatchEvaluator, its $ is not read as a substitution.
                            for (int i = 0; i < oDT.Rows.Count; i++)
                            {
                                willReplaceHtml.Append(Regex.Replace(strOldLoopContent, @"\$" + Regex.Escape(strVar) + @"(?!\w)", m => "$" + strVar + "."
                                                                 + i.ToString()).Replace("[$Key$]", (i + 1).ToString()));
                            }
                            #endregion
                        }
                    }
                }
            }
            // Replaces the block text found above with the joined copies, which are empty when
            // nothing was expanded.
            TagUtil.TagsReplace(strBuilderHtml, strLoopContent, willReplaceHtml.ToString());
        }

        /// <summary>
        /// 取Loop循环体数据集
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="oPageInfo"></param>
        /// <returns></returns>
        private static DataTable GetTableForLoop(string strName, PageInfo oPageInfo)
        {
            DataTable oDT = null;
            // Names containing .navigation, in any case, are read as a column of a stored row: the
            // name gets a leading $ if it lacks one and goes through GetObject, and a value that
            // is not a DataTable gives null.
            if (strName.ToLower().Contains(".navigation"))//导航表,仍然可以从Pinfo中取:存放此类暂时的数据之前请务必创建数据集再调用Pinfo类  
            {
                strName = strName.TrimStart().StartsWith("$") ? strName : "$" + strName.TrimStart();

                object oObj1 = TagLoopManage.GetObject(strName, oPageInfo);
                if (oObj1 is DataTable) return (DataTable)oObj1;
            }
            else
                if (oPageInfo.dbHashtable.ContainsKey(strName) && oPageInfo.dbHashtable[strName] is DataTable)
                {//dbHashtable中的数据:已经添加的数据集,优先加载已经存在的数据集.
                    // Other names are looked up by exact key in dbHashtable, and the entry is used
                    // only when it is a DataTable.
                    oDT = (DataTable)oPageInfo.dbHashtable[strName];
                    return oDT;
                }
            return oDT;
        }


        /// <summary>
        /// 获取loop标签语法的集合
        /// </summary>
        /// <param name="strContent">要解析的标签内容</param>
        /// <returns></returns>
        public static MatchCollection GetCollectionLoopGramar(string strContent)
        {
            // Matches <loop and </loop when followed by whitespace or >, so the TagName group
            // reads loop or /loop.
            return MatchUtil.GetMatchCollectionCommon(strContent, @"<(?<TagName>(([\/]loop)|(loop)))[\s>]");
        }

        /// <summary>
        /// 获取最顶层的一层Loop标签
        /// </summary>
        /// <param name="strHtmlContent">Html内容</param>
        /// <returns></returns>
        public static Match GetTopOneLoopAttribute(string strHtmlContent)
        {
            return MatchUtil.GetMatchCommon(strHtmlContent, @"<loop(?<attribute>[^>]*?)>");
        }

        /// <summary>
        /// 得到循环体的对象
        /// </summary>
        /// <returns></returns>
        public static object GetObject(string strVal, PageInfo oPageInfo)
        {
            // Expects the $set.column form: the DataSet group picks the row entry in
            // dbROWHashtable and var picks the column, and null comes back when any step fails.
            Match oMatch = TagVarManage.GetTopOneDataSetVarWithNoSign(strVal);//还没有带入值的时候,务必把[$]去掉
            if (oMatch.Success)
            {
                string strDataSetName = oMatch.Groups["DataSet"].Value;//DataSet是数据集名称
                string strVar = oMatch.Groups["var"].Value;//是变量名,对应数据集的一个列索引

                if (oPageInfo.dbROWHashtable.ContainsKey(strDataSetName))
                {
                    if (oPageInfo.dbROWHashtable[strDataSetName] is DataRow)
                    {
                        DataRow dr = (DataRow)oPageInfo.dbROWHashtable[strDataSetName];
                        if (dr.Table.Columns.Contains(strVar))
                        {
                            return dr[strVar];
                        }
                    }
                }
            }
            return null;
        }


        #endregion 
    }

}
