/*
 * Implements the IFunc helpers that templates call while rendering: PHP-style date formatting,
 * length-limited substrings with optional HTML stripping, repeat, empty and count utilities,
 * comma-separated keyword links, and pager HTML. list_page builds its links through getPageName,
 * which uses a static file name for pages up to the static count and the dynamic URL pattern for
 * later pages. automini caches automini_advance, which resolves a site-relative or http image path
 * to a local or downloaded source, writes a resized copy into a thumbnail location and returns
 * that copy's URL. Whenever a step fails, it returns the source URL instead. autominiHttpToLocal,
 * autominiGetNewFile and autominiFileTest support the http branch.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Qualatec.Base.Common;
using System.Data;
using Qualatec.CMS.Model;
using Qualatec.CMS.Config;
using Qualatec.CMS.Common;
using System.IO;
using System.Web;
using Microsoft.JScript;
namespace Qualatec.CMS.Plugin
{
    public class TemplateFunc : IFunc
    {
        #region IFunc 成员

        public string date(string strFormat, DateTime datetime)
        {
            StringBuilder strData = new StringBuilder();
            // Whole token groups such as "Y-m-d", "H:i:s" and " H:i" are rewritten first. The
            // regex then turns every lone "m" that is not part of "mm" into "M", so it means
            // month; a "mm" produced for minutes stays intact.
            strData.Append(datetime.ToString(Regex.Replace(strFormat.Replace("Y-m-d", "yyyy-MM-dd").Replace("y-m-d", "yyyy-MM-dd").Replace("Y/m/d", "yyyy/MM/dd").Replace("y/m/d", "yyyy/MM/dd").Replace("H:i:s","HH:mm:ss").Replace("m-d","MM-dd").Replace("m/d","MM/dd").Replace(" H:i"," HH:mm"), "(?<!m)m(?!m)", "M")));
            // Y and i are not .NET custom specifiers, so ToString copies them as literals and
            // these replacements turn them into unpadded numbers. For example, "Y年m月" becomes
            // "Y年M月", ToString renders M as the month, and Y is then swapped for the year.
            strData.Replace("Y", datetime.Year.ToString());
            strData.Replace("m", datetime.Month.ToString());
            strData.Replace("d", datetime.Day.ToString());
            strData.Replace("h", datetime.Hour.ToString());
            strData.Replace("i", datetime.Minute.ToString());
            strData.Replace("s", datetime.Second.ToString());
            return strData.ToString();
        }

        /// <summary>
        /// Trims the text, then drops the characters before intIndex only when 0 &lt; intIndex &lt;
        /// length; 0 or an out-of-range index keeps the whole text. intLength is doubled for
        /// StringHelper.CutStringWithByte, so 10 becomes a budget of 20.
        /// </summary>
        public string CsubStr(string strContent, int intIndex, int intLength)
        {
            strContent = strContent.Trim();
            if (intIndex < strContent.Length && intIndex > 0)
                strContent = strContent.Substring(intIndex);
            return StringHelper.CutStringWithByte(strContent, intLength*2);
        }

        /// <summary>
        /// Unlike the three-argument form, this neither trims the text nor rejects index 0
        /// (Substring(0) keeps everything). It forwards append together with the doubled length.
        /// </summary>
        public string CsubStr(string strContent, int intIndex, int intLength, string append)
        {
            if (intIndex < strContent.Length && intIndex >= 0)
                strContent = strContent.Substring(intIndex);
            return StringHelper.CutStringWithByte(strContent, intLength*2, append);
        }

        /// <summary>
        /// Same steps as CsubStr(string,int,int), but Utils.RemoveHtml runs first, so intIndex and
        /// intLength count only the text left after tag removal.
        /// </summary>
        public string CsubStr_tags(string strContent, int intIndex, int intLength)
        {
            strContent = Utils.RemoveHtml(strContent);
            strContent = strContent.Trim();
            if (intIndex < strContent.Length && intIndex > 0)
                strContent = strContent.Substring(intIndex);
            return StringHelper.CutStringWithByte(strContent, intLength*2);
        }

        /// <summary>
        /// HTML-stripping counterpart of the four-argument CsubStr; as there, the text is not
        /// trimmed and append is forwarded.
        /// </summary>
        public string CsubStr_tags(string strContent, int intIndex, int intLength, string append)
        {
            strContent = Utils.RemoveHtml(strContent);

            if (intIndex < strContent.Length && intIndex >= 0)
                strContent = strContent.Substring(intIndex);
            return StringHelper.CutStringWithByte(strContent, intLength*2, append);
        }

        public string strip(string strContent)
        {
            // Trims only the right-hand end, through StringHelper.RTrim.
            return StringHelper.RTrim(strContent);
        }

        public string str_repeat(string strContent, int intCount)
        {
            // Appends intCount copies; zero or a negative count gives an empty string.
            StringBuilder strTmp = new StringBuilder();
            for (int i = 0; i < intCount; i++){
                strTmp.Append(strContent);
            }
            return strTmp.ToString();
        }

        public bool empty(string strContent)
        {
            return TypeHelper.IsEmpty(strContent);
        }

        public int count(object obj)
        {
            // Measures by runtime type: string length, DataTable row count, or a DataRow's column
            // count read from its table. Any other value, null included, counts as 0.
            if (obj is string)
                return ((string)obj).Length;
            else if (obj is DataTable)
                return ((DataTable)obj).Rows.Count;
            else if (obj is DataRow)
                return ((DataRow)obj).Table.Columns.Count;
            else
                return 0;
        }

        /// <summary>
        /// 设置分页标签的HTML标识
        /// </summary> 
        /// <param name="TotalPage">总页数</param> 
        /// <param name="CurrentPage">当前页面号</param> 
        /// <param name="URL">链接地址</param> 
        public string list_page(string TotalPage, string CurrentPage, string URL, string showPageIndexCount, PageInfo m_pageinfo) {
            // A single page needs no pager: a total that parses to 1 or less yields an empty
            // string.
            if (TypeHelper.ParseInt(TotalPage) <= 1)
                return "";
            // For RecPage and SearchPage templates the static-page count on the caller's PageInfo
            // is set to 0. getPageName then sends every link, page 1 included, to the dynamic
            // pattern, and the change persists on that object.
            if (m_pageinfo.TemplateTypeOut == EnumList.TemplateType.RecPage || m_pageinfo.TemplateTypeOut == EnumList.TemplateType.SearchPage)
                m_pageinfo.ListPagePubCountOut = 0;
            // The dynamic pattern is the lower-cased listPageRegName with {nodeid} and {indexid}
            // filled in; {page} is left for getPageName to replace per link.
            string strListPagePreName = m_pageinfo.listPageRegName.ToLower().Replace("{nodeid}", m_pageinfo.NodeIdOut.ToString());
            strListPagePreName = strListPagePreName.ToLower().Replace("{indexid}", m_pageinfo.ContentIdOut.ToString());
            if (m_pageinfo.TemplateTypeOut == EnumList.TemplateType.SearchPage) {
                // Search pages add the node id, the {page} placeholder and the JScript-escaped
                // search keys, under the configured form input name, as a query string. Every page
                // link therefore repeats the same search.
                strListPagePreName += "?nodeid=" + m_pageinfo.NodeIdOut.ToString() + "&page={page}&" + SYSConfig.SearchFormInputName + "=" + GlobalObject.escape(m_pageinfo.SearchPageKeys.ToString());
            }
            // A window size of 0 falls back to 5 page numbers per block.
            int intShowCount = int.Parse(showPageIndexCount) == 0 ? 5 : int.Parse(showPageIndexCount);
            int intNowPage = int.Parse(CurrentPage);
            int intTotlaPage = int.Parse(TotalPage);

            // URL must contain a '.'. The part before the last dot is the static base, cut at its
            // last '_' to drop any page suffix, and the rest is the extension; "list_3.html" gives
            // "list" and ".html".
            string strPreUrl = URL.Substring(0, URL.LastIndexOf("."));
            if (strPreUrl.Contains("_"))
                strPreUrl = strPreUrl.Remove(strPreUrl.LastIndexOf("_"));
            string strExtUrl = URL.Substring(URL.LastIndexOf("."));

            string strShowpageHTML = "";
            string strPervShow = "<b><a href='{0}' >{1}</a></b>";
            string strNextShow = "<b><a href='{0}' >{1}</a></b>";

            string strIndex = "<a href='{0}'>{1}</a>&nbsp;";
            bool showPerv = intNowPage > 1;
            bool showNext = intNowPage < intTotlaPage;
            int intBeginIndex = 0;
            int intEndIndex = intShowCount;

            // When every page fits in one window, links run from 1 to the total.
            if (intShowCount >= intTotlaPage)
            {
                intBeginIndex = 1;
                intEndIndex = intTotlaPage;
            }
            else
            {
                // Otherwise pages come in fixed blocks of intShowCount, and the block holding the
                // current page is chosen. With 5 per block, page 7 gives remainder 2, so begin = 7
                // - 2 + 1 = 6; page 10 gives remainder 0, treated as 5, so begin is also 6. End is
                // begin + 4 = 10, clipped to the total, e.g. 8.
                intBeginIndex = intNowPage - (intNowPage % intShowCount == 0 ? intShowCount : intNowPage % intShowCount) + 1;
                intEndIndex = intBeginIndex - 1 + intShowCount > intTotlaPage ? intTotlaPage : intBeginIndex - 1 + intShowCount;
            }
            for (int i = intBeginIndex; i <= intEndIndex; i++)
            {
                // The current page is bold "[n]" text with no link; every other number links to
                // the name getPageName picks.
                if (i == intNowPage)
                    strShowpageHTML += string.Format("<b>[{0}]</b>&nbsp;", intNowPage);
                else {
                    strShowpageHTML += string.Format(strIndex,
                                                     getPageName(strPreUrl, i, strExtUrl,
                                                                 m_pageinfo.ListPagePubCountOut, strListPagePreName),
                                                     i.ToString());
                }
            }
            // Previous and next links appear only when a neighbouring page exists, so neither
            // shows at the matching end of the range.
            strPervShow = showPerv
                         ? string.Format(strPervShow,
                                         getPageName(strPreUrl, intNowPage - 1, strExtUrl,
                                                     m_pageinfo.ListPagePubCountOut, strListPagePreName),
                                         "上一页")
                         : "";
            strNextShow = showNext
                         ? string.Format(strNextShow,
                                         getPageName(strPreUrl, intNowPage + 1, strExtUrl,
                                                     m_pageinfo.ListPagePubCountOut, strListPagePreName),
                                         "下一页")
                         : "";
            // Layout is previous link, numbered block, then next link, each padded with
            // non-breaking spaces; a missing link leaves only its padding.
            string strPageContent = "&nbsp;&nbsp;{0}" + strShowpageHTML + "&nbsp;&nbsp;{1}";
            strShowpageHTML = string.Format(strPageContent, strPervShow, strNextShow);
            return strShowpageHTML;
        }
        #region 生成静态HTML处理所用
        /// <summary>
        /// Pages up to MaxStatic map to generated static files and later pages to the dynamic
        /// pattern. With base "list", ".html" and MaxStatic 3: page 1 gives "list.html", page 3
        /// gives "list_2.html", and page 4 gives the pattern with {page} set to 4.
        /// </summary>
        public static string getPageName(string strPagename, int intIndexPage, string strPageExtName, int MaxStatic, string strDynamicListPage) {
            if (intIndexPage <= MaxStatic)
            {
                return strPagename + GetPageNameNum(intIndexPage) + strPageExtName;
            }
            return strDynamicListPage.ToLower().Replace("{page}", intIndexPage.ToString());
        }
        /// <summary>
        /// Static suffixes are offset by one: page 1 or below gets no suffix, and page n gets "_" +
        /// (n - 1).
        /// </summary>
        public static string GetPageNameNum(int intPageIndex)
        {
            if (intPageIndex <= 1)
            {
                return "";
            }
            return "_" + (intPageIndex - 1);
        }
        #endregion 生成静态HTML处理所用
        public string GetHttpURLForLocalFile(string strSourceUrl) {
            // Returns the argument unchanged.
            return strSourceUrl;
        }
        /// <summary>
        /// 智能缩略图显示,可判断IE显示路径代码标签语言,img,input,object
        /// </summary>
        /// <param name="strSourceUrl">图片路径</param>
        /// <param name="strWidthAndLength">宽度,高度 例如：500*500</param>
        public string automini(string strSourceUrl, string strWidthAndLength) {
            // automini_advance is the loader passed to CacheHelper.GetByICache, keyed by URL and
            // size with a 600-second duration; automini_base is not reached from here.
            return CacheHelper.GetByICache(string.Format("Template_automini_{0}_{1}", strSourceUrl, strWidthAndLength), 600, ICacheAccess.GetInstance(), () => automini_advance(strSourceUrl, strWidthAndLength));
        }
        /// <summary>
        /// 模板方法 此函数，外部可以调用,但没有接入模板
        /// </summary>
        /// <param name="strSourceUrl"></param>
        /// <param name="strWidthAndLength"></param>
        /// <returns></returns>
        public string automini_base(string strSourceUrl, string strWidthAndLength) {
            // Both inputs are lower-cased, so returned paths are lower-case too; every unhandled
            // or failed case returns this normalised source URL.
            strSourceUrl = strSourceUrl.Trim().ToLower();
            strWidthAndLength = strWidthAndLength.Trim().ToLower();
            int intWidth = 0; int intHeight = 0;
            string mapFileName = string.Empty; string mapNewFileName = string.Empty;
            // Work starts only for a non-empty URL containing '.' and a size with exactly two
            // '*'-separated parts, such as "120*90". Both parts must then parse to positive
            // numbers.
            if (strSourceUrl.Length > 0 && strSourceUrl.Contains(".") && (strWidthAndLength.Contains("*") && strWidthAndLength.Split('*').Length == 2))
            {
                // The first character chooses the branch: "/" for a site-relative path, "h" for an
                // absolute http URL. Any other start matches no case and falls through to the
                // final return.
                string sourceType = strSourceUrl.Substring(0, 1);
                intWidth = TypeHelper.ParseInt(strWidthAndLength.Split('*')[0]);
                intHeight = TypeHelper.ParseInt(strWidthAndLength.Split('*')[1]);
                if (intWidth > 0 && intHeight > 0)
                {
                    switch (sourceType)
                    {
                        case "/": //如果地址是 /xxx/xx/xx.jpg 则转换为 本地的 ** 在判断是服务器图片还是本地图片
                            // Name and extension come from the first "/name.ext" the regex finds;
                            // "/upfiles/x/pic.jpg" with "120*90" gives the new name
                            // "pic_120×90.jpg".
                            Match mC = new Regex(@"/(?<name>[^/]*)[.](?<extname>[\w]*)", RegexOptions.IgnoreCase | RegexOptions.Multiline).Match(strSourceUrl);
                            if (!mC.Success)
                                return strSourceUrl;
                            //addrs 跨站图片 建立目录，建立图片，返回截小图片 需要2个路径，1：截小图片的原图路径，2 截小图片生成后的保存地址
                            string sourceFile = string.Empty;//原图截小的名称 /Upfiles/Soft/20060606/20060607.jpg
                            string newFileRelative = string.Empty;//保存的虚拟路径 /Upfiles/small/Soft/2006/6/6/
                            string newFile = mC.Groups["name"].Value + "_" + strWidthAndLength.Replace("*", "×") + "." + mC.Groups["extname"].Value;//新文件名
                            // The template DAL fills sourceFile, the prefix of the returned URL,
                            // and newFileRelative, the virtual folder that receives the thumbnail.
                            // A false result aborts with the original URL.
                            if (!ITemplateAccess.GetIDalInstance().autoMiniGetPhotoInfo(strSourceUrl, ref sourceFile, ref newFileRelative)) return strSourceUrl;//得到图片的基本信息
                            mapFileName = Util.GetMapPath(strSourceUrl); mapNewFileName = Util.GetMapPath(newFileRelative + newFile);//本地文件名,小图名
                            // An existing thumbnail is returned without reading the source.
                            if (File.Exists(mapNewFileName)) return sourceFile + newFile; //如果已存在，则直接返回
                            // A mapped path containing ":\\" whose file exists is read from disk;
                            // in every other case the image is fetched over HTTP.
                            if (mapFileName.Contains(":\\") && File.Exists(mapFileName))//如果这个是本地文件，高并发的情况下不够稳定,问题是，如果文件已经读到内存，高并发高负载将导致服务器停止响应
                            {
                                using (StreamReader sourceImageFile = new StreamReader(mapFileName))
                                {
                                    if (ImageTools.ResizeImage(sourceImageFile.BaseStream, mapNewFileName, intWidth, intHeight, SYSConfig.blnPreserverAspectRatio, 80))
                                    {
                                        return sourceFile + newFile;
                                    }
                                }
                            }
                            else
                            {
                                // The remote base is the ImgServerHttp template variable, with a
                                // fixed default when it is empty. The site-relative URL is
                                // appended to that base, and a null stream means the download
                                // failed.
                                string mapFilePath = ITemplateAccess.GetIDalInstance().GetTemplateVar("ImgServerHttp");
                                if (string.IsNullOrEmpty(mapFilePath)) mapFilePath = "http://content.example";
                                using (StreamReader sourceImageFile = DownURLFile.ReadURLFile(mapFilePath + strSourceUrl))
                                {
                                    if (sourceImageFile != null)
                                    {
                                        if (ImageTools.ResizeImage(sourceImageFile.BaseStream, mapNewFileName, intWidth, intHeight, SYSConfig.blnPreserverAspectRatio, 80))
                                        {
                                            return sourceFile + newFile;
                                        }
                                    }
                                }
                            }
                            // A failed resize or download ends here with the original URL.
                            return strSourceUrl;
                        case "h": //如果地址是  http://......,则判断地址是否是本地跨域地址
                            // The first candidate inserts the "w×h" text straight before the
                            // extension, with no underscore ("…/pic.jpg" becomes
                            // "…/pic120×90.jpg"). It is returned if it can be downloaded.
                            string strNewFileName = autominiGetNewFile(strSourceUrl, strWidthAndLength.Replace("*", "×"));
                            if (autominiFileTest(strNewFileName))
                            {
                                return strNewFileName;
                            }
                            //不存在则继续: path 图片显示,relative 增加自动识别跨域图片服务器并调用自动缩略功能  建立目录，添加数据库图片路径和尺寸，建立图片，返回截小图片 需要2个路径，1：截小图片的原图路径，2 截小图片生成后的保存地址
                            string tmpSourceUrl = strSourceUrl; string tmpSourceInfo = ""; string strNewSourceInfo = "";
                            // On a match, the "root" group becomes the path and the "url" group
                            // the lookup key; without a match the key stays empty.
                            Match tmpStatus = CommonRegex.MatchHttpUrl(tmpSourceUrl);
                            if (tmpStatus.Success)
                            {
                                tmpSourceUrl = tmpStatus.Groups["root"].ToString(); tmpSourceInfo = tmpStatus.Groups["url"].ToString();
                            }
                            PSNInfo psnInfo = ITemplateAccess.GetIDalInstance().GetInfoByHttp(tmpSourceInfo);
                            // The PSNInfo record must exist and have a Url, and the lower-cased
                            // Url must contain the lookup key; otherwise the original URL is
                            // returned.
                            if (psnInfo == null || TypeHelper.IsEmpty(psnInfo.Url) || !psnInfo.Url.ToLower().Contains(tmpSourceInfo)) return strSourceUrl;
                            // Removing psnInfo.Url and prefixing psnInfo.Root, with a single '/'
                            // between, gives a site-relative path that Util.GetMapPath can
                            // resolve.
                            tmpSourceUrl = tmpSourceUrl.Replace(psnInfo.Url.ToLower().Trim(), "");
                            tmpSourceUrl = tmpSourceUrl.StartsWith("/") ? psnInfo.Root + tmpSourceUrl : psnInfo.Root + "/" + tmpSourceUrl;
                            mapFileName = Util.GetMapPath(tmpSourceUrl);
                            // Without the source file on disk this method cannot build a
                            // thumbnail.
                            if (!File.Exists(mapFileName))
                            {
                                return strSourceUrl;
                            }
                            // Thumbnails sit in an autoMini folder beside the source, created on
                            // first use.
                            strNewSourceInfo = tmpSourceUrl.Remove(tmpSourceUrl.LastIndexOf("/")) + "/autoMini";
                            if (!Directory.Exists(Util.GetMapPath(strNewSourceInfo)))
                            {
                                Directory.CreateDirectory(Util.GetMapPath(strNewSourceInfo));
                            }
                            // Inserts "/autoMini" before the file name and "_w×h" before the
                            // extension, so "/r/img/pic.jpg" with "120*90" becomes
                            // "/r/img/autoMini/pic_120×90.jpg". The last '.' must come after the
                            // last '/'.
                            tmpSourceUrl = tmpSourceUrl.Remove(tmpSourceUrl.LastIndexOf("/")) + "/autoMini" + tmpSourceUrl.Substring(tmpSourceUrl.LastIndexOf("/"), tmpSourceUrl.LastIndexOf(".") - tmpSourceUrl.LastIndexOf("/")) + "_" + strWidthAndLength.Replace("*", "×") + tmpSourceUrl.Substring(tmpSourceUrl.LastIndexOf("."));
                            mapNewFileName = Util.GetMapPath(tmpSourceUrl);
                            bool blnIsOK = false;
                            // Only a missing thumbnail is generated; an existing one counts as
                            // success.
                            if (!File.Exists(mapNewFileName))
                            {
                                StreamReader sourceImageFile = new StreamReader(mapFileName);
                                if (ImageTools.ResizeImage(sourceImageFile.BaseStream, mapNewFileName, intWidth, intHeight, SYSConfig.blnPreserverAspectRatio, 80))
                                    blnIsOK = true;
                                sourceImageFile.Dispose(); sourceImageFile.Close();
                            }
                            else
                                blnIsOK = true;
                            if (blnIsOK)
                            {
                                // When the thumbnail path starts with psnInfo.Root, that prefix is
                                // cut and psnInfo.Url is prepended. With Root "/r", the result is
                                // Url + "/img/autoMini/pic_120×90.jpg".
                                int intS = tmpSourceUrl.Trim().ToLower().IndexOf(psnInfo.Root.Trim().ToLower());
                                if (intS == 0) tmpSourceUrl = tmpSourceUrl.Trim().ToLower().Remove(0, psnInfo.Root.Trim().ToLower().Length);
                                return psnInfo.Url + (tmpSourceUrl.StartsWith("/") ? "" : "/") + tmpSourceUrl;
                            }
                            else
                                return strSourceUrl;
                    }

                }
            }
            return strSourceUrl;
        }
        /// <summary>
        /// 模板标签或模板程序块调用时的高级版本
        /// </summary>
        /// <param name="strSourceUrl"></param>
        /// <param name="strWidthAndLength"></param>
        /// <returns></returns>
        public string automini_advance(string strSourceUrl, string strWidthAndLength)
        {
            // Follows the same steps as automini_base. It differs only in the "h" branch: a source
            // missing on disk is handed to autominiHttpToLocal instead of returning the original
            // URL.
            strSourceUrl = strSourceUrl.Trim().ToLower();
            strWidthAndLength = strWidthAndLength.Trim().ToLower();
            int intWidth = 0; int intHeight = 0;
            string mapFileName = string.Empty; string mapNewFileName = string.Empty;
            if (strSourceUrl.Length > 0 && strSourceUrl.Contains(".") && (strWidthAndLength.Contains("*") && strWidthAndLength.Split('*').Length == 2))
            {
                string sourceType = strSourceUrl.Substring(0, 1);
                intWidth = TypeHelper.ParseInt(strWidthAndLength.Split('*')[0]);
                intHeight = TypeHelper.ParseInt(strWidthAndLength.Split('*')[1]);
                if (intWidth > 0 && intHeight > 0)
                {
                    switch (sourceType)
                    {
                        case "/": //如果地址是 /xxx/xx/xx.jpg 则转换为 本地的 ** 在判断是服务器图片还是本地图片
                            Match mC = new Regex(@"/(?<name>[^/]*)[.](?<extname>[\w]*)", RegexOptions.IgnoreCase | RegexOptions.Multiline).Match(strSourceUrl);
                            if (!mC.Success)
                                return strSourceUrl;
                            //addrs 跨站图片 建立目录，建立图片，返回截小图片 需要2个路径，1：截小图片的原图路径，2 截小图片生成后的保存地址
                            string sourceFile = string.Empty;//原图截小的名称 /Upfiles/Soft/20060606/20060607.jpg
                            string newFileRelative = string.Empty;//保存的虚拟路径 /Upfiles/small/Soft/2006/6/6/
                            string newFile = mC.Groups["name"].Value + "_" + strWidthAndLength.Replace("*", "×") + "." + mC.Groups["extname"].Value;//新文件名
                            if (!ITemplateAccess.GetIDalInstance().autoMiniGetPhotoInfo(strSourceUrl, ref sourceFile, ref newFileRelative)) return strSourceUrl;//得到图片的基本信息
                            mapFileName = Util.GetMapPath(strSourceUrl); mapNewFileName = Util.GetMapPath(newFileRelative + newFile);//本地文件名,小图名
                            if (File.Exists(mapNewFileName)) return sourceFile + newFile; //如果已存在，则直接返回
                            if (mapFileName.Contains(":\\") && File.Exists(mapFileName))//如果这个是本地文件，高并发的情况下不够稳定,问题是，如果文件已经读到内存，高并发高负载将导致服务器停止响应
                            {
                                using (StreamReader sourceImageFile = new StreamReader(mapFileName))
                                {
                                    if (ImageTools.ResizeImage(sourceImageFile.BaseStream, mapNewFileName, intWidth, intHeight, SYSConfig.blnPreserverAspectRatio, 80))
                                    {
                                        return sourceFile + newFile;
                                    }
                                }
                            }
                            else
                            {
                                string mapFilePath = ITemplateAccess.GetIDalInstance().GetTemplateVar("ImgServerHttp");
                                if (string.IsNullOrEmpty(mapFilePath)) mapFilePath = "http://content.example";
                                using (StreamReader sourceImageFile = DownURLFile.ReadURLFile(mapFilePath + strSourceUrl))
                                {
                                    if (sourceImageFile != null)
                                    {
                                        if (ImageTools.ResizeImage(sourceImageFile.BaseStream, mapNewFileName, intWidth, intHeight, SYSConfig.blnPreserverAspectRatio, 80))
                                        {
                                            return sourceFile + newFile;
                                        }
                                    }
                                }
                            }
                            return strSourceUrl;
                        case "h": //如果地址是  http://......,则判断地址是否是本地跨域地址
                            string strNewFileName = autominiGetNewFile(strSourceUrl, strWidthAndLength.Replace("*", "×"));
                            if (autominiFileTest(strNewFileName))
                            {
                                return strNewFileName;
                            }
                            //不存在则继续: path 图片显示,relative 增加自动识别跨域图片服务器并调用自动缩略功能  建立目录，添加数据库图片路径和尺寸，建立图片，返回截小图片 需要2个路径，1：截小图片的原图路径，2 截小图片生成后的保存地址
                            string tmpSourceUrl = strSourceUrl; string tmpSourceInfo = ""; string strNewSourceInfo = "";
                            Match tmpStatus = CommonRegex.MatchHttpUrl(tmpSourceUrl);
                            if (tmpStatus.Success)
                            {
                                tmpSourceUrl = tmpStatus.Groups["root"].ToString(); tmpSourceInfo = tmpStatus.Groups["url"].ToString();
                            }
                            PSNInfo psnInfo = ITemplateAccess.GetIDalInstance().GetInfoByHttp(tmpSourceInfo);
                            if (psnInfo == null || TypeHelper.IsEmpty(psnInfo.Url) || !psnInfo.Url.ToLower().Contains(tmpSourceInfo)) return strSourceUrl;
                            tmpSourceUrl = tmpSourceUrl.Replace(psnInfo.Url.ToLower().Trim(), "");
                            tmpSourceUrl = tmpSourceUrl.StartsWith("/") ? psnInfo.Root + tmpSourceUrl : psnInfo.Root + "/" + tmpSourceUrl;
                            mapFileName = Util.GetMapPath(tmpSourceUrl);
                            if (!File.Exists(mapFileName))
                            {
                                // The source is not on this server's disk, so the absolute URL is
                                // downloaded and the thumbnail is written from that stream.
                                return autominiHttpToLocal(strSourceUrl, intWidth, intHeight);
                            }
                            strNewSourceInfo = tmpSourceUrl.Remove(tmpSourceUrl.LastIndexOf("/")) + "/autoMini";
                            if (!Directory.Exists(Util.GetMapPath(strNewSourceInfo)))
                            {
                                Directory.CreateDirectory(Util.GetMapPath(strNewSourceInfo));
                            }
                            tmpSourceUrl = tmpSourceUrl.Remove(tmpSourceUrl.LastIndexOf("/")) + "/autoMini" + tmpSourceUrl.Substring(tmpSourceUrl.LastIndexOf("/"), tmpSourceUrl.LastIndexOf(".") - tmpSourceUrl.LastIndexOf("/")) + "_" + strWidthAndLength.Replace("*", "×") + tmpSourceUrl.Substring(tmpSourceUrl.LastIndexOf("."));
                            mapNewFileName = Util.GetMapPath(tmpSourceUrl);
                            bool blnIsOK = false;
                            if (!File.Exists(mapNewFileName))
                            {
                                StreamReader sourceImageFile = new StreamReader(mapFileName);
                                if (ImageTools.ResizeImage(sourceImageFile.BaseStream, mapNewFileName, intWidth, intHeight, SYSConfig.blnPreserverAspectRatio, 80))
                                    blnIsOK = true;
                                sourceImageFile.Dispose(); sourceImageFile.Close();
                            }
                            else
                                blnIsOK = true;
                            if (blnIsOK)
                            {
                                int intS = tmpSourceUrl.Trim().ToLower().IndexOf(psnInfo.Root.Trim().ToLower());
                                if (intS == 0) tmpSourceUrl = tmpSourceUrl.Trim().ToLower().Remove(0, psnInfo.Root.Trim().ToLower().Length);
                                return psnInfo.Url + (tmpSourceUrl.StartsWith("/") ? "" : "/") + tmpSourceUrl;
                            }
                            else
                                return strSourceUrl;
                    }

                }
            }
            return strSourceUrl;
        }
        /// <summary>
        /// 以下三个函数在automini之外都没有调用
        /// http文件转换本地文件
        /// </summary>
        /// <param name="strSourceUrl"></param>
        /// <param name="intWidth"></param>
        /// <param name="intHeight"></param>
        /// <returns></returns>
        public string autominiHttpToLocal(string strSourceUrl, int intWidth, int intHeight) {
            // Downloads first; a failed fetch, or a size that is not positive, returns the
            // original URL before any folder work. The rest mirrors the "h" branch of
            // automini_advance, using the downloaded stream as the source.
            StreamReader sourceImageFile = DownURLFile.ReadURLFile(strSourceUrl);
            if (sourceImageFile == null) return strSourceUrl;
            if (intWidth <= 0 || intHeight <= 0) return strSourceUrl;
            string mapFileName = string.Empty; string mapNewFileName = string.Empty; string relativeFileName = string.Empty;
            string relativeNewFileName = string.Empty; string newFileName = string.Empty;
            Match tmpStatus = CommonRegex.MatchHttpUrl(strSourceUrl);

            if (!tmpStatus.Success)
            {
                return strSourceUrl;
            }
            relativeFileName = tmpStatus.Groups["root"].ToString(); newFileName = tmpStatus.Groups["url"].ToString();
            PSNInfo psnInfo = ITemplateAccess.GetIDalInstance().GetInfoByHttp(newFileName);
            // Same PSNInfo acceptance rule as in the automini methods.
            if (psnInfo == null || TypeHelper.IsEmpty(psnInfo.Url) || !psnInfo.Url.ToLower().Contains(newFileName)) return strSourceUrl;

            // The "root" group, prefixed with psnInfo.Root, gives the site-relative source path,
            // and its folder plus "/autoMini" gives the thumbnail folder.
            relativeFileName = relativeFileName.StartsWith("/") ? psnInfo.Root + relativeFileName : psnInfo.Root + "/" + relativeFileName;
            mapFileName = Util.GetMapPath(relativeFileName);
            relativeNewFileName = relativeFileName.Remove(relativeFileName.LastIndexOf("/")) + "/autoMini";
            if (!Directory.Exists(Util.GetMapPath(relativeNewFileName)))
            {
                Directory.CreateDirectory(Util.GetMapPath(relativeNewFileName));
            }
            // Appends "/name_w×h.ext" to the autoMini folder; width 120 and height 90 on "pic.jpg"
            // give "pic_120×90.jpg".
            relativeNewFileName += relativeFileName.Substring(relativeFileName.LastIndexOf("/"), relativeFileName.LastIndexOf(".") - relativeFileName.LastIndexOf("/")) + "_" + intWidth + "×" + intHeight + relativeFileName.Substring(relativeFileName.LastIndexOf("."));
            mapNewFileName = Util.GetMapPath(relativeNewFileName);
            bool blnIsOK = false;
            // An existing thumbnail counts as success without resizing.
            if (!File.Exists(mapNewFileName))
            {
                if (ImageTools.ResizeImage(sourceImageFile.BaseStream, mapNewFileName, intWidth, intHeight, SYSConfig.blnPreserverAspectRatio, 80))
                    blnIsOK = true;
                sourceImageFile.Dispose(); sourceImageFile.Close();
            }
            else
                blnIsOK = true;
            if (blnIsOK)
            {
                // Strips psnInfo.Root and prepends psnInfo.Url, as the other branches do.
                int intS = relativeNewFileName.Trim().ToLower().IndexOf(psnInfo.Root.Trim().ToLower());
                if (intS == 0) relativeNewFileName = relativeNewFileName.Trim().ToLower().Remove(0, psnInfo.Root.Trim().ToLower().Length);
                return psnInfo.Url + (relativeNewFileName.StartsWith("/") ? "" : "/") + relativeNewFileName;
            }
            else
                return strSourceUrl;
        }
        /// <summary>
        /// 获得新图片名称
        /// </summary>
        /// <param name="strSource">原文件</param>
        /// <param name="extraName">扩展名</param>
        /// <returns></returns>
        private string autominiGetNewFile(string strSource, string extraName) {
            // Inserts extraName directly before the last '.': ("a/pic.jpg", "120×90") gives
            // "a/pic120×90.jpg". A name without '.' yields an empty string.
            if (!strSource.Contains(".")) return string.Empty;
            return strSource.Substring(0, strSource.LastIndexOf(".")) + extraName + strSource.Substring(strSource.LastIndexOf("."));
        }
        /// <summary>
        /// 测试文件是否存在
        /// </summary>
        /// <param name="strSource"></param>
        /// <returns></returns>
        private bool autominiFileTest(string strSource) {
            // Existence is tested by downloading: a non-null stream means the file is reachable,
            // and the stream is disposed straight away.
            StreamReader sourceImageFile = DownURLFile.ReadURLFile(strSource);
            if (sourceImageFile != null)
            {
                sourceImageFile.Dispose(); return true;
            }
            return false;
        }
        public string removeHTML(string strHTML, string length) {
            // Tags are removed first. A length that does not parse, or is 0 or less, returns all
            // the stripped text; otherwise StringHelper.CutString cuts from position 0.
            string strNewStr = Utils.RemoveHtml(strHTML); int intLength = 0;
            int.TryParse(length, out intLength);
            if (intLength <= 0) return strNewStr;
            return StringHelper.CutString(strNewStr, 0, intLength);
        }
        /// <summary>
        /// 将搜索标题用逗号分开显示
        /// </summary>
        /// <param name="keys"></param>
        /// <param name="strURL"></param>
        /// <returns></returns>
        public string searchSplit(string keys, string strURL) {
            StringBuilder strHTML = new StringBuilder();
            // Each non-empty comma-separated key becomes a link. The key is JScript-escaped into
            // the {0} slot of strURL and HTML-encoded as the link text, so "a,,b" yields two
            // links, each followed by four &nbsp;.
            string[] strS = keys.Split(',');
            for (int i = 0; i < strS.Length; i++)
            {
                string strL = strS[i];
                if (!TypeHelper.IsEmpty(strL))
                {
                    strHTML.Append(string.Format("<a href=\"{0}\" target=\"_blank\">{1}</a>&nbsp;&nbsp;&nbsp;&nbsp;", string.Format(strURL, GlobalObject.escape(strL)), HttpUtility.HtmlEncode(strL)));
                }
            }
            return strHTML.ToString();
        }
        public string searchSplit(string keys, string strURL, string strPre, string strEnd) {
            // Same as the two-argument form, with strPre and strEnd wrapped around each link.
            StringBuilder strHTML = new StringBuilder();
            string[] strS = keys.Split(',');
            for (int i = 0; i < strS.Length; i++)
            {
                string strL = strS[i];
                if (!TypeHelper.IsEmpty(strL))
                {
                    strHTML.Append(strPre + string.Format("<a href=\"{0}\" target=\"_blank\">{1}</a>&nbsp;&nbsp;&nbsp;&nbsp;", string.Format(strURL, GlobalObject.escape(strL)), HttpUtility.HtmlEncode(strL)) + strEnd);
                }
            }
            return strHTML.ToString();
        }
        /// <summary>
        /// Html字符串不包含HTML标记截取字符串长度
        /// </summary>
        /// <param name="strContent">截取前的HTML字符串</param>
        /// <param name="intIndex"></param>
        /// <param name="intLength">截取的目标长度,一个汉字算2个字符</param>
        /// <returns>返回截取后的带HTML格式字符串</returns>
        public string CsubStrForHtml(string strContent, int intIndex, int intLength) {
            // Delegates to CutHtml.subStringHTML with intLength and an empty suffix.
            return CutHtml.subStringHTML(strContent, intLength, "");
        }
        /// <summary>
        /// Html字符串不包含HTML标记截取字符串长度
        /// </summary>
        /// <param name="strContent">截取前的HTML字符串</param>
        /// <param name="intIndex"></param>
        /// <param name="intLength">截取的目标长度,一个汉字算2个字符</param>
        /// <param name="strAppend">默认值"..." </param>
        /// <returns>返回截取后的带HTML格式字符串</returns>
        public string CsubStrForHtml(string strContent, int intIndex, int intLength, string strAppend) {
            // Same delegation, with strAppend passed as the suffix.
            return CutHtml.subStringHTML(strContent, intLength, strAppend);
        }
        #endregion IFunc 成员
    }
}
