/*
 * Extension methods on string that forward to shared helpers in Qualatec.Base.Common (Utils and
 * ValidateHelper) and to HttpUtility. They add int parsing, HTML stripping, UTF-8 URL encoding and
 * decoding, single-quote doubling for SQL text, and email, URL and IP format checks.
 */
using System;
using System.Web;
using System.Text;

using Qualatec.Base.Common;


namespace Qualatec.CMS.Common
{
    /// <summary>
    /// String类的扩展方法
    /// </summary>
    public static class StringExtension
    {
        #region 数据转换系列方法

        /// <summary>
        /// 返回整型值，如果参数值为空或或参数值不合法，则返回0
        /// </summary>
        /// <param name="oString">字符串</param>
        /// <returns></returns>
        public static int ToInt(this string oString)
        {
            int intVal = 0;
            // When TryParse fails it sets intVal to 0. So 12a, an empty string, null, and an
            // overflowing 3000000000 all give 0. Leading and trailing whitespace is accepted, so "
            // 7 " gives 7.
            int.TryParse(oString, out intVal);
            return intVal;
        }

        #endregion

        #region 基于正则表达式的方法

        #region 移除Html
        /// <summary>
        /// 移除参数中的Html代码
        /// </summary>
        /// <param name="oString">字符串</param>
        /// <returns></returns>
        public static string RemoveHtml(this string oString)
        {
            return Utils.RemoveHtml(oString);
        }
        #endregion

        #region 移除脚本
        /// <summary>
        /// 移除参数中的Html代码中的脚本
        /// </summary>
        /// <param name="oString">字符串</param>
        /// <returns></returns>
        public static string RemoveUnsafeHtml(this string oString)
        {
            return Utils.RemoveUnsafeHtml(oString);
        }
        #endregion

        #endregion

        #region URL编码

        /// <summary>
        /// 按UTF-8编码方法将字符串进行编码
        /// </summary>
        /// <param name="oString">字符串</param>
        /// <returns></returns>
        public static string UrlEncode(this string oString)
        {
            // HttpUtility encodes a space as + and writes non-ASCII characters as percent-escaped
            // UTF-8 bytes.
            return HttpUtility.UrlEncode(oString, System.Text.Encoding.UTF8);
        }

        /// <summary>
        /// 按UTF-8编码方法将已编码的字符串转化为解码的原始字符串
        /// </summary>
        /// <param name="oString">字符串</param>
        /// <returns></returns>
        public static string UrlDecode(this string oString)
        {
            // Decoding turns + back into a space and reads percent escapes as UTF-8 bytes.
            return HttpUtility.UrlDecode(oString, System.Text.Encoding.UTF8);
        }

        #endregion

        #region 替换各种字符串
        
        /// <summary>
        /// 字符转换
        /// </summary>
        /// <param name="oString">字符串</param>
        /// <returns></returns>
        public static string SQLFilter(this string oString)
        {
            // Null is returned unchanged. Otherwise each single quote is doubled so the text can
            // sit inside a single-quoted SQL literal: it's becomes it''s.
            if (oString == null)
            {
                return oString;
            }
            return oString.Replace("'", "''");
        }

        #endregion

        #region 验证字符串

        /// <summary>
        /// 判断输入字符串是否符合Email格式
        /// </summary>
        /// <param name="oString">字符串</param>
        /// <returns></returns>
        public static bool IsEmail(this string oString)
        {
            // These checks forward directly to ValidateHelper, so the accepted formats are
            // whatever that helper defines.
            return ValidateHelper.IsEmail(oString);
        }

        /// <summary>
        /// 判断输入字符串是否符合URL格式
        /// </summary>
        /// <param name="oString">字符串</param>
        /// <returns></returns>
        public static bool IsURL(this string oString)
        {
            return ValidateHelper.IsURL(oString);
        }

        /// <summary>
        /// 判断输入字符串是否为IP格式
        /// </summary>
        /// <param name="oString">字符串</param>
        /// <returns></returns>
        public static bool IsIP(this string oString)
        {
            return ValidateHelper.IsIP(oString);
        }

        #endregion
    }
}
