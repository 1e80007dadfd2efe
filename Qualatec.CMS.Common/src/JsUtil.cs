/*
 * Turns an HTML fragment into JavaScript that writes the fragment with document.write. The result
 * can optionally be wrapped in a script element or saved to a file through FileUtil.
 * JSDocWriteHTMLFormat escapes the fragment, JSDocWriteHTML wraps the escaped text, and the other
 * methods build on that pair.
 */
using System;
using System.Text;
namespace Qualatec.CMS.Common
{
    public class JsUtil
    {
        #region 变量
        static Encoding oEncoding = Encoding.UTF8;
        static object objLock = new object();
        #endregion

        #region JSDocWriteHTMLFormat 字符替换
        public static void JSDocWriteHTMLFormat(ref string strHTML)
        {
            // Backslash is replaced first, so the backslashes that later replacements add are not
            // doubled again. Tab, carriage return and line feed each become two spaces, / becomes
            // \/ and " becomes \". For example, a"b becomes a\"b.
            string[] aryOld = { "\\", "\t", "\r", "\n", "/", "\"" };
            string[] aryNew = { "\\\\", "  ", "  ", "  ", "\\/", "\\\"" };
            if (aryOld.Length < aryNew.Length)
                return;
            for (int i = 0; i < aryOld.Length; i++)
            {
                strHTML = strHTML.Replace(aryOld[i], aryNew[i]);
            }
        }
        #endregion

        #region JSDocWriteHTML  生成用于调用JS的HTML
        public static void JSDocWriteHTML(ref string strHTML)
        {
            JSDocWriteHTMLFormat(ref strHTML);
            // The escaped text is placed inside a double-quoted JavaScript string literal, with
            // one space added on each side.
            strHTML = String.Format("document.write(\" {0} \")", strHTML);
        }
        #region JSScriptWriteHTML 生成JS脚本
        public static void JSScriptWriteHTML(ref string strHTML)
        {
            JSDocWriteHTML(ref strHTML);
            strHTML = String.Format(" <script type=\"text/javascript\">{0}</script> ", strHTML);
        }
        #endregion
        #endregion

        #region WriteJSFile  生成js文件
        /// <summary>
        /// 生成js文件
        /// </summary>
        /// <param name="strHtml"></param>
        /// <param name="strPhysicalpath"></param>
        public static void WriteJSFile(string strHtml, string strPhysicalpath)
        {
            JSDocWriteHTML(ref strHtml);
            FileUtil.WriteFile(strPhysicalpath, strHtml);
        }
        #endregion

        #region 输出JS执行相应的HTML
        /// <summary>
        /// 输出JS执行相应的HTML
        /// </summary>
        /// <param name="strHtml"></param>
        /// <returns></returns>
        public static string GetJSDocWriteHTML(string strHtml)
        {
            JSDocWriteHTML(ref strHtml);
            return strHtml;
        }
        #endregion
    }
}
