/*
 * Static helpers match file paths, URLs and HTML against case-insensitive regular expressions,
 * build date-based folder names, and turn relative links in HTML into absolute ones. Each regex
 * method builds a new Regex on every call using the shared m_RegexOptions field, so no other state
 * carries between calls. GetConvertRoot and UrlAddForCkfinder use no regular expression at all.
 */
using System;
using System.Web;
using System.Text.RegularExpressions;
using Qualatec.Base.Common;

namespace Qualatec.CMS.Common
{
    public class CommonRegex
    {
        /// <summary>
        /// Multiline makes the trailing $ in the extension patterns match before any newline as
        /// well as at the end of the string. IgnoreCase lets ".HTML" match just as ".html" does.
        /// </summary>
        private static RegexOptions m_RegexOptions = RegexOptions.IgnoreCase | RegexOptions.Multiline;

        public static Match MatchPubFile(string strFileRoot)
        {
            // The greedy root group runs up to the last slash. For example, "/news/a.shtml" gives
            // root "/news/", filename "a" and extname ".shtml". Because each extension ends with
            // $, ".htm" never matches the start of ".html".
            string strPattern = @"(?<root>[\S]*[/])(?<filename>[\S]*)(?<extname>[.]((asp$)|(aspx$)|(htm$)|(html$)|(js$)|(shtml$)))";

            Regex r = new Regex(strPattern, m_RegexOptions);

            return r.Match(strFileRoot);
        }

        public static Match MatchExtFile(string strFileRoot)
        {
            // Only the extension is captured, so Success simply reports whether the path ends in
            // one of the listed page or script extensions.
            string strPattern = @"(?<extname>[.]((asp$)|(aspx$)|(htm$)|(html$)|(js$)|(shtml$)))";

            Regex r = new Regex(strPattern, m_RegexOptions);

            return r.Match(strFileRoot);
        }

        public static Match MatchHttpUrl(string strUrl)
        {
            string strPattern = @"(?<url>http://[\S]*?)(?<root>[/][\S]*)";

            Regex r = new Regex(strPattern, m_RegexOptions);

            return r.Match(strUrl);
        }

        public static MatchCollection MatchHttpDownImgFile(string strHTML)
        {
            string strPattern = @"[""|'](?<url>http://[\S]*?/[\S]*[.](?<extname>((gif)|(jpeg)|(jpg)|(bmp)|(png))*))[""|']";
            Regex r = new Regex(strPattern, m_RegexOptions);
            return r.Matches(strHTML);
        }

        public static void UrlAddForCkfinder(string strHttpURL, string baseRootFile, ref string strHTMLsource)
        {
            // When TypeHelper.IsEmpty reports either argument empty, the HTML is left untouched.
            if (!TypeHelper.IsEmpty(strHttpURL) && !TypeHelper.IsEmpty(baseRootFile))
            {
                string tempStr = strHttpURL;
                strHTMLsource = strHTMLsource.Replace(tempStr, "$CanNotReplace$");
                strHTMLsource = strHTMLsource.Replace(baseRootFile, strHttpURL);
                strHTMLsource = strHTMLsource.Replace("$CanNotReplace$", tempStr);
            }
        }

        public static string GetHttpUrlFile(string strUrl)
        {
            string strPattern = "(?<url>(http://[\\S]*?)*)(?<root>[/][\\S]*)";

            Regex r = new Regex(strPattern, m_RegexOptions);
            Match m = r.Match(strUrl);
            if (m.Success)
            {
                return m.Groups["root"].Value;
            }
            return "";
        }

        public static string GetConvertRoot(string strRootReg, DateTime dtTime)
        {
            string strRoot = "";
            string strYear = dtTime.ToString("yyyy");
            string strMonth = dtTime.ToString("MM");
            string strDate = dtTime.ToString("dd");

            // The code is lower-cased, so "Y/M/D" works. Y is the four-digit year, and m and d are
            // the two-digit month and day. For example, "ym/d" gives yyyyMM/dd. An unknown code is
            // returned unchanged, so a literal folder name passes through. A null code throws
            // here.
            switch (strRootReg.ToLower())
            {
                case "y":
                    strRoot = strYear;
                    break;
                case "y-m":
                    strRoot = strYear + "-" + strMonth;
                    break;
                case "y-m-d":
                    strRoot = strYear+ "-" + strMonth +"-"+ strDate;
                    break;
                case "y/m/d":
                    strRoot = strYear  +"/"+ strMonth  +"/" + strDate;
                    break;
                case "y/m":
                    strRoot = strYear +"/"+ strMonth;
                    break;
                case "ymd":
                    strRoot = strYear + strMonth + strDate;
                    break;
                case "ym":
                    strRoot = strYear + strMonth;
                    break;
                case "ym/d":
                    strRoot = strYear + strMonth + "/" + strDate;
                    break;
                case "y/md":
                    strRoot = strYear + "/" + strMonth + strDate;
                    break;
                default:
                    strRoot = strRootReg;
                    break;
            }
            return strRoot;
        }

        public static string CutHtmlRedundanceSpace(string strHtml)
        {
            // Collapses a line break plus the whitespace that follows it between ">" and "<" into
            // one Environment.NewLine. For example, ">\r\n    <" becomes ">" NewLine "<". A gap
            // with no line break directly after ">", such as ">   <", is left as is. The default
            // options are used here, not m_RegexOptions.
            return Regex.Replace(strHtml, @"[>][\n\r]{1,}[\s\n]+[<]", ">" + Environment.NewLine + "<");
        }

    }
}
