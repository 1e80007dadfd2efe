/*
 * Helpers that splice replacement text into template HTML and write values into the PageInfo
 * stores. The TagsReplace overloads find the first occurrence of the matched text, not the match's
 * own Index, then remove it and insert the new value. ReplaceByRegex replaces the first regex
 * match, or the pattern text literally when nothing matches. SavemHashtable routes tables and rows
 * into separate page stores, and SavemTemplateVar upserts a template variable. GetAttribute parses
 * name="value" pairs into a dictionary with lowercased keys.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;

namespace Qualatec.CMS.Template
{
    /// <summary>
    /// 标签替换工具类
    /// </summary>
    internal class TagUtil
    {

		/// <summary>
		/// 将标签当前图片字符串替换为别的字符串
		/// </summary>
		/// <param name="strBuilderHtml"></param>
		/// <param name="oMatch"></param>
		/// <param name="strTagsValue"></param>
        public static void TagsReplace(StringBuilder strBuilderHtml, Match oMatch, string strTagsValue)
        {
            //将标签当前图片字符串替换为strTagsValue
            int startIndex = strBuilderHtml.ToString().IndexOf(oMatch.Value);
            // The position comes from IndexOf on the matched text. If the same text appears
            // earlier in the builder, that earlier copy is the one replaced. The text must still
            // be present: IndexOf returns -1 otherwise, and Remove then throws
            // ArgumentOutOfRangeException.
            strBuilderHtml.Remove(startIndex, oMatch.Value.Length);
            // When TypeHelper.IsEmpty reports the value empty, the tag is only deleted and nothing
            // is inserted.
            if (!TypeHelper.IsEmpty(strTagsValue))
            {
                strBuilderHtml.Insert(startIndex, strTagsValue);
            }
        }
		/// <summary>
		/// 将标签当前图片字符串替换为别的字符串
		/// </summary>
		/// <param name="strHtml"></param>
		/// <param name="oMatch"></param>
		/// <param name="strTagsValue"></param>
        public static void TagsReplace(ref string strHtml, Match oMatch, string strTagsValue)
        {
            //将标签当前图片字符串替换为strTagsValue
            int startIndex = strHtml.ToString().IndexOf(oMatch.Value);
            // Strings are immutable, so each step reassigns strHtml, and the caller sees the
            // result through the ref parameter.
            strHtml = strHtml.Remove(startIndex, oMatch.Value.Length);
            if (!TypeHelper.IsEmpty(strTagsValue))
            {
                strHtml = strHtml.Insert(startIndex, strTagsValue);
            }
        }

		/// <summary>
		/// 根据正则表达式替换字符串
		/// </summary>
		/// <param name="strBuilderHtml"></param>
		/// <param name="regex"></param>
		/// <param name="strValue"></param>
        public static void ReplaceByRegex(StringBuilder strBuilderHtml, string regex, string strValue)
        {
            // Only the first match of the pattern is handled per call.
            Match oMatch = MatchUtil.GetMatchCommon(strBuilderHtml.ToString(), regex);
            // Without a regex match, StringBuilder.Replace treats the pattern as plain text and
            // replaces every literal occurrence of it.
            if (oMatch.Success)
            {
                TagsReplace(strBuilderHtml, oMatch, strValue);
            }
            else
                strBuilderHtml.Replace(regex, strValue);
        }
		/// <summary>
		/// 替换字符串
		/// </summary>
		/// <param name="strBuilderHtml"></param>
		/// <param name="strold"></param>
		/// <param name="strValue"></param>
        public static void TagsReplace(StringBuilder strBuilderHtml, string strold, string strValue)
        {
            //将标签当前图片字符串替换为strTagsValue
            int startIndex = strBuilderHtml.ToString().IndexOf(strold);
            // The same first-occurrence rule applies here to a plain string instead of a Match.
            strBuilderHtml.Remove(startIndex, strold.Length);
            if (!TypeHelper.IsEmpty(strValue))
            {
                strBuilderHtml.Insert(startIndex, strValue);
            }
        }
        /// <summary>
        /// 保存返回类型为DateTable的变量，以作为CMS标签的调用[$<0,Notice.Title>]
        /// </summary>
        /// <param name="key">数据集键名称</param>
        /// <param name="value">数据集键值</param>
        /// <param name="oPageInfo">当前页面信息类</param>
        public static void SavemHashtable(object key, object value,PageInfo oPageInfo)
        {
            //自定义标签专用数据集
            if (value is DataTable)
            {
                // Removing before adding lets a later tag that uses the same key replace the
                // earlier table instead of colliding with it.
                if (oPageInfo.dbHashtable.ContainsKey(key))
                {
                    oPageInfo.dbHashtable.Remove(key);
                }
                oPageInfo.dbHashtable.Add(key, value);
            }
            // DataTable and DataRow are unrelated types, so at most one branch stores the value.
            // Any other value is silently ignored.
            if (value is DataRow)
            {
                if (oPageInfo.dbROWHashtable.ContainsKey(key))
                {
                    oPageInfo.dbROWHashtable.Remove(key);
                }
                oPageInfo.dbROWHashtable.Add(key, value);
            }
        }

        
        /// <summary>
        /// 添加模板临时变量
        /// </summary>
        /// <param name="key">变量键名。</param>
        /// <param name="value">变量键值。</param>
        /// <param name="oPageInfo">当前页面信息类</param>
        public static void SavemTemplateVar(string key, string value, PageInfo oPageInfo)
        {
            // Adding when absent and then assigning through the indexer makes this an upsert: the
            // last value saved for a key wins.
            if (!oPageInfo.TemplateVars.ContainsKey(key))
                oPageInfo.TemplateVars.Add(key, value);
            oPageInfo.TemplateVars[key] = value;
        }

        /// <summary>
        /// 获取所有的键的name和value
        /// </summary>
        /// <param name="strHtmlContent"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetAttribute( string strHtmlContent)
        {
            Dictionary<string, string> dicResult = new Dictionary<string, string>();
            // Names may be empty (\w*), but a value needs at least one character and cannot
            // contain a double quote. For example, a="" is skipped, and title=" News " yields the
            // pair ("title", "News") after trimming.
            Regex grex = new Regex(@"(?<name>\w*)=""(?<value>[^""]+?)""", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            MatchCollection matchList = grex.Matches(strHtmlContent);
            if (matchList.Count > 0)
            {
                foreach (Match oMatch in matchList)
                {
                    // Names are trimmed and lowercased, so Title="a" and title="b" share one key.
                    // The later pair overwrites the earlier one.
                    if (!dicResult.ContainsKey(oMatch.Groups["name"].Value.Trim().ToLower()))
                    {
                        dicResult.Add(oMatch.Groups["name"].Value.Trim().ToLower(), oMatch.Groups["value"].Value.Trim());
                    }
                    else
                        dicResult[oMatch.Groups["name"].Value.Trim().ToLower()] = oMatch.Groups["value"].Value.Trim();
                }
                // Both branches return the same dictionary, which is empty when no pairs matched.
                return dicResult;
               
            }
            else
                return dicResult;
        }
    }
}
