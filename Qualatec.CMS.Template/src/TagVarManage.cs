/*
 * Resolves template variable references against page state and writes <Var> tag values into
 * TemplateVars. A reference has one of three shapes, bracketed as [$...] or bare with a leading $:
 * a plain name, DataSet.field, or DataSet.index.field. DataSet.field reads the single-row store
 * (dbROWHashtable), and DataSet.index.field reads a row of a stored table (dbHashtable). A plain
 * name is looked up first as a column of the content table's first row, then in TemplateVars, and
 * finally through the data layer, whose non-empty results are cached in TemplateVars. GetVarValue
 * resolves one reference per call, so ReplaceAllVars repeats it until the text stops changing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using Qualatec.CMS.Common;
using Qualatec.CMS.Template;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;

namespace Qualatec.CMS.Template
{
    /// <summary>
    /// 原模板解析类
    /// </summary>
    internal class TagVarManage
    {

        /// <summary>
        /// 临时模板变量获取
        /// </summary>
        /// <param name="strBuilderHtml">原模板html串</param>
        /// <param name="oMatch">临时模板变量获取标签</param>
        public static void VarTagOperate(StringBuilder strBuilderHtml, Match oMatch, PageInfo oPageInfo)
        {
            // A valid <Var> tag is replaced by this single space rather than by an error message.
            string strError = " ";
            // The search for <Var ...> starts at the caller's match position, not at the start of
            // the template.
            Match oattribteMatch = TagVarManage.GetTopOneVarCMSTag(strBuilderHtml.ToString(), oMatch);
            if (oattribteMatch.Success)
            {
                Dictionary<string, string> DictionaryAttribute = TagUtil.GetAttribute(oattribteMatch.Groups["attribute"].ToString());
                // Both attributes are required, and GetAttribute already drops empty values. For
                // example, <Var name="Site" value="A"> stores TemplateVars["Site"] = "A"; the name
                // value keeps its case even though attribute keys are lowercased.
                if (DictionaryAttribute.ContainsKey("name") && DictionaryAttribute.ContainsKey("value"))
                {
                    if (!oPageInfo.TemplateVars.ContainsKey(DictionaryAttribute["name"]))
                        oPageInfo.TemplateVars.Add(DictionaryAttribute["name"], DictionaryAttribute["value"]);
                    else
                        oPageInfo.TemplateVars[DictionaryAttribute["name"]] = DictionaryAttribute["value"];
                }
                else
                {
                    strError = TagsError.GetTagsError(TagsError.TagsErrorAnalysis.ArrtibuteError);
                }
                // The tag text is replaced at its first occurrence in the builder, which is the
                // TagsReplace rule.
                TagUtil.TagsReplace(strBuilderHtml, oattribteMatch, strError);
            }
            else
            {
                // No <Var> tag was found at or after the match, so the original match is replaced
                // by the running-error text.
                TagUtil.TagsReplace(strBuilderHtml, oMatch, TagsError.GetTagsError(TagsError.TagsErrorAnalysis.RunningError));
            }

        }


        /// <summary>
        /// 索引变量执行
        /// </summary>
        /// <param name="strBuilderHtml">原模板</param>
        /// <param name="oMatch">匹配结果</param>
        public static void IndexVarOperate(StringBuilder strBuilderHtml, Match oMatch, PageInfo m_PageInfo)
        {

            // The checks run from most to least specific (dataset+index+field, then dataset+field,
            // then a lone name), so a match that fills every group takes the indexed path.
            if ((!TypeHelper.IsEmpty(oMatch.Groups["DataSet"])) && (!TypeHelper.IsEmpty(oMatch.Groups["index"])) && (!TypeHelper.IsEmpty(oMatch.Groups["var"])))
            {
                // 输出当前数据集指定索引的变量
                TagUtil.TagsReplace(strBuilderHtml, oMatch, SaveCurrentDataSetIndexVar(oMatch, m_PageInfo));

            }
            else if ((!TypeHelper.IsEmpty(oMatch.Groups["DataSet"])) && (!TypeHelper.IsEmpty(oMatch.Groups["var"])))
            {
                //输出当前数据集变量
                TagUtil.TagsReplace(strBuilderHtml, oMatch, SaveCurrentDataSetVar(oMatch, m_PageInfo));
            }
            else if (!TypeHelper.IsEmpty(oMatch.Groups["var"]))
            {
                // 输出当前可用字段或临时变量
                if ((oMatch.Groups["var"].Value.Trim() == m_PageInfo.ContentTableIndexFiledOut) && (m_PageInfo.TemplateTypeOut == EnumList.TemplateType.列表) && (m_PageInfo.ContentCutFlag))
                {
                    // In a list template with ContentCutFlag set, a reference to the content index
                    // field is not resolved. It becomes a placeholder element instead; for a field
                    // named Content this is "<Content/>".
                    TagUtil.TagsReplace(strBuilderHtml, oMatch, "<" + m_PageInfo.ContentTableIndexFiledOut + "/>");
                }
                else
                    TagUtil.TagsReplace(strBuilderHtml, oMatch, SaveCurrentSingleVar(oMatch, m_PageInfo));
            }

        }

        /// <summary>
        /// 正则表达式包含替换
        /// </summary>
        /// <param name="strVal"></param>
        /// <param name="m_PageInfo"></param>
        /// <returns></returns>
        public static string GetCMSTagVars(string strVal ,PageInfo m_PageInfo)
        {

            // Each comma-separated item holding "{" or "[" has its braces turned into brackets and
            // goes through GetVarValue; other items pass through unchanged. For example, "{$id},5"
            // becomes the resolved value of "[$id]" followed by ",5". A value that itself contains
            // a comma is never split again.
            string strResult = ""; string strVarItem;

            string[] arrParam = strVal.Split(new char[] { ',' });
            for (int i=0;i<arrParam.Length;i++)
            {
                strVarItem=arrParam[i];
                if (strVarItem.Contains("{") || strVarItem.Contains("["))
                {
                    strResult += GetVarValue(strVarItem.Replace("{", "[").Replace("}", "]"), m_PageInfo)+",";
                }
                else
                {
                    strResult += strVarItem + ",";
                }
            }
            // Only the comma added by the loop is trimmed. For example, "a," splits into "a" and
            // "", is built as "a,,", and returns "a,". An empty input returns "".
            if (strResult.EndsWith(",")) strResult=strResult.Remove(strResult.Length - 1);
            return strResult;
        }

        public static string ReplaceAllVars(string strExp,PageInfo m_PageInfo)
        {
            // The "{$" check never leads to a substitution, because GetVarValue's patterns only
            // match "[$". The no-progress break below ends the loop in that case.
            while (strExp.Contains("[$") || strExp.Contains("{$") )
            {
                // Each pass replaces every occurrence of the text of the first reference found.
                string strNext = GetVarValue(strExp, m_PageInfo);
                // Without this break, text such as "[$a-b]", which contains "[$" but matches no
                // pattern, would loop forever.
                if (strNext == strExp) break;
                strExp = strNext;
            }
            return strExp;
        }

        /// <summary>
        /// 取得字符串中变量的值。
        /// </summary>
        /// <param name="strVal">包含变量的字符串。</param>
        /// <returns>字符串中的变量值。</returns>
        public static string GetVarValue(string strVal,PageInfo m_PageInfo)
        {

            string oldVar = "", newVar = "";
            bool blnSet = false;
            Match oMatch;
            //获取模板变量输出标签$var$
            oMatch = TagVarManage.GetTopOneDataSetIndexVar(strVal);
            if (oMatch.Success)
            {
                //确定{$DataSet.index.var}可以被匹配
                return strVal.Replace(oMatch.Value, SaveCurrentDataSetIndexVar(oMatch, m_PageInfo));
            }
            else
            {
                // This pattern allows only one dot, so it cannot claim an indexed reference left
                // over from the previous check.
                oMatch = TagVarManage.GetTopOneDataSetVar(strVal);
                if (oMatch.Success)
                {
                    //确定{$DataSet.var}可以被匹配
                    return strVal.Replace(oMatch.Value, SaveCurrentDataSetVar(oMatch,m_PageInfo));
                }
                else
                {
                    oMatch = TagVarManage.GetTopOneContentVar(strVal);
                    if (oMatch.Success)
                    {
                        //确定{$变量字段名}可以被匹配
                        oldVar = oMatch.Groups["var"].Value;
                        // SaveContentFied sets blnSet on both of its paths, so this starting value
                        // never reaches the check below.
                        blnSet = true;

                        // A name that is neither a content column nor a template variable resolves
                        // to "", so the reference is simply removed from the text.
                        newVar = SaveContentFied(oldVar, ref blnSet, m_PageInfo);
                        if (!blnSet)
                        {
                            //如果不是字段，则当做模板变量进行保存
                            newVar = SaveTemplateVar(oldVar, ref blnSet, m_PageInfo);
                        }
                        // Only the matched reference is replaced; other references wait for the
                        // next call, as in ReplaceAllVars.
                        return strVal.Replace(oMatch.Value, newVar);
                    }
                    else return strVal;
                }
            }
           
            
        }

        /// <summary>
        /// 取得字符串中变量的值（变量不包含[$ ]）。
        /// </summary>
        /// <param name="strVal">包含变量的字符串。</param>
        /// <returns>字符串中的变量值。</returns>
        public static string SaveVarValueWithNoSign(string strVal,PageInfo oPageInfo)
        {

            // oldVar stays "" unless a reference is found, and that drives the unchanged return at
            // the end.
            string oldVar = "", newVar = "";
            bool blnSet = false;
            Match oMatch ;

            // All leading "[" and trailing "]" characters are stripped. For example,
            // "[[$ds.title]]" becomes "$ds.title".
            while (strVal.StartsWith("["))
            {
                strVal = strVal.Remove(0, 1);
            }
            // After stripping, the bare $ patterns are tried from most to least specific.
            while (strVal.EndsWith("]"))
            {
                strVal = strVal.Remove(strVal.Length - 1, 1);
            }


            //获取模板变量输出标签$var$
            oMatch = TagVarManage.GetTopOneDataSetIndexVarWithNoSign(strVal);
            // The bare indexed form needs at least one digit, unlike the bracketed form, which
            // accepts an empty index.
            if (oMatch.Success)
            {
                //确定{$DataSet.index.var}可以被匹配
                oldVar = oMatch.Value; newVar = SaveCurrentDataSetIndexVar(oMatch, oPageInfo);
            }
            else
            {
                oMatch = TagVarManage.GetTopOneDataSetVarWithNoSign(strVal);
                if (oMatch.Success)
                {
                    //确定{$DataSet.var}可以被匹配
                    oldVar = oMatch.Value; newVar = SaveCurrentDataSetVar(oMatch, oPageInfo);
                }
                else
                {
                    oMatch = TagVarManage.GetTopOneContentVarWithNoSign(strVal);
                    if (oMatch.Success)
                    {
                        //确定{$var}可以被匹配
                        oldVar = oMatch.Groups["var"].Value;
                        blnSet = true;

                        // The lookup order matches GetVarValue: content column first, then
                        // template variable; an unknown name gives "".
                        newVar = SaveContentFied(oldVar, ref blnSet, oPageInfo);
                        if (!blnSet)
                        {
                            //如果不是字段，则当做模板变量进行保存
                            newVar = SaveTemplateVar(oldVar, ref blnSet, oPageInfo);
                        }
                        // Putting the $ back lets the replace below target "$name" rather than the
                        // bare name.
                        oldVar = "$" + oldVar;
                    }
                }
            }
            // The value is made into a double-quoted literal. 'abc' has its single quotes swapped
            // for double quotes, and abc becomes "abc". A value with a double quote at either end,
            // such as "abc or abc", is left as is.
            if (oldVar != "")
            {
                if (newVar.Trim().StartsWith("'") && newVar.Trim().EndsWith("'"))
                {
                    newVar = newVar.Remove(0, 1).Insert(0, "\"");
                    newVar = newVar.Remove(newVar.Length - 1, 1).Insert(newVar.Length - 1, "\"");
                }
                else
                    if (!newVar.Trim().StartsWith("\"") && !newVar.Trim().EndsWith("\"")) newVar = "\"" + newVar + "\"";

                // Every occurrence of oldVar in the stripped string is replaced by the quoted
                // value.
                return strVal.Replace(oldVar, newVar);
            }
            else return strVal;
        }

        /// <summary>
        /// 取得字符串中变量为$var$的自定义标签变量的值（变量类型DataSet.var或$var$）。
        /// </summary>
        /// <param name="strVal">包含变量的字符串。</param>
        /// <returns>自定义标签中属性Data指定的DataSet的object，如果不存在，则返回空</returns>
        public static object GetObject(string strVal,PageInfo oPageInfo)
        {

            // Only the bare DataSet.field shape is read, and only from the single-row store. The
            // raw column value is returned, so a database null comes back as DBNull.Value rather
            // than as a string.
            Match oMatch = TagVarManage.GetTopOneDataSetVarWithNoSign(strVal);
            if (oMatch.Success)
            {
                string strDataSet = oMatch.Groups["DataSet"].Value;
                string strField = oMatch.Groups["var"].Value;
                if (oPageInfo.dbROWHashtable.ContainsKey(strDataSet))
                {
                    if (oPageInfo.dbROWHashtable[strDataSet] is DataRow)
                    {
                        DataRow dr = (DataRow)oPageInfo.dbROWHashtable[strDataSet];
                        if (dr.Table.Columns.Contains(strField))
                        {
                              return dr[strField];
                        }
                    }
                }
            }
            // null covers an unmatched string, an unknown dataset, a stored value that is not a
            // DataRow, and a missing column.
            return null;
        }

        /// <summary>
        /// 取得字符串中当前数据集中的某个字段的值（当前数据集）
        /// </summary>
        /// <param name="oDataSetMatch">数据集变量匹配结果</param>
        /// <param name="oPageInfo">当前页面管理类</param>
        /// <returns>当前数据集中的某个字段或临时变量的值，如果不存在，则返回"没有找到相应的变量"</returns>
        public static string SaveCurrentDataSetVar(Match oDataSetMatch, PageInfo oPageInfo)
        {
            string strDataSet = oDataSetMatch.Groups["DataSet"].Value;
            string strField=oDataSetMatch.Groups["var"].Value;
            
            // Only the single-row store is consulted; a table saved under the same name is ignored
            // by this shape.
            if (oPageInfo.dbROWHashtable.ContainsKey(strDataSet))
            {
                if (oPageInfo.dbROWHashtable[strDataSet] is DataRow)
                {
                    DataRow dr = (DataRow)oPageInfo.dbROWHashtable[strDataSet];
                    if (dr.Table.Columns.Contains(strField))
                    {
                        // A database null in the column converts to "".
                        return dr[strField].ToString();
                    }
                }
            }
            
            // Failure returns visible error text rather than "", unlike a plain name that cannot
            // be found.
            return TagsError.GetTagsError(TagsError.TagsErrorAnalysis.NotFoundVar);
        }
        /// <summary>
        /// 取得字符串中当前数据集中的某个字段或模板临时变量的值（当前数据集+数据集索引）
        /// </summary>
        /// <param name="oDataSetindexMatch">数据集索引变量匹配结果</param>
        /// <param name="oPageInfo">当前页面管理类</param>
        /// <returns>当前数据集中的某个字段或临时变量的值，如果不存在，则返回"没有找到相应的变量"</returns>
        public static string SaveCurrentDataSetIndexVar(Match oDataSetindexMatch, PageInfo oPageInfo)
        {

            string strDataSet = oDataSetindexMatch.Groups["DataSet"].Value;
            string strField = oDataSetindexMatch.Groups["var"].Value;
            string strIndex = oDataSetindexMatch.Groups["index"].Value;
            // Index 0 reads the stored single row when no table is stored under that name; a loop
            // stores both, and its row is the last one.
            int index= TypeHelper.ParseInt(strIndex);
            //如果查找记录为0则直接取值。
            if (index==0)
                if (oPageInfo.dbROWHashtable.ContainsKey(strDataSet) && !oPageInfo.dbHashtable.ContainsKey(strDataSet))
                {
                    if (oPageInfo.dbROWHashtable[strDataSet] is DataRow)
                    {
                        DataRow dr = (DataRow)oPageInfo.dbROWHashtable[strDataSet];
                        // A null field in the stored row falls through to the table lookup below.
                        // If no table is stored under that name, the result is the not-found text.
                        if (!dr.IsNull(strField))
                        {
                            return dr[strField].ToString();
                        }
                    }
                }
            if (oPageInfo.dbHashtable.ContainsKey(strDataSet))
            {
                if (oPageInfo.dbHashtable[strDataSet] is DataTable)
                {
                    DataTable dt = (DataTable)oPageInfo.dbHashtable[strDataSet];
                    // The index must be below the row count. For a three-row table,
                    // [$news.2.title] reads Rows[2], while [$news.3.title] returns the not-found
                    // text.
                    if (dt.Rows.Count >= index + 1 && dt.Columns.Contains(strField))
                    {
                        return dt.Rows[index][strField].ToString();
                    }
                }
            }

            // Reached for an unknown dataset, a stored value that is not a table, an index out of
            // range or a missing column.
            return TagsError.GetTagsError(TagsError.TagsErrorAnalysis.NotFoundVar);
        }





        /// <summary>
        /// 取得字符串中变量的值（$var$但是不显示标记）。
        /// </summary>
        /// <param name="oVarMatch">变量匹配结果</param>
        /// <returns>字符串中的变量值。</returns>
        public static string SaveCurrentSingleVar(Match oVarMatch, PageInfo oPageInfo)
        {
            string strField;
            strField=oVarMatch.Groups["var"].Value;
            //先判断是字段
            bool blnSet = true;
            // Content fields shadow template variables: a page column named like a <Var> name
            // wins. If neither exists, the result is "" and not the not-found text.
            string tempValue = SaveContentFied(strField, ref blnSet,oPageInfo);
            if (blnSet)
                return tempValue;
            else if (!blnSet)
            {
                //如果不是字段，则当做模板变量进行保存
                tempValue = SaveTemplateVar(strField, ref blnSet, oPageInfo);
                return tempValue;
            }
            else return TypeHelper.IsEmpty(tempValue) ? TagsError.GetTagsError(TagsError.TagsErrorAnalysis.NotFoundVar) : tempValue;
        }


        /// <summary>
        /// 保存内容字段
        /// </summary>
        /// <param name="strFieldName"></param>
        /// <param name="blnSet"></param>
        /// <param name="oPageInfo"></param>
        /// <returns></returns>
        private static string SaveContentFied(string strFieldName, ref bool blnSet, PageInfo oPageInfo)
        {
            // Only the first row of ContentTableOut is read. A null table, zero rows or a missing
            // column all report not set and return "".
            if (oPageInfo.ContentTableOut != null && oPageInfo.ContentTableOut.Rows.Count > 0 && oPageInfo.ContentTableOut.Columns.Contains(strFieldName))
            {
                blnSet = true;
                return oPageInfo.ContentTableOut.Rows[0][strFieldName].ToString();
            }
            else
            {
                blnSet = false;
                return "";
            }
        }
        /// <summary>
        /// 保存模板临时变量
        /// </summary>
        /// <param name="strName">模板临时变量名</param>
        /// <param name="blnSet">控制保存是否成功</param>
        /// <param name="m_PageInfo">当前页面信息类</param>
        /// <returns>没有返回空字符串和控制</returns>
        private static string SaveTemplateVar(string strName, ref bool blnSet, PageInfo m_PageInfo)
        {

            // Page-level variables, including those set by <Var> tags, take precedence over
            // data-layer values.
            if (m_PageInfo.TemplateVars.Keys.Contains(strName))
            {
                blnSet = true;
                return m_PageInfo.TemplateVars[strName];
            }
            // The data layer is asked only on a miss in TemplateVars.
            string strTemp = PageAccess.m_IDAL.GetTemplateVar(strName);
            // A non-empty result is cached in TemplateVars, so later lookups skip the data layer.
            // An empty result is not cached, so every later lookup of that name queries again.
            if (strTemp != "")
            {
                // The key cannot already exist here, because the check above returned for existing
                // keys.
                m_PageInfo.TemplateVars.Add(strName, strTemp);
                blnSet = true;
                return strTemp;
            }
            else
            {
                blnSet = false;
                return "";
            }
        }

        #region 标签最外层匹配$开头为字段或变量[$变量或[$数据集索引000.字段]

        /// <summary>
        /// 匹配[$变量或[$数据集索引000.字段]
        /// </summary>
        /// <param name="strHtmlContent"></param>
        /// <returns></returns>
        public static Match GetTopOneAlltypeVar(string strHtmlContent)
        {

            // The alternatives are tried in order (indexed, then dataset, then plain), and every
            // part may be empty. For example, "[$news.0.title]" gives DataSet news, index 0, var
            // title, and "[$]" matches with an empty var.
            return MatchUtil.GetMatchCommon(strHtmlContent, @"\[\$(((?<DataSet>(\w)*)[.](?<index>(\d)*)[.](?<var>(\w)*))|((?<DataSet>(\w)*)[.](?<var>(\w)*))|((?<var>\w*)))\]");
        }


        /// <summary>
        /// 匹配[$变量]
        /// </summary>
        /// <param name="strHtmlContent"></param>
        /// <returns></returns>
        public static Match GetTopOneContentVar(string strHtmlContent)
        {

            // A dotted reference such as "[$news.title]" does not match, because \w excludes the
            // dot and the closing bracket must follow the name.
            return MatchUtil.GetMatchCommon(strHtmlContent, @"\[\$(?<var>\w*)\]");
        }


        /// <summary>
        ///匹配[$变量.字段]
        /// </summary>
        /// <param name="strHtmlContent"></param>
        /// <returns></returns>
        public static Match GetTopOneDataSetVar(string strHtmlContent)
        {

            // Exactly one dot is allowed, so "[$news.title]" gives DataSet news and var title,
            // while "[$news.0.title]" does not match.
            return MatchUtil.GetMatchCommon(strHtmlContent, @"\[\$(?<DataSet>(\w)*)[.](?<var>(\w)*)\]");
        }


        /// <summary>
        ///匹配[$数据集索引000.字段]
        /// </summary>
        /// <param name="strHtmlContent"></param>
        /// <returns></returns>
        public static Match GetTopOneDataSetIndexVar(string strHtmlContent)
        {

            // The index group allows zero digits, so "[$news..title]" also matches, with an empty
            // index.
            return MatchUtil.GetMatchCommon(strHtmlContent, @"\[\$(?<DataSet>(\w)*)[.](?<index>(\d)*)[.](?<var>(\w)*)\]");
        }
        #endregion

        #region 标签最外层匹配$开头为字段或变量不带正反[][$变量或[$数据集索引000.字段]

        /// <summary>
        /// 匹配$变量
        /// </summary>
        /// <param name="strHtmlContent"></param>
        /// <returns></returns>
        public static Match GetTopOneContentVarWithNoSign(string strHtmlContent)
        {

            // Without brackets this pattern also matches the "$news" prefix of "$news.title",
            // which is why callers try the dotted shapes first.
            return MatchUtil.GetMatchCommon(strHtmlContent, @"\$(?<var>\w*)");
        }


        /// <summary>
        ///匹配$变量.字段
        /// </summary>
        /// <param name="strHtmlContent"></param>
        /// <returns></returns>
        public static Match GetTopOneDataSetVarWithNoSign(string strHtmlContent)
        {

            // Unanchored, this pattern matches "$news.0" inside "$news.0.title" (var 0), which is
            // why the indexed shape is tried before it.
            return MatchUtil.GetMatchCommon(strHtmlContent, @"\$(?<DataSet>(\w)*)[.](?<var>(\w)*)");
        }


        /// <summary>
        ///匹配$数据集索引000.字段
        /// </summary>
        /// <param name="strHtmlContent"></param>
        /// <returns></returns>
        public static Match GetTopOneDataSetIndexVarWithNoSign(string strHtmlContent)
        {

            // At least one digit is required, and the dot after the lazy digits still makes it
            // consume the whole number. For example, "$news.12.title" gives index 12.
            return MatchUtil.GetMatchCommon(strHtmlContent, @"\$(?<DataSet>(\w)*)[.](?<index>(\d)+?)[.](?<var>(\w)*)");
        }
        #endregion

        /// <summary>
        /// The pattern is case-insensitive, so "&lt;var" matches too. [^&gt;] requires at least one
        /// character after the name, so a bare "&lt;Var&gt;" has no attribute group and is not
        /// matched.
        /// </summary>
        public static Match GetTopOneVarCMSTag(string strHtmlContent, Match oMatch)
        {
            // The lazy ".*?" stops at the first ">" after the tag name, so later tags on the same
            // line stay outside the attribute group.
            return MatchUtil.GetMatchCommon(strHtmlContent, @"<Var(?<attribute>([^>]).*?)>", oMatch);
        }
    }
}
