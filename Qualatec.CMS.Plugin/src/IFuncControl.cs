/*
 * Dispatches a template function call, given as a name and an ArrayList of arguments, to the
 * matching method on the supplied IFunc instance. The name selects a case. The argument count then
 * selects an overload or rejects the call. Text arguments are converted to int or DateTime by
 * TypeHelper before the call. Success is reported only through the ref flag, because a rejected
 * call still returns an ordinary value. Only list_page and searchsplit read the PageInfo, and
 * nothing is kept between calls.
 */
using System;
using System.Collections;
using Qualatec.Base.Common;  
using Qualatec.CMS.Config;

namespace Qualatec.CMS.Plugin
{
    /// <summary>
    /// 程序获取函数
    /// </summary>
    public class IFuncControl
    {
        #region 反射控制层

        /// <summary>
        /// 执行函数
        /// </summary>
        /// <param name="FuncName">函数名</param>
        /// <param name="olistParams">参数数组</param>
        /// <param name="isSucess">返回参数是否成功</param>
        /// <param name="mIFunc">IFunc函数</param>
        /// <param name="m_pageinfo">当前页面信息</param>
        /// <returns></returns>
        public static object ExecuteFunction(string FuncName, ArrayList olistParams, ref bool isSucess, IFunc mIFunc,PageInfo m_pageinfo)
        {
            //调取相关函数，将函数参数传递
            isSucess = false;
            // A known function name called with the wrong number of parameters returns "" with
            // isSucess still false.
            object ReturnValue = "";
            string sErrorMes = "没有找到有" + olistParams.Count + "个参数的" + FuncName + "函数";
            // Matching ignores case and surrounding spaces. Parameters are cast directly to
            // string, so a non-string argument throws InvalidCastException.
            switch (FuncName.Trim().ToLower())
            {
                case "date":
                    // With two arguments, the second arrives as text and is parsed to a DateTime,
                    // so the value is formatted from that time instead of the current one.
                    if (olistParams.Count == 2 || olistParams.Count == 1)
                    {
                        // With a single parameter, the date is formatted using the current time.
                        if(olistParams.Count==1)
                            ReturnValue = mIFunc.date((string)olistParams[0], DateTime.Now);
                        else
                            ReturnValue = mIFunc.date((string)olistParams[0], TypeHelper.ParseDateTime((string)olistParams[1]));
                        // The flag is set only after the call returns. If parsing or the IFunc
                        // call throws, isSucess keeps the false written at the top, and a caller
                        // that catches the exception still sees false.
                        isSucess = true;
                    }
                    break;
                case "automini":
                    // Parameters after the second are ignored.
                    if (olistParams.Count >= 2)
                    {

                        // Any count from two upward succeeds here. Most other cases demand an
                        // exact count.
                        ReturnValue = mIFunc.automini((string)olistParams[0], (string)olistParams[1]);
                        isSucess = true;
                    }
                    break;
                case "gethttpurlforlocalfile":
                    if (olistParams.Count == 1)
                    {
                        ReturnValue = mIFunc.GetHttpURLForLocalFile((string)olistParams[0]);
                        isSucess = true;
                    }
                    break;
                case "autominihttptolocal":
                    // Only exactly three arguments match. Two or four leave isSucess false.
                    if (olistParams.Count == 3)
                    {
                        // The second and third parameters arrive as text and are parsed to int.
                        ReturnValue = mIFunc.autominiHttpToLocal((string)olistParams[0], TypeHelper.ParseInt((string)olistParams[1]), TypeHelper.ParseInt((string)olistParams[2]));
                        isSucess = true;
                    }
                    break;

                case "csubstr":
                    // Three arguments call the shorter overload, and a fourth selects the overload
                    // that takes an extra string. Counts of 2 or 5 fall through with isSucess
                    // false.
                    if (olistParams.Count == 3 || olistParams.Count == 4)
                    {
                        // The optional fourth parameter has its double quotes removed before use,
                        // because template arguments can arrive still quoted.
                        if (olistParams.Count == 3)
                            ReturnValue = mIFunc.CsubStr((string)olistParams[0], TypeHelper.ParseInt((string)olistParams[1]), TypeHelper.ParseInt((string)olistParams[2]));
                        else
                            ReturnValue = mIFunc.CsubStr((string)olistParams[0], TypeHelper.ParseInt((string)olistParams[1]), TypeHelper.ParseInt((string)olistParams[2]), ((string)olistParams[3]).Replace("\"", ""));

                        isSucess = true;
                    }
                    break;
                // Argument handling matches csubstr, including quote removal on the fourth
                // argument, but the call goes to CsubStrForHtml.
                case "csubstrforhtml":
                    if (olistParams.Count == 3 || olistParams.Count == 4)
                    {
                        if (olistParams.Count == 3)
                            ReturnValue = mIFunc.CsubStrForHtml((string)olistParams[0], TypeHelper.ParseInt((string)olistParams[1]), TypeHelper.ParseInt((string)olistParams[2]));
                        else
                            ReturnValue = mIFunc.CsubStrForHtml((string)olistParams[0], TypeHelper.ParseInt((string)olistParams[1]), TypeHelper.ParseInt((string)olistParams[2]), ((string)olistParams[3]).Replace("\"", ""));
                        isSucess = true;
                    }
                    break;

                case "csubstr_tags":
                    // Argument handling again matches csubstr, with the call going to
                    // CsubStr_tags.
                    if (olistParams.Count == 3 || olistParams.Count == 4)
                    {
                        if (olistParams.Count == 3)
                            ReturnValue = mIFunc.CsubStr_tags((string)olistParams[0], TypeHelper.ParseInt((string)olistParams[1]), TypeHelper.ParseInt((string)olistParams[2]));
                        else
                            ReturnValue = mIFunc.CsubStr_tags((string)olistParams[0], TypeHelper.ParseInt((string)olistParams[1]), TypeHelper.ParseInt((string)olistParams[2]), ((string)olistParams[3]).Replace("\"", ""));
                        isSucess = true;
                    }
                    break;
                case "strip":
                    if (olistParams.Count == 1)
                    {
                        ReturnValue = mIFunc.strip((string)olistParams[0]);
                        isSucess = true;
                    }
                    break;

                case "str_repeat":
                    if (olistParams.Count == 2)
                    {
                        // The repeat count arrives as text and is converted by TypeHelper.ParseInt
                        // before the call.
                        ReturnValue = mIFunc.str_repeat((string)olistParams[0], TypeHelper.ParseInt((string)olistParams[1]));
                        isSucess = true;
                    }
                    break;
                case "empty":
                    if (olistParams.Count == 1)
                    {
                        // The !empty case below applies ! to this same call's result, so empty
                        // must return a bool.
                        ReturnValue = mIFunc.empty((string)olistParams[0]);
                        isSucess = true;
                    }
                    break;

                // This is listed as its own function name, so "!empty" negates the result of
                // empty.
                case "!empty":
                    if (olistParams.Count == 1)
                    {
                        ReturnValue = !mIFunc.empty((string)olistParams[0]);
                        isSucess = true;
                    }
                    break;
                case "count":
                    if (olistParams.Count == 1)
                    {
                        // count is the only call that receives the raw argument object without a
                        // string cast, so a non-string argument does not throw here.
                        ReturnValue = mIFunc.count(olistParams[0]);
                        isSucess = true;
                    }
                    break;

                case "list_page"://list_page('username','<导航规则区...,用空格','>当前页面区...','[','<<','>>',']')/* 列表分页 */
                    // Only a three-argument call matches. m_pageinfo is forwarded as list_page's
                    // last argument.
                    if (olistParams.Count == 3)
                    {
                        // The fourth argument of list_page is always "10".
                        ReturnValue = (object)mIFunc.list_page((string)olistParams[0], (string)olistParams[1], (string)olistParams[2], "10", m_pageinfo);
                        isSucess = true;
                    }
                    break;
                case "removehtml":
                    if (olistParams.Count == 2)
                    {
                        // Both arguments are passed to removeHTML as they are, with no parsing.
                        ReturnValue = mIFunc.removeHTML((string)olistParams[0], (string)olistParams[1]);
                        isSucess = true;
                    }
                    break;

                case "searchsplit"://searchSplit(input,[按回车或点击搜索按钮；input[size="20"]]，[submit[id="请输入你要搜索"]，[none[id="请输入你要搜索"]])
                    // For NodeIdOut 7, the URL becomes PageSearchURL + "?nodeid=7&page=1&" +
                    // SearchFormInputName + "={0}", with both outer parts read from SYSConfig.
                    // This line dereferences m_pageinfo, so a null PageInfo throws
                    // NullReferenceException here.
                    if (olistParams.Count == 1)
                    {
                        // The URL passed in keeps a {0} slot for the search term. It always starts
                        // on page 1 of the current node.
                        ReturnValue = mIFunc.searchSplit((string)olistParams[0], SYSConfig.PageSearchURL + "?nodeid=" + m_pageinfo.NodeIdOut+ "&page=1&" + SYSConfig.SearchFormInputName + "={0}");
                        isSucess = true;
                    }
                    else if (olistParams.Count == 3)
                    {
                        // The three-argument form adds the second and third arguments after the
                        // built URL. Two arguments match neither branch and leave isSucess false.
                        ReturnValue = mIFunc.searchSplit((string)olistParams[0], SYSConfig.PageSearchURL + "?nodeid=" + m_pageinfo.NodeIdOut+"&page=1&" + SYSConfig.SearchFormInputName + "={0}", (string)olistParams[1], (string)olistParams[2]);
                        isSucess = true;
                    }
                    break;
                default:
                    // An unknown name returns the error message itself as the value, with isSucess
                    // false.
                    ReturnValue = sErrorMes = "没有找到" + FuncName + "函数";
                    break;

            }
            // The result is typed as object and can be a string, a bool from the empty cases, or
            // whatever the IFunc method returns, so callers convert it themselves.
            return ReturnValue;
        }
        #endregion 反射控制层
    }
}
