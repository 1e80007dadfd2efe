/*
 * Supplies the helper functions that templates call through IFunc: date formatting, text cutting
 * and counting, pager HTML, mapping of local file paths to public URLs, and thumbnail generation.
 * automini is the cached entry point for thumbnails; it calls automini_advance, which handles
 * site-relative paths ("/...") and http URLs and falls back to autominiHttpToLocal when the mapped
 * source file is not on disk. list_page builds pager links through getPageName and GetPageNameNum,
 * choosing static file names for low page numbers and a dynamic path otherwise. The class holds no
 * fields; list_page does change the PageInfo it is given, and the other methods create their own
 * managers or data-access instances on each call.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.IO;

using Microsoft.JScript;
using Qualatec.Base.Common;
using Qualatec.CMS.Config;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Business;
using Qualatec.CMS.Model;
using Qualatec.CMS.Common;

namespace Qualatec.CMS.TemplateFunc
{
    /// <summary>
    /// No instance state, so one instance can serve any number of template calls; each method works
    /// only from its arguments and the managers it creates.
    /// </summary>
    public class TemplateFuncInstance : IFunc
    {
        #region 日期类
        //时间转换方法
        public string date(string strFormat, DateTime datetime)
        {
            // Converts PHP-style tokens into .NET custom format strings before formatting, and the
            // order of the Replace calls matters: "Y-m-d" and "m-d" must become "MM" before a lone
            // "m" becomes "M", and "H:i:s" is handled before " H:i" so seconds are not lost. For
            // example "Y/m/d H:i:s" becomes "yyyy/MM/dd HH:mm:ss".
            StringBuilder strFormatBuilder = new StringBuilder();
            strFormatBuilder.Append(datetime.ToString(strFormat.Replace("Y-m-d", "yyyy-MM-dd").Replace("y-m-d", "yyyy-MM-dd").Replace("Y/m/d", "yyyy/MM/dd").Replace("y/m/d", "yyyy/MM/dd").Replace("m-d", "MM-dd").Replace("m/d", "MM/dd").Replace("m", "M").Replace("H:i:s", "HH:mm:ss").Replace(" H:i", " HH:mm")));

            // Any Y, m, d, h, i or s still left in the already formatted text is swapped for the
            // matching unpadded number. This covers tokens that the mapping above did not convert.
            strFormatBuilder.Replace("Y", datetime.Year.ToString());
            strFormatBuilder.Replace("m", datetime.Month.ToString());
            strFormatBuilder.Replace("d", datetime.Day.ToString());
            strFormatBuilder.Replace("h", datetime.Hour.ToString());
            strFormatBuilder.Replace("i", datetime.Minute.ToString());
            strFormatBuilder.Replace("s", datetime.Second.ToString());

            return strFormatBuilder.ToString();
        }

        
        #endregion
        #region 字符串类

        /// <summary>
        /// Trims, then skips the first intIndex characters only when intIndex is above 0 and inside
        /// the text; otherwise it cuts from the start. intLength is doubled before it reaches
        /// CutStringWithByte as a byte count, so a length of 10 allows 20 bytes.
        /// </summary>
        public string CsubStr(string strContent, int intIndex, int intLength)
        {
            strContent = strContent.Trim();
            if (intIndex < strContent.Length && intIndex > 0) strContent = strContent.Substring(intIndex);
            return StringHelper.CutStringWithByte(strContent, intLength * 2);
        }

        /// <summary>
        /// Unlike the three-argument overload, this one does not trim, and it passes append on to
        /// the cutting helper.
        /// </summary>
        public string CsubStr(string strContent, int intIndex, int intLength, string append)
        {
            if (intIndex < strContent.Length && intIndex >= 0) strContent = strContent.Substring(intIndex);
            return StringHelper.CutStringWithByte(strContent, intLength * 2, append);
        }
        //去掉HTML标签后再截取
        public string CsubStr_tags(string strContent, int intIndex, int intLength)
        {
            // HTML is removed before the offset is applied, so intIndex and intLength count only
            // the visible text.
            strContent = Utils.RemoveHtml(strContent);
            strContent = strContent.Trim();
            if (intIndex < strContent.Length && intIndex > 0) strContent = strContent.Substring(intIndex);
            return StringHelper.CutStringWithByte(strContent, intLength * 2);
        }

        public string CsubStr_tags(string strContent, int intIndex, int intLength, string append)
        {
            // Same as the overload above but without trimming, and with append passed to the
            // cutter.
            strContent = Utils.RemoveHtml(strContent);
            if (intIndex < strContent.Length && intIndex >= 0) strContent = strContent.Substring(intIndex);
            return StringHelper.CutStringWithByte(strContent, intLength * 2, append);
        }

        public string strip(string strContent)
        {
            // Delegates to StringHelper.RTrim and returns its result unchanged.
            return StringHelper.RTrim(strContent);
        }

        public string str_repeat(string strContent, int intCount)
        {
            // Appends strContent intCount times, so "ab" with 3 gives "ababab"; a count of zero or
            // less returns an empty string.
            StringBuilder strBuilder = new StringBuilder();
            for (int index = 0; index < intCount; index++)
            {
                strBuilder.Append(strContent);
            }
            return strBuilder.ToString();
        }

        public bool empty(string strContent)
        {
            return TypeHelper.IsEmpty(strContent);
        }

        public int count(object obj)
        {
            // Returns the length of a string, the row count of a DataTable, or the column count of
            // the table that owns a DataRow. Every other value, null included, gives 0.
            if (obj is string) return obj.ToString().Length;
            else
                if (obj is DataTable) return (obj as DataTable).Rows.Count;
                else
                    if (obj is DataRow) return (obj as DataRow).Table.Columns.Count;
                    else return 0;
        }

        #endregion
        #region 分页样式

        //调用方法  list_page(totalPage,currentPage,$URL);
        //totalPage = 总页数  ,currentPage = 当前页数 ,$URL = 当前指定的 页数的URL 如 "Index_{page}.html"  其中 {page} 为必须要有的可变参数
        public string list_page(string TotalPage, string CurrentPage, string URL, string showPageIndexCount, PageInfo m_pageinfo)
        {
            // No pager is drawn when TotalPage parses to 1 or less.
            if (TypeHelper.ParseInt(TotalPage) <= 1)
                return "";

            // Setting the static page count to 0 makes getPageName send every page of choice and
            // search templates to the dynamic path, because no page index is 0 or less. This
            // changes the caller's PageInfo.
            if (m_pageinfo.TemplateTypeOut == EnumList.TemplateType.ChoiceContent || m_pageinfo.TemplateTypeOut == EnumList.TemplateType.SearchContent) m_pageinfo.ListPagePubCountOut = 0;

            // The dynamic path is lowercased before {nodeid} and {indexid} are replaced, so the
            // placeholders match in any case, but the whole path ends up lowercase.
            string strListPagePath = m_pageinfo.listPageRegName.ToLower().Replace("{nodeid}", m_pageinfo.NodeIdOut.ToString());
            strListPagePath = strListPagePath.ToLower().Replace("{indexid}", m_pageinfo.ContentIdOut.ToString());

            // Search pages keep node id, page placeholder and escaped keywords in the query
            // string, so every page link repeats the same search.
            if (m_pageinfo.TemplateTypeOut == EnumList.TemplateType.SearchContent)
                strListPagePath += "?nodeid=" + m_pageinfo.NodeIdOut.ToString() + "&page={page}&" + SYSConfig.SearchFormInputName + "=" + GlobalObject.escape(m_pageinfo.SearchPageKeys.ToString());


            // A count of 0 falls back to 5 links per block. int.Parse throws on text that is not
            // numeric, so all three values must be plain integers.
            int showCount = int.Parse(showPageIndexCount) == 0 ? 5 : int.Parse(showPageIndexCount);
            int currentPage = int.Parse(CurrentPage);
            int totalPage = int.Parse(TotalPage);

            //去掉后缀名
            string strBase = URL.Substring(0, URL.LastIndexOf("."));
            //主页的后缀名尾巴
            string strExtendPS = URL.Substring(URL.LastIndexOf("."));
            // URL must contain a dot, or the Substring calls above throw. A trailing "_n" is then
            // dropped so every page link starts from the same base: "Index_3.html" gives base
            // "Index" and extension ".html".
            int pageSuffix;
            if (strBase.Contains("_") && int.TryParse(strBase.Substring(strBase.LastIndexOf("_") + 1), out pageSuffix))
                strBase = strBase.Remove(strBase.LastIndexOf("_"));

            string str = "";
            string pre = "<b><a href='{0}' >{1}</a></b>";
            string next = "<b><a href='{0}' >{1}</a></b>";
            string page = "<a href='{0}'>{1}</a>&nbsp;";

            bool pqre_def = currentPage > 1;
            bool next_def = currentPage < totalPage;

            int perCount = 0;
            int perMax = showCount;
            if (showCount < totalPage)
            {
                // Finds the block of showCount pages that holds the current page. With showCount 5
                // and currentPage 7, 7 % 5 = 2, so perCount = 6 and perMax = 10, capped at
                // totalPage. With currentPage 10, the remainder 0 counts as 5, so the start is
                // again 6.
                perCount = currentPage - (currentPage % showCount == 0 ? showCount : currentPage % showCount) + 1;
                perMax = ((perCount - 1 + showCount) > totalPage ? totalPage : (perCount - 1 + showCount));
            }
            else { perCount = 1; perMax = totalPage; }

            for (int index = perCount; index <= perMax; index++)
            {
                // The current page is shown bold in brackets with no link.
                if (index == currentPage) str += string.Format("<b>[{0}]</b>&nbsp;", currentPage);
                else
                {
                    str += string.Format(page, getPageName(strBase, index, strExtendPS, m_pageinfo.ListPagePubCountOut, strListPagePath), index.ToString());
                }
            }
            // Previous and next links are rendered only when that page exists; otherwise they
            // become empty strings, and only their &nbsp; padding is left.
            pre = pqre_def ? string.Format(pre, getPageName(strBase, currentPage - 1, strExtendPS, m_pageinfo.ListPagePubCountOut, strListPagePath), "上一页") : "";
            next = next_def ? string.Format(next, getPageName(strBase, currentPage + 1, strExtendPS, m_pageinfo.ListPagePubCountOut, strListPagePath), "下一页") : "";

            // Final layout is padding, previous link, number links, padding, next link.
            string s = "&nbsp;&nbsp;{0}" + str + "&nbsp;&nbsp;{1}";
            str = string.Format(s, pre, next);

            return str;
        }

        /// <summary>
        /// Pages up to MaxStatic get a static file name and later pages get the dynamic path with
        /// {page} replaced. With base "index", extension ".html" and MaxStatic 5, page 3 gives
        /// "index_2.html" and page 6 uses the dynamic path.
        /// </summary>
        public static string getPageName(string strPagename, int intIndexPage, string strPageExtName, int MaxStatic, string strDynamicListPage)
        {
            if (intIndexPage <= MaxStatic)
            {
                return strPagename + GetPageNameNum(intIndexPage) + strPageExtName;
            }
            else
                return strDynamicListPage.ToLower().Replace("{page}", intIndexPage.ToString());
        }

        public static string GetPageNameNum(int intPageIndex)
        {
            // Page 1 has no suffix and page n gets "_" plus n-1, so page 2 is "_1".
            return intPageIndex <= 1 ? "" : "_" + (intPageIndex - 1);
        }


        #endregion
        #region 获得URL全路径
        public string GetHttpURLForLocalFile(string strSourceUrl)
        {
            // 条件不符合直接返回
            if (!strSourceUrl.Trim().StartsWith("/")) return strSourceUrl;

            // Only paths beginning with "/" are mapped. The path must belong to a known uploaded
            // file, whose node must have both SourcePSN and SourceUrl set; any missing link
            // returns the input unchanged.
            ContentUpFileInfo upInfo = new ContentUpFileManage().GetInfoByFileRoot(strSourceUrl);
            if (upInfo == null) return strSourceUrl;
            NodeInfo nodeInfo = new NodeManage().GetInfoById(upInfo.NodeID);
            if (nodeInfo == null || TypeHelper.IsEmpty(nodeInfo.SourcePSN) || TypeHelper.IsEmpty(nodeInfo.SourceUrl)) return strSourceUrl;
            PSNManage psnManage = new PSNManage();

            PSNInfo psnInfo = null;
            string PSNRoot = string.Empty;
            // SourcePSN may hold a {PSN:n} token, which is replaced by that PSN's Root, or a
            // literal path starting with "/". Anything else returns the input unchanged.
            Regex regex = new Regex(@"\{PSN:(\d+)\}", RegexOptions.IgnoreCase);
            Match matRoot = regex.Match(nodeInfo.SourcePSN);
            //*****************解析Root*****************
            if (matRoot.Success)
            {
                psnInfo = psnManage.GetInfoById(TypeHelper.ParseInt(matRoot.Groups[1].Value));
                if (psnInfo != null)
                {
                    // The "//" collapse covers a Root that ends with a slash joined to text that
                    // starts with one.
                    PSNRoot = nodeInfo.SourcePSN.Replace(matRoot.Value, psnInfo.Root).Replace("//", "/");
                }
            }
            else if (nodeInfo.SourcePSN.Trim().StartsWith("/"))
            {
                PSNRoot = nodeInfo.SourcePSN.Trim();
            }
            else return strSourceUrl;

            //******************解析URL******************
            string PSNUrl;
            Regex regexURL = new Regex(@"\{PSN-URL:(\d+)\}", RegexOptions.IgnoreCase);
            Match matURL = regexURL.Match(nodeInfo.SourceUrl);
            if (matURL.Success)
            {
                int psnId = TypeHelper.ParseInt(matURL.Groups[1].Value);
                // The PSN already loaded for the root is reused when the URL token names the same
                // id, which saves a second lookup.
                if (psnInfo == null || psnInfo.psnid != psnId)
                {
                    psnInfo = psnManage.GetInfoById(TypeHelper.ParseInt(matURL.Groups[1].Value));
                }
                if (psnInfo == null) return strSourceUrl;
                PSNUrl = nodeInfo.SourceUrl.Replace(matURL.Value, psnInfo.Url);

            }
            else if (nodeInfo.SourceUrl.Trim().StartsWith("http://"))
            {
                PSNUrl = nodeInfo.SourceUrl.Trim();
            }
            else return strSourceUrl;

            // 获得真实全路径
            if (!TypeHelper.IsEmpty(PSNRoot) && strSourceUrl.Trim().IndexOf(PSNRoot) == 0)
            {
                return strSourceUrl.Trim().Replace(PSNRoot, PSNUrl);
            }
            return strSourceUrl;

        }

        #endregion
        #region 自动缩略图
        /// <summary>
        /// 自动缩略图 带缓冲
        /// </summary>
        /// <param name="strSourceUrl"></param>
        /// <param name="strWidthAndLength"></param>
        /// <returns></returns>
        public string automini(string strSourceUrl, string strWidthAndLength)
        {
            // The cache key combines source and size, so each pair is worked out once per cache
            // lifetime (600 in the cache helper's units). This entry point uses automini_advance,
            // not automini_base.
            return CacheHelper.GetByICache<string>(
                string.Format("Template_automini_{0}_{1}", strSourceUrl, strWidthAndLength),
                60 * 10, ICacheAccess.GetInstance(), () => this.automini_advance(strSourceUrl, strWidthAndLength));
        }
        /// <summary>
        /// 自动缩略图方法【基础】
        /// </summary>
        /// <param name="strSourceUrl"></param>
        /// <param name="strWidthAndLength"></param>
        /// <returns></returns>
        public string automini_base(string strSourceUrl, string strWidthAndLength)
        {
            // 小写 方便处理
            strSourceUrl = strSourceUrl.Trim().ToLower();
            // Everything is lowercased, so generated names and returned paths are lowercase. The
            // size must have the form "width*height", such as "120*90".
            strWidthAndLength = strWidthAndLength.Trim().ToLower();

            int width = 0;
            int height = 0;
            string SourceFile = string.Empty;
            string IsExist = string.Empty;

            // 条件不符合直接返回
            if (!(strSourceUrl.Length > 0 && strSourceUrl.Contains(".") && strWidthAndLength.Contains("*") && strWidthAndLength.Split('*').Length == 2))
                return strSourceUrl;

            //相对路径还是绝对路径
            string LocalOrHttp = strSourceUrl.Substring(0, 1);
            // Both sizes must parse to values above 0, or the source is returned as is.
            width = TypeHelper.ParseInt(strWidthAndLength.Split('*')[0]);
            height = TypeHelper.ParseInt(strWidthAndLength.Split('*')[1]);
            // 尺寸不符合直接返回
            if (width <= 0 || height <= 0)
                return strSourceUrl;

            // The first character selects the branch: "/" is a site-relative path, "h" is an http
            // URL, and anything else is returned unchanged.
            switch (LocalOrHttp)
            {
                case "/":
                    // The regex finds the first "/name.ext" segment. "/upload/pic.jpg" with
                    // "120*90" gives the thumbnail name "pic_120×90.jpg", with "*" turned into
                    // "×".
                    Match mLocal = new Regex(@"/(?<name>[^/]*)[.](?<extname>[\w]*)", RegexOptions.Multiline | RegexOptions.IgnoreCase).Match(strSourceUrl);
                    if (!mLocal.Success)
                        return strSourceUrl;
                    string LocalRoot = string.Empty;
                    string LocalNewFile = string.Empty;
                    string LocalNewFileRoot = mLocal.Groups["name"].Value + "_" + strWidthAndLength.Replace("*", "×") + "." + mLocal.Groups["extname"].Value;
                    // The data layer fills LocalRoot, the public prefix for the thumbnail, and
                    // LocalNewFile, the folder it is written to. A false result means the photo is
                    // unknown and the source is returned.
                    if (!ITemplateAccess.GetIDalInstance().autoMiniGetPhotoInfo(strSourceUrl, ref LocalRoot, ref LocalNewFile))
                        return strSourceUrl;
                    SourceFile = Util.GetMapPath(strSourceUrl);
                    IsExist = Util.GetMapPath(LocalNewFile + LocalNewFileRoot);

                    // A thumbnail that already exists is reused without being regenerated.
                    if (File.Exists(IsExist))
                        return LocalRoot + LocalNewFileRoot;

                    //可能图片路径在本服务器上
                    if (SourceFile.Contains(":\\") && File.Exists(SourceFile))
                    {
                        using (StreamReader strs = new StreamReader(SourceFile))
                        {
                            // ResizeImage writes straight to the thumbnail path; on false the
                            // original URL is returned.
                            if (ImageTools.ResizeImage(strs.BaseStream, IsExist, width, height, SYSConfig.blnPreserverAspectRatio, 80))
                            {
                                return (LocalRoot + LocalNewFileRoot);
                            }
                        }
                        return strSourceUrl;
                    }
                    //本服务器查找图片没有找到
                    else
                    {
                        // 获得网络上面的文件
                        string NetPicServerUrl = ITemplateAccess.GetIDalInstance().GetTemplateVar("ImgServerHttp");
                        if (string.IsNullOrEmpty(NetPicServerUrl))
                            NetPicServerUrl = "http://content.example";
                        // ReadURLFile may return null; a using block accepts null, and the null
                        // check then skips the resize.
                        using (StreamReader sr = DownURLFile.ReadURLFile(NetPicServerUrl + strSourceUrl))
                        {
                            if (sr != null)
                            {
                                if (ImageTools.ResizeImage(sr.BaseStream, IsExist, width, height, SYSConfig.blnPreserverAspectRatio, 80))
                                {
                                    return (LocalRoot + LocalNewFileRoot);
                                }
                            }
                        }
                        return strSourceUrl;
                    }
                case "h":
                    // The first guess at the thumbnail URL puts the size straight before the
                    // extension with no underscore. "…/pic.jpg" becomes "…/pic120×90.jpg".
                    string Newfile = autominiGetNewFile(strSourceUrl, strWidthAndLength.Replace("*", "×"));
                    //缩略图本来就存在 则 直接返回存在了
                    if (autominiFileTest(Newfile))
                        return Newfile;


                    //1.先判断是否为 psn
                    string HttpRoot = strSourceUrl;
                    string PsnRoot = "";
                    string PsnNowFile = "";
                    // The groups named root and url are taken from the match. The url part is used
                    // to find the PSN that serves this host.
                    Match mHttp = CommonRegex.MatchHttpUrl(HttpRoot);
                    if (mHttp.Success)
                    {
                        HttpRoot = mHttp.Groups["root"].ToString();
                        PsnRoot = mHttp.Groups["url"].ToString();
                    }
                    PSNInfo pi = ITemplateAccess.GetIDalInstance().GetInfoByHttp(PsnRoot);
                    // The PSN must exist, have a Url, and that Url must contain the matched url
                    // text.
                    if (pi == null || TypeHelper.IsEmpty(pi.Url) || !pi.Url.ToLower().Contains(PsnRoot))
                        return strSourceUrl;
                    // Removing the PSN Url and adding its Root turns the address into a site path,
                    // joined with exactly one "/".
                    HttpRoot = HttpRoot.Replace(pi.Url.ToLower().Trim(), "");
                    HttpRoot = HttpRoot.StartsWith("/") ? pi.Root + HttpRoot : pi.Root + "/" + HttpRoot;
                    SourceFile = Util.GetMapPath(HttpRoot);
                    // Here a missing source file ends the attempt; automini_advance downloads it
                    // instead.
                    if (!File.Exists(SourceFile)) return strSourceUrl;
                    // Thumbnails go in an "autoMini" folder next to the source, which is created
                    // on first use.
                    PsnNowFile = HttpRoot.Remove(HttpRoot.LastIndexOf("/")) + "/autoMini";
                    if (!Directory.Exists(Util.GetMapPath(PsnNowFile)))
                    {
                        Directory.CreateDirectory(Util.GetMapPath(PsnNowFile));
                    }
                    // For example, "/site/img/pic.jpg" at "120*90" becomes
                    // "/site/img/autoMini/pic_120×90.jpg".
                    string PsnNow = PsnNowFile + HttpRoot.Substring(HttpRoot.LastIndexOf("/"), HttpRoot.LastIndexOf(".") - (HttpRoot.LastIndexOf("/"))) + "_" + strWidthAndLength.Replace("*", "×") + HttpRoot.Substring(HttpRoot.LastIndexOf("."));
                    IsExist = Util.GetMapPath(PsnNow);
                    bool blnSucess = false;
                    if (!File.Exists(IsExist))
                    {
                        using (StreamReader strs = new StreamReader(SourceFile))
                        {
                            if (ImageTools.ResizeImage(strs.BaseStream, IsExist, width, height, SYSConfig.blnPreserverAspectRatio, 80)) blnSucess = true;
                            strs.Dispose();
                            strs.Close();
                        }
                    }
                    else blnSucess = true;
                    if (blnSucess)
                    {
                        //如果位置在 海外img服务器站点php目录下
                        int HttpRootIndex = PsnNow.Trim().ToLower().IndexOf(pi.Root.Trim().ToLower());
                        if (HttpRootIndex == 0) PsnNow = PsnNow.Trim().ToLower().Remove(0, pi.Root.Trim().ToLower().Length);
                        return pi.Url + (PsnNow.StartsWith("/") ? "" : "/") + PsnNow;
                    }
                    return strSourceUrl;
                default:
                    return strSourceUrl;
            }
        }
        /// <summary>
        /// 自动缩略图方法【高级】
        /// 由于自动缩略图的图片路径都是查数据库的
        /// 有的时候会有图片放在phpcontent网站上只有图片路径
        /// </summary>
        /// <param name="strSourceUrl"></param>
        /// <param name="strWidthAndLength"></param>
        /// <returns></returns>
        public string automini_advance(string strSourceUrl, string strWidthAndLength)
        {
            // 小写 方便处理
            strSourceUrl = strSourceUrl.Trim().ToLower();
            // Same checks and local branch as automini_base. Only the http branch differs, when
            // the mapped source file is missing.
            strWidthAndLength = strWidthAndLength.Trim().ToLower();

            int width = 0;
            int height = 0;
            string SourceFile = string.Empty;
            string IsExist = string.Empty;

            // 条件不符合直接返回
            if (!(strSourceUrl.Length > 0 && strSourceUrl.Contains(".") && strWidthAndLength.Contains("*") && strWidthAndLength.Split('*').Length == 2))
                return strSourceUrl;

            //相对路径还是绝对路径
            string LocalOrHttp = strSourceUrl.Substring(0, 1);
            width = TypeHelper.ParseInt(strWidthAndLength.Split('*')[0]);
            height = TypeHelper.ParseInt(strWidthAndLength.Split('*')[1]);
            // 尺寸不符合直接返回
            if (width <= 0 || height <= 0)
                return strSourceUrl;

            switch (LocalOrHttp)
            {
                case "/":
                    // Same "/name.ext" extraction as in automini_base, producing names such as
                    // "pic_120×90.jpg".
                    Match mLocal = new Regex(@"/(?<name>[^/]*)[.](?<extname>[\w]*)", RegexOptions.Multiline | RegexOptions.IgnoreCase).Match(strSourceUrl);
                    if (!mLocal.Success)
                        return strSourceUrl;
                    string LocalRoot = string.Empty;
                    string LocalNewFile = string.Empty;
                    string LocalNewFileRoot = mLocal.Groups["name"].Value + "_" + strWidthAndLength.Replace("*", "×") + "." + mLocal.Groups["extname"].Value;
                    if (!ITemplateAccess.GetIDalInstance().autoMiniGetPhotoInfo(strSourceUrl, ref LocalRoot, ref LocalNewFile))
                        return strSourceUrl;
                    SourceFile = Util.GetMapPath(strSourceUrl);
                    IsExist = Util.GetMapPath(LocalNewFile + LocalNewFileRoot);

                    if (File.Exists(IsExist))
                        return LocalRoot + LocalNewFileRoot;

                    //可能图片路径在本服务器上
                    if (SourceFile.Contains(":\\") && File.Exists(SourceFile))
                    {
                        using (StreamReader strs = new StreamReader(SourceFile))
                        {
                            if (ImageTools.ResizeImage(strs.BaseStream, IsExist, width, height, SYSConfig.blnPreserverAspectRatio, 80))
                            {
                                return (LocalRoot + LocalNewFileRoot);
                            }
                        }
                        return strSourceUrl;
                    }
                    //本服务器查找图片没有找到
                    else
                    {
                        // 获得网络上面的文件
                        string NetPicServerUrl = ITemplateAccess.GetIDalInstance().GetTemplateVar("ImgServerHttp");
                        if (string.IsNullOrEmpty(NetPicServerUrl))
                            NetPicServerUrl = "http://content.example";
                        using (StreamReader sr = DownURLFile.ReadURLFile(NetPicServerUrl + strSourceUrl))
                        {
                            if (sr != null)
                            {
                                if (ImageTools.ResizeImage(sr.BaseStream, IsExist, width, height, SYSConfig.blnPreserverAspectRatio, 80))
                                {
                                    return (LocalRoot + LocalNewFileRoot);
                                }
                            }
                        }
                        return strSourceUrl;
                    }
                case "h":
                    string Newfile = autominiGetNewFile(strSourceUrl, strWidthAndLength.Replace("*", "×"));
                    //缩略图本来就存在 则 直接返回存在了
                    if (autominiFileTest(Newfile))
                        return Newfile;


                    //1.先判断是否为 psn
                    string HttpRoot = strSourceUrl;
                    string PsnRoot = "";
                    string PsnNowFile = "";
                    Match mHttp = CommonRegex.MatchHttpUrl(HttpRoot);
                    if (mHttp.Success)
                    {
                        HttpRoot = mHttp.Groups["root"].ToString();
                        PsnRoot = mHttp.Groups["url"].ToString();
                    }
                    // The PSN lookup and validation match automini_base; failure returns the
                    // original URL.
                    PSNInfo pi = ITemplateAccess.GetIDalInstance().GetInfoByHttp(PsnRoot);
                    if (pi == null || TypeHelper.IsEmpty(pi.Url) || !pi.Url.ToLower().Contains(PsnRoot))
                        return strSourceUrl;
                    HttpRoot = HttpRoot.Replace(pi.Url.ToLower().Trim(), "");
                    HttpRoot = HttpRoot.StartsWith("/") ? pi.Root + HttpRoot : pi.Root + "/" + HttpRoot;
                    SourceFile = Util.GetMapPath(HttpRoot);
                    //不存在与本地索引 直接从服务器获取生成缩略图
                    if (!File.Exists(SourceFile))
                    {
                        // Instead of giving up, the original URL is passed on, so the image is
                        // downloaded and thumbnailed by autominiHttpToLocal.
                        return this.autominiHttpToLocal(strSourceUrl, width, height);
                    }
                    PsnNowFile = HttpRoot.Remove(HttpRoot.LastIndexOf("/")) + "/autoMini";
                    if (!Directory.Exists(Util.GetMapPath(PsnNowFile)))
                    {
                        Directory.CreateDirectory(Util.GetMapPath(PsnNowFile));
                    }
                    // Thumbnail naming is the same as in automini_base: the autoMini folder, then
                    // name_width×height, then the extension.
                    string PsnNow = PsnNowFile + HttpRoot.Substring(HttpRoot.LastIndexOf("/"), HttpRoot.LastIndexOf(".") - (HttpRoot.LastIndexOf("/"))) + "_" + strWidthAndLength.Replace("*", "×") + HttpRoot.Substring(HttpRoot.LastIndexOf("."));
                    IsExist = Util.GetMapPath(PsnNow);
                    bool blnSucess = false;
                    if (!File.Exists(IsExist))
                    {
                        using (StreamReader strs = new StreamReader(SourceFile))
                        {
                            if (ImageTools.ResizeImage(strs.BaseStream, IsExist, width, height, SYSConfig.blnPreserverAspectRatio, 80)) blnSucess = true;
                            strs.Dispose();
                            strs.Close();
                        }
                    }
                    else blnSucess = true;
                    if (blnSucess)
                    {
                        //如果位置在 海外img服务器站点php目录下
                        int HttpRootIndex = PsnNow.Trim().ToLower().IndexOf(pi.Root.Trim().ToLower());
                        if (HttpRootIndex == 0) PsnNow = PsnNow.Trim().ToLower().Remove(0, pi.Root.Trim().ToLower().Length);
                        // Returns a public URL built from the PSN Url and the thumbnail path
                        // relative to the PSN Root.
                        return pi.Url + (PsnNow.StartsWith("/") ? "" : "/") + PsnNow;
                    }
                    return strSourceUrl;
                default:
                    return strSourceUrl;
            }
        }
        /// <summary>
        /// URL 要自动缩略图  返回本地地址
        /// 包含  HTTP 读取， 默认 jpg ，缩略图生成 ，解析路径
        /// 本来自动缩略图地址用在 PHP 里面的是  URL 地址， 所以缩略图的URL 返回也是URL 的
        /// 这个方法 是专门给自动缩略图 文件不存在时候使用的
        /// 处理图片流程是 这样的
        /// 查看图片的URL 不是 本地图片， 本地不存在
        /// 先保存为本地图片，然后把本地图片转换成缩略图片
        /// 最后把缩略图片 做URL 返回来
        /// </summary>
        /// <param name="strSourceUrl"></param>
        /// <param name="intWidth"></param>
        /// <param name="intHeight"></param>
        /// <returns></returns>
        public string autominiHttpToLocal(string strSourceUrl, int intWidth, int intHeight)
        {
            //http:// 快速跳过
            StreamReader stream = DownURLFile.ReadURLFile(strSourceUrl);
            // The image is downloaded before anything else, so an unreachable URL returns
            // unchanged without touching the disk.
            if (stream == null) return strSourceUrl;
            // 参数不对直接返回
            if (intWidth <= 0 || intHeight <= 0) return strSourceUrl;
            // 参数都正确 ， 保存文件
            string SourceFile = string.Empty;
            string NewSaveFile = string.Empty;
            string strHttpRoot = string.Empty;
            string strUrl = string.Empty;string strNowFile = string.Empty;
            // The URL must match the http pattern and belong to a known PSN, as in the automini
            // methods.
            Match match = CommonRegex.MatchHttpUrl(strSourceUrl);
            if (!match.Success)
            {
                return strSourceUrl;
            }
            else
            {
                strHttpRoot = match.Groups["root"].ToString();
                strUrl = match.Groups["url"].ToString();
                PSNInfo pi = ITemplateAccess.GetIDalInstance().GetInfoByHttp(strUrl);
                if (pi == null || TypeHelper.IsEmpty(pi.Url) || !pi.Url.ToLower().Contains(strUrl))
                    return strSourceUrl;
                // Unlike automini_advance, the root group is placed under the PSN Root here
                // without first removing the PSN Url.
                strHttpRoot = strHttpRoot.StartsWith("/") ? pi.Root + strHttpRoot : pi.Root + "/" + strHttpRoot;
                SourceFile = Util.GetMapPath(strHttpRoot);
                //判断缩略图文件夹
                strNowFile = strHttpRoot.Remove(strHttpRoot.LastIndexOf("/")) + "/autoMini";
                if (!Directory.Exists(Util.GetMapPath(strNowFile)))
                {
                    Directory.CreateDirectory(Util.GetMapPath(strNowFile));
                }
                // The size in the name comes from the integers, such as "pic_120×90.jpg" for 120
                // and 90.
                string PsnMini = strNowFile + strHttpRoot.Substring(strHttpRoot.LastIndexOf("/"), strHttpRoot.LastIndexOf(".") - (strHttpRoot.LastIndexOf("/"))) + "_" + intWidth + "×" + intHeight + strHttpRoot.Substring(strHttpRoot.LastIndexOf("."));
                NewSaveFile = Util.GetMapPath(PsnMini);
                bool blnSucess = false;
                if (!File.Exists(NewSaveFile))
                {
                    // The downloaded stream is resized straight into the thumbnail file; the
                    // original image is not written to disk.
                    if (ImageTools.ResizeImage(stream.BaseStream, NewSaveFile, intWidth, intHeight, SYSConfig.blnPreserverAspectRatio, 80)) blnSucess = true;
                    stream.Dispose();
                    stream.Close();
                }
                else blnSucess = true;
                if (blnSucess)
                {
                    //如果位置在 海外img服务器站点php目录下
                    int HttpRootIndex = PsnMini.Trim().ToLower().IndexOf(pi.Root.Trim().ToLower());
                    if (HttpRootIndex == 0) PsnMini = PsnMini.Trim().ToLower().Remove(0, pi.Root.Trim().ToLower().Length);
                    return pi.Url + (PsnMini.StartsWith("/") ? "" : "/") + PsnMini;
                }
                return strSourceUrl;
            }
        }
        #region private 方法   自动缩略图

        /// <summary>
        /// 获得缩略图的新名字
        /// </summary>
        /// <param name="strSource"></param>
        /// <param name="extraName"></param>
        /// <returns></returns>
        private string autominiGetNewFile(string strSource, string extraName)
        {
            // Inserts extraName before the last dot, so "a/pic.jpg" with "120×90" gives
            // "a/pic120×90.jpg". Text with no dot gives an empty string.
            if (!strSource.Contains(".")) return string.Empty;
            return strSource.Substring(0, strSource.LastIndexOf(".")) + extraName + strSource.Substring(strSource.LastIndexOf("."));
        }
        /// <summary>
        /// 测试 文件是否 正常可读
        /// </summary>
        /// <param name="strSource"></param>
        /// <returns></returns>
        private bool autominiFileTest(string strSource)
        {
            StreamReader sr;
            // Readable means ReadURLFile returned a non-null reader; the reader is disposed at
            // once and its content is not inspected.
            if ((sr = DownURLFile.ReadURLFile(strSource)) == null) return false;
            sr.Dispose(); return true;
        }

        #endregion
        #endregion
        public string removeHTML(string strHTML, string length)
        {
            // Tags are always removed; the text is cut to length only when length parses to a
            // number above 0.
            string str = Utils.RemoveHtml(strHTML);
            int intLength = 0;
            int.TryParse(length, out intLength);
            if (intLength <= 0) return str;
            return StringHelper.CutString(str, 0, intLength);
        }

        public string searchSplit(string keys, string strURL)
        {
            StringBuilder str = new StringBuilder();
            // Empty entries between commas are skipped, so "a,,b" gives two links.
            string[] arr = keys.Split(',');
            for (int index = 0; index < arr.Length; index++)
            {
                string key = arr[index];
                if (!TypeHelper.IsEmpty(key))
                {
                    // strURL is a format string whose {0} receives the escaped key, while the link
                    // text is HTML-encoded. Any other brace in strURL makes string.Format throw.
                    str.Append(string.Format("<a href=\"{0}\" target=\"_blank\">{1}</a>&nbsp;&nbsp;&nbsp;&nbsp;", string.Format(strURL, GlobalObject.escape(key)), System.Net.WebUtility.HtmlEncode(key)));
                }
            }
            return str.ToString();
        }
        public string searchSplit(string keys, string strURL, string strPre, string strEnd)
        {

            StringBuilder str = new StringBuilder();
            string[] arr = keys.Split(',');
            for (int index = 0; index < arr.Length; index++)
            {
                string key = arr[index];
                if (!TypeHelper.IsEmpty(key))
                {
                    // Same as the two-argument overload, but each link is wrapped in strPre and
                    // strEnd.
                    str.Append(strPre + string.Format("<a href=\"{0}\" target=\"_blank\">{1}</a>&nbsp;&nbsp;&nbsp;&nbsp;", string.Format(strURL, GlobalObject.escape(key)), System.Net.WebUtility.HtmlEncode(key)) + strEnd);
                }
            }
            return str.ToString();
        }
        public string CsubStrForHtml(string strContent, int intIndex, int intLength)
        {
            // Cuts with CutHtml.subStringHTML, passing only intLength and an empty append.
            return Qualatec.CMS.Common.CutHtml.subStringHTML(strContent, intLength, "");
        }
        public string CsubStrForHtml(string strContent, int intIndex, int intLength, string strAppend)
        {
            // Same as above, but strAppend is passed as the append text.
            return Qualatec.CMS.Common.CutHtml.subStringHTML(strContent, intLength, strAppend);
        }
    }
}
