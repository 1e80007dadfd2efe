/*
 * Declares the helper functions that templates call for date formatting, substrings with optional
 * trailing text, stripping and removing HTML, repetition, emptiness and count checks, page-link
 * markup, thumbnail URLs and search keyword splitting. Apart from empty, which returns a bool, and
 * count, which returns an int, every member returns a string.
 */
using System;

namespace Qualatec.CMS.Plugin {
    /// <summary>
    /// 模板自定义方法规范定义
    /// </summary>
    public interface IFunc {
        string date(string strFormat, DateTime datetime);
        string CsubStr(string strContent, int intIndex, int intLength);
        /// <summary>
        /// Each substring family (CsubStr, CsubStr_tags, CsubStrForHtml) pairs a three-argument
        /// form with one that also takes an append string.
        /// </summary>
        string CsubStr(string strContent, int intIndex, int intLength, string append);

        string CsubStr_tags(string strContent, int intIndex, int intLength);
        string CsubStr_tags(string strContent, int intIndex, int intLength, string append);

        string strip(string strContent);

        string str_repeat(string strContent, int intCount);

        bool empty(string strContent);
        /// <summary>
        /// Takes object, so an implementation has to handle any runtime type, including null.
        /// </summary>
        int count(object obj);

        /// <summary>
        /// TotalPage, CurrentPage and showPageIndexCount are strings, so the implementation must
        /// parse them.
        /// </summary>
        string list_page(string TotalPage, string CurrentPage, string URL, string showPageIndexCount, PageInfo m_pageinfo);
        string automini(string strSourceUrl, string strWidthAndLength);
        string autominiHttpToLocal(string strSourceUrl, int intWidth, int intHeight);
        string GetHttpURLForLocalFile(string strImgSource);
        
        /// <summary>
        /// length is a string here, unlike the int lengths taken by the substring helpers.
        /// </summary>
        string removeHTML(string strHTML, string length);
        string searchSplit(string keys,string strURL);
        string searchSplit(string keys,string strURL,string strPre,string strEnd);
        #region stmpl form模型专用
        string CsubStrForHtml(string strContent, int intIndex, int intLength);
        string CsubStrForHtml(string strContent, int intIndex, int intLength, string append);
        #endregion

    }
}
