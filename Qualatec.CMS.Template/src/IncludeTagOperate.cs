using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using Qualatec.Base.Common;
using Qualatec.CMS.Config;

//<include file="Header.htm" />

namespace Qualatec.CMS.Template
{
    public class IncludeTagOperate
    {
        /// <summary>
        /// 包含页的主控
        /// </summary>
        /// <param name="strBuilderHtml"></param>
        /// <param name="oMatch"></param>
        public static void MainControl(StringBuilder strBuilderHtml, Match oMatch,Plugin.PageInfo oPageInfo)
        {
            Match oMatch1 = GetTopOneIncludeTag(strBuilderHtml.ToString(), oMatch);
            // Starts as the file-not-found message, which stays if the attribute is missing or the
            // local file does not exist.
            string strValue = TagsError.GetTagsError(TagsError.TagsErrorAnalysis.NotFoundFile);
            if (oMatch1.Success)
            {
                Dictionary<string, string> oDictionary = TagUtil.GetAttribute(oMatch1.Groups["attribute"].ToString());
                if (oDictionary.ContainsKey("file"))
                {
                    //文件类型：ReadFile
                    if (oDictionary["file"].Trim().ToLower().StartsWith("http://"))
                    {
                        strValue = Common.DownURLFile.ReadUrlFile(oDictionary["file"].Trim().ToLower());
                        // For URLs, RemoveNote runs after every download attempt. For local files
                        // it runs only when the file exists.
                        TagNoteManage.RemoveNote(strBuilderHtml);
                    }
                    else
                    {
                        string strNewPath = Util.GetMapPath(GetFileRoot(oDictionary["file"],oPageInfo.CurrentFolderOut));
                        if (FileHelper.FileExists(strNewPath))
                        {
                            strValue = ReadFile(strNewPath); 
                            TagNoteManage.RemoveNote(strBuilderHtml);
                        }
                    }
                }
                // Whatever strValue holds at this point, file text or the error message, replaces
                // the located tag.
                TagUtil.TagsReplace(strBuilderHtml, oMatch1, strValue);
            }
            else
            {
                // When the include tag cannot be found again in the current text, the original
                // match is replaced with the running-error message.
                TagUtil.TagsReplace(strBuilderHtml, oMatch, TagsError.GetTagsError(TagsError.TagsErrorAnalysis.RunningError));
            }
           
        }

        /// <summary>
        /// 返回指定标签
        /// </summary>
        /// <param name="strHtmlContent"></param>
        /// <returns></returns>
        public static Match GetTopOneIncludeTag(string strHtmlContent, Match oMatch)
        {
            return MatchUtil.GetMatchCommon(strHtmlContent, RegexKeys.m_Tags_Include, oMatch);
        }

        /// <summary>
        /// 获得相对于根目录的文件名
        /// </summary>
        /// <param name="strNewLocation"></param>
        /// <param name="strCurrentFolder"></param>
        public static string GetFileRoot(string strNewLocation, string strCurrentFolder)
        {
            // A leading "/" is dropped, so "/x.htm" is still resolved inside the current folder
            // and not from the site root.
            if (strNewLocation.StartsWith("/")) strNewLocation = strNewLocation.Remove(0, 1);
            if (strCurrentFolder.EndsWith("/")) strCurrentFolder = strCurrentFolder.Remove(strCurrentFolder.Length - 1, 1);
            if (strNewLocation.StartsWith("../"))
            {
                // Each "../" removes the last folder segment. Example: "../inc/a.htm" with folder
                // "/tpl/news/" gives "/tpl/inc/a.htm". The loop stops when the folder has no "/"
                // left, leaving any remaining "../" in the path.
                while (strNewLocation.StartsWith("../") && strCurrentFolder.Contains("/"))
                {
                    strNewLocation = strNewLocation.Remove(0, 3);
                    strCurrentFolder = strCurrentFolder.Remove(strCurrentFolder.LastIndexOf("/"));
                }
            }
            return strCurrentFolder + "/" + strNewLocation;
        }

        /// <summary>
        /// 读取文件内容
        /// </summary>
        /// <param name="Path"></param>
        /// <returns></returns>
        public static string ReadFile(string Path)
        {
            // File text is cached per path for 300 seconds, so a changed template can show its old
            // content for up to five minutes.
            return Plugin.CacheHelper.GetByICache(string.Format("Template_InnerReadFile_{0}", Path), 5 * 60, Plugin.ICacheAccess.GetInstance(), () =>
            {
                StringBuilder strData = new StringBuilder();
                
                // A missing file yields an empty string, and that empty string is cached the same
                // way. An existing file is read as UTF-8.
                if (!File.Exists(Path))
                    strData.Append("");
                else
                {
                    StreamReader sr = new StreamReader(Path, Encoding.GetEncoding("utf-8"));
                    strData.Append(sr.ReadToEnd());
                    sr.Close();
                    sr.Dispose();
                }
                return strData.ToString();
            });
        }
    }
}
