/*
 * Shared static helpers for publishing CMS pages to static HTML files. Page content arrives either
 * as one string or, for paged content, as an ArrayList of page strings. The word-replacement
 * methods rewrite that content through a ref parameter. PubPages then writes each page to disk
 * with a publish-info comment appended and the result passed through the whitespace compressor.
 * GetReplaceList loads a node's replacement rules, which feed the first WordReplaceForPub
 * overload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Qualatec.Base.Common;
using Qualatec.CMS.Model;
using Qualatec.CMS.Common;
using Qualatec.CMS.Config;
using Qualatec.CMS.Template;
using System.Text.RegularExpressions;

namespace Qualatec.CMS.Publish
{
    public class PubBase
    {
        /// <summary>
        /// 页面发布信息注释格式
        /// </summary>
        public const string mStrVersion = @"<!-- PagePublishInfo  [  PublishTime: {0} ; Publisher: UserID__{1}、UserName__{2}  ]  Powered by [ TalteLio V1.0 Released ] --->";

        /// <summary>
        /// 获取CMS版本描述信息
        /// </summary>
        public static string getCMSVersion
        {
            // Nothing is cached, so each read repeats the user lookup and takes a new timestamp;
            // PubPages reads it once for every page it writes.
            get
            {
                UserManage.AdminUserInfo oInfo = null;
                try
                {
                    // If the lookup throws or returns something that is not an AdminUserInfo,
                    // oInfo stays null and the comment records user id 0 and the name "NullName".
                    oInfo = Plugin.IAdminUserAccess.GetInstance().getUserBaseInfo() as UserManage.AdminUserInfo;
                }
                catch { /*在第一次访问首页的时候，oInfo=null·*/ }
                if (oInfo == null)
                {
                    return Environment.NewLine + String.Format(PubBase.mStrVersion, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), 0, "NullName");
                }
                else
                {
                    return Environment.NewLine + String.Format(PubBase.mStrVersion, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), oInfo.UserBaseId, oInfo.Name);
                }
            }
        }

        /// <summary>
        /// 获取指定节点下的文字替换列表
        /// </summary>
        /// <param name="oNodeInfo"></param>
        /// <returns></returns>
        public static List<WordReplaceInfo> GetReplaceList(Model.NodeInfo oNodeInfo)
        {
            // Selects rules whose Nodeids field holds the node id between pipe delimiters, so node
            // 12 matches "|12|" but not "|112|".
            return new Business.WordReplaceManage().GetListByCondition(0, " and Nodeids like '%|" + oNodeInfo.NodeId.ToString() + "|%' ", "");
        }

        /// <summary>
        /// 用于发布页面的替换操作
        /// </summary>
        /// <param name="strHtml"></param>
        /// <param name="strold"></param>
        /// <param name="strnew"></param>
        /// <returns></returns>
        public static string WordReplaceInfo(string strHtml, string strold, string strnew)
        {
            // Empty HTML or an empty pattern returns the input unchanged; an empty replacement is
            // allowed and simply deletes each match.
            if (TypeHelper.IsEmpty(strHtml) || TypeHelper.IsEmpty(strold))
                return strHtml;

            try
            {
                // The old value is read as a case-insensitive regular expression, so characters
                // such as "." or "(" keep their regex meaning and the new value may use group
                // references like $1.
                return Regex.Replace(strHtml, strold, strnew, RegexOptions.IgnoreCase | RegexOptions.Multiline);
            }
            catch
            {
                // An invalid pattern makes Regex.Replace throw, and the method falls back to a
                // literal, case-sensitive replace; for example "a(b" cannot be parsed, so only the
                // exact text "a(b" is replaced.
                return strHtml.Replace(strold, strnew);
            }
        }

        /// <summary>
        /// 页面文字替换处理
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="olist"></param>
        public static void WordReplaceForPub(ref object obj, List<Model.WordReplaceInfo> olist)
        {
            /*当前无替换数据，或则加入的替换集合中没数据*/
            if(olist == null || olist.Count <= 0)
                return;

            // Rules run in list order, each on the previous result, so text produced by an earlier
            // rule can be matched by a later one.
            WordReplaceInfo oInfo;
            /*非分页*/
            if (obj is string)
            {
                foreach (WordReplaceInfo item in olist)
                {
                    oInfo = item;
                    obj = WordReplaceInfo(obj.ToString(), oInfo.OldValue, oInfo.NewValue);
                }
            }
                /*分页*/
            else if (obj is ArrayList)
            {
                // The list's elements are overwritten in place, so the caller's ArrayList itself
                // changes, and any element that is not a string is stored back as its ToString
                // text.
                ArrayList olstTemp = obj as ArrayList;
                for (int el = 0; el < olstTemp.Count; el++)
                {
                    foreach (WordReplaceInfo item in olist)
                    {
                        oInfo = item;
                        olstTemp[el] = WordReplaceInfo(olstTemp[el].ToString(), oInfo.OldValue, oInfo.NewValue);
                    }
                }
            }
        }

        /// <summary>
        /// 将指定的文字列表统一替换为新文字
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="strNewWords"></param>
        /// <param name="oStrArray"></param>
        public static void WordReplaceForPub(ref object obj, string strNewWords, string[] oStrArray)
        {
            string each;
            // Every word in oStrArray is replaced by the same strNewWords, in array order; an obj
            // that is neither a string nor an ArrayList is left untouched, as in the other
            // overload.
            if (obj is string)
            {
                foreach (string item in oStrArray)
                {
                    each = item;
                    obj = WordReplaceInfo(obj.ToString(), each, strNewWords);
                }
            }
            else if (obj is ArrayList)
            {
                ArrayList olstTemp = obj as ArrayList;
                for (int el = 0; el < olstTemp.Count; el++)
                {
                    foreach (string item in oStrArray)
                    {
                        each = item;
                        olstTemp[el] = WordReplaceInfo(olstTemp[el].ToString(), each, strNewWords);
                    }
                }
            }
        }

        /// <summary>
        /// 发布HTML页面
        /// </summary>
        /// <param name="PageHtmlobj"></param>
        /// <param name="strRoot"></param>
        /// <param name="strFileName"></param>
        /// <param name="PageExtName"></param>
        /// <param name="intIndexPage"></param>
        public static void PubPages(Object PageHtmlobj, string strRoot, string strFileName, string PageExtName, int intIndexPage)
        {
            /*输出为空，分页为空，文件后缀为空*/
            if (TypeHelper.IsEmpty(strRoot) || TypeHelper.IsEmpty(strFileName) || TypeHelper.IsEmpty(PageExtName))
                return;

            // 判断此内容不是分页内容，只有一页
            if (PageHtmlobj is string)
            {
                // The path is root plus file name plus the suffix ContentPage.GetPageNameNum gives
                // for intIndexPage plus the extension, mapped to a physical path by
                // Util.GetMapPath.
                FileUtil.WriteFile(Util.GetMapPath(strRoot + strFileName + ContentPage.GetPageNameNum(intIndexPage) + PageExtName),GetCompressHtml(PageHtmlobj.ToString() + getCMSVersion ));
            }
                //此内容存在分页，发布所有分页文件
            else if (PageHtmlobj is ArrayList)
            {
                //分页发布特色，有（1,index,index2,index3）→ （1.htm,index.htm,index2.htm,index3.htm）
                ArrayList olst = PageHtmlobj as ArrayList;
                // The loop counts from 1 so that page el is olst[el - 1] and its suffix number is
                // el + intIndexPage - 1; with intIndexPage 1 and three pages it passes 1, 2 and 3,
                // and with intIndexPage 0 it passes 0, 1 and 2.
                for (int el = 1; el <= olst.Count; el++)
                {
                    //当页面是首页时候，需要与当前的分页的Index对应
                    FileUtil.WriteFile(Util.GetMapPath(strRoot + strFileName + ContentPage.GetPageNameNum(el + intIndexPage - 1) + PageExtName), GetCompressHtml(olst[el - 1].ToString() + getCMSVersion)); ;
                }
            }
        }

        /// <summary>
        /// 压缩页面代码
        /// </summary>
        /// <param name="strHtml"></param>
        /// <returns>压缩后的页面代码 </returns>
        public static string GetCompressHtml(string strHtml)
        {
            // Compression runs after the publish-info comment is appended, so that comment also
            // goes through it.
            return CommonRegex.CutHtmlRedundanceSpace(strHtml);
        }

    }
}
