using System;
using System.Text.RegularExpressions;

namespace Qualatec.CMS.Template
{
    /// <summary>
    /// 匹配工具类
    /// </summary>
    internal class MatchUtil
    {
        public const RegexOptions m_RegexOptions = RegexOptions.IgnoreCase | RegexOptions.Multiline;

		/// <summary>
		/// 匹配正则表达式
		/// </summary>
		/// <param name="strHtmlContent"></param>
		/// <param name="strRegex"></param>
		/// <returns></returns>
        public static MatchCollection GetMatchCollectionCommon(string strHtmlContent, string strRegex)
        {
            // A new Regex is built on every call, always case-insensitive and multiline, whatever
            // the caller passes.
            Regex grex = new Regex(strRegex, RegexOptions.IgnoreCase | RegexOptions.Multiline);
            return grex.Matches(strHtmlContent);

        }


		/// <summary>
		/// 匹配第一个
		/// </summary>
		/// <param name="strHtmlContent"></param>
		/// <param name="strRegex"></param>
		/// <returns></returns>
        public static Match GetMatchCommon(string strHtmlContent, string strRegex)
        {
            Regex grex = new Regex(strRegex, RegexOptions.IgnoreCase | RegexOptions.Multiline);
            return grex.Match(strHtmlContent);
        }

		/// <summary>
		/// 匹配正则表达式
		/// </summary>
		/// <param name="strHtmlContent"></param>
		/// <param name="strRegex"></param>
		/// <param name="oMatch"></param>
		/// <returns></returns>
        public static Match GetMatchCommon(string strHtmlContent, string strRegex,Match oMatch)
        {
            Regex grex = new Regex(strRegex, RegexOptions.IgnoreCase | RegexOptions.Multiline);
            // The search starts at the earlier match's index, so only text from that point onward
            // is considered.
            return grex.Match(strHtmlContent, oMatch.Index);
        }
    }
}
