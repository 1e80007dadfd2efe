/*
 * Handles a search tag in a template. SearchCMSTagOperate checks the tag's attributes, resolves
 * them into a parameter dictionary and may swap in an include template. It then hands off to
 * SaveSearchCMSdbHashtable, which picks a node-scoped, node-with-all-sons or table-scoped search
 * in the data layer. That method stores the resulting table under the tag's return name in the
 * page's data store and reports whether any row came back. On list pages it first calls
 * ListPagePutRealCountForSearch, so ListPageContentRealCount is set before the pager is computed
 * from it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Qualatec.CMS.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;

namespace Qualatec.CMS.Template
{
    public class CMSOperateSearch
    {
        #region 扩展功能
        /// <summary>
        /// Returns false without querying when neither a non-empty nodeid nor a tableid is given,
        /// or when num, field, keywords or separator is absent. "return" must be present because it
        /// is read without a check. Only nodeid, keywords and ignorecontentid go through
        /// tag-variable resolution; the other attributes are copied as written.
        /// </summary>
        public static bool SearchCMSTagOperate(Dictionary<string, string> oDictionary, ref string ReplaceHtml, ref bool isHaveData, PageInfo oPageInfo)
        {
            string strReturn = oDictionary["return"];
            string IncludeHtml = "";
            Dictionary<string, string> oDataTableParam = new Dictionary<string, string>();
            // A non-empty nodeid wins over tableid; tableid is only consulted when nodeid is
            // missing or empty.
            if (!oDictionary.ContainsKey("nodeid") || Qualatec.Base.Common.TypeHelper.IsEmpty(oDictionary["nodeid"]))
            {
                if (!oDictionary.ContainsKey("tableid") || Qualatec.Base.Common.TypeHelper.IsEmpty(oDictionary["tableid"])) return false;
                oDataTableParam.Add("tableid", oDictionary["tableid"]);
            }
            else if (oDictionary.ContainsKey("nodeid"))
            {
                string str = oDictionary["nodeid"];
                // The prefix may sit anywhere and every "all-" is removed, so "all-12" becomes
                // nodeid 12 with allsubnode set, which makes SaveSearchCMSdbHashtable use the
                // WithAllSon search variant.
                if (str.IndexOf("all-") >= 0)
                {
                    oDataTableParam.Add("allsubnode", "true");
                    str = str.Replace("all-", "");
                    oDataTableParam.Add("nodeid", TagVarManage.GetCMSTagVars(str, oPageInfo));
                }
                else
                {
                    oDataTableParam.Add("nodeid", TagVarManage.GetCMSTagVars(str, oPageInfo));
                }
            }

            if (oDictionary.ContainsKey("num"))
            {
                oDataTableParam.Add("num", oDictionary["num"]);
                CMSOperate.checkifPage(oDataTableParam, strReturn, oPageInfo);
            }
            else return false;
            if (oDictionary.ContainsKey("field"))
            {
                oDataTableParam.Add("field", oDictionary["field"]);
            }
            else return false;
            if (oDictionary.ContainsKey("keywords"))
            {
                oDataTableParam.Add("keywords", TagVarManage.GetCMSTagVars(oDictionary["keywords"], oPageInfo));
            }
            else return false;
            if (oDictionary.ContainsKey("separator"))
            {
                oDataTableParam.Add("separator", oDictionary["separator"]);
            }
            else return false;
            if (oDictionary.ContainsKey("ignorecontentid"))
            {
                oDataTableParam.Add("ignorecontentid", TagVarManage.GetCMSTagVars(oDictionary["ignorecontentid"], oPageInfo));
            }
            if (oDictionary.ContainsKey("where"))
            {
                oDataTableParam.Add("where", oDictionary["where"]);
            }
            if (oDictionary.ContainsKey("orderby"))
            {
                oDataTableParam.Add("orderby", oDictionary["orderby"]);
            }
            if (oDictionary.ContainsKey("exact"))
            {
                oDataTableParam.Add("exact", oDictionary["exact"]);
            }
            if (oDictionary.ContainsKey("cache"))
            {
                oDataTableParam.Add("cache", oDictionary["cache"]);
            }
            if (oDictionary.ContainsKey("returnkey"))
            {
                oDataTableParam.Add("returnkey", oDictionary["returnkey"]);
            }
            if (oDictionary.ContainsKey("tpl"))
            {
                // tpl is resolved against the current output folder and mapped to a physical path;
                // a missing file leaves IncludeHtml empty.
                string strFilePath = Util.GetMapPath(IncludeTagOperate.GetFileRoot(oDictionary["tpl"],oPageInfo.CurrentFolderOut));
                if (Qualatec.Base.Common.FileHelper.FileExists(strFilePath))
                {
                    IncludeHtml = IncludeTagOperate.ReadFile(strFilePath);
                }
            }
            // ReplaceHtml is only overwritten when the template file existed and had content,
            // otherwise the caller's markup is kept.
            if (IncludeHtml != "")
                ReplaceHtml = IncludeHtml;

            SaveSearchCMSdbHashtable(oDataTableParam, strReturn, ref isHaveData, oPageInfo);
            
            return true;
        }

        /// <summary>
        /// Missing string parameters default to empty, and exact and cache are true only for the
        /// literal "1". If neither nodeid nor tableid is present, the empty DataTable created first
        /// is what gets stored.
        /// </summary>
        public static void SaveSearchCMSdbHashtable(Dictionary<string, string> oDicDataTableParam, string strReturn, ref bool isHaveData, PageInfo oPageInfo)
        {
            DataTable objDataTable = new DataTable();
            string strNum = oDicDataTableParam.ContainsKey("num") ? oDicDataTableParam["num"].ToString() : "";
            string strField = oDicDataTableParam.ContainsKey("field") ? oDicDataTableParam["field"].ToString() : "";
            string strKeywords = oDicDataTableParam.ContainsKey("keywords") ? oDicDataTableParam["keywords"].ToString(): "";
            string strSeparator = oDicDataTableParam.ContainsKey("separator") ? oDicDataTableParam["separator"].ToString() : "";
            string strIgnorecontentid = oDicDataTableParam.ContainsKey("ignorecontentid") ? oDicDataTableParam["ignorecontentid"].ToString() : "";
            string strWhere = oDicDataTableParam.ContainsKey("where") ? oDicDataTableParam["where"].ToString() : "";
            string strOrderby = oDicDataTableParam.ContainsKey("orderby") ? oDicDataTableParam["orderby"].ToString() : "";
            bool blnExact = oDicDataTableParam.ContainsKey("exact") ? oDicDataTableParam["exact"].ToString() == "1" : false;
            bool blnCache = oDicDataTableParam.ContainsKey("cache") && oDicDataTableParam["cache"] == "1";
            string strReturnkey = oDicDataTableParam.ContainsKey("returnkey") ? oDicDataTableParam["returnkey"].ToString() : "";
            //设置分页所需的数据总量
            ListPagePutRealCountForSearch(oDicDataTableParam, strField, strKeywords, strSeparator, strIgnorecontentid, strWhere, blnExact, blnCache, oPageInfo);
            CMSOperate.ListPagePubWhereAdd(ref strWhere, oPageInfo);
            if (oDicDataTableParam.ContainsKey("nodeid"))
            {
                // nodeid takes precedence over tableid, and allsubnode picks the WithAllSon
                // variant. Unlike the count overloads, these calls also pass num, orderby and
                // returnkey.
                if (oDicDataTableParam.ContainsKey("allsubnode") && oDicDataTableParam["allsubnode"] == "true")
                {
                    objDataTable = PageAccess.m_IDAL.GetSearchWithAllSonByNodeid(oDicDataTableParam["nodeid"], strNum, strField, strKeywords, strSeparator, strIgnorecontentid, strWhere, strOrderby, blnExact, blnCache, strReturnkey);
                }
                else
                {
                    objDataTable = PageAccess.m_IDAL.GetSearchByNodeid(oDicDataTableParam["nodeid"], strNum, strField, strKeywords, strSeparator, strIgnorecontentid, strWhere, strOrderby, blnExact, blnCache, strReturnkey);
                }
            }
            else if (oDicDataTableParam.ContainsKey("tableid"))
            {
                objDataTable = PageAccess.m_IDAL.GetSearchByTableid(oDicDataTableParam["tableid"], strNum, strField, strKeywords, strSeparator, strIgnorecontentid, strWhere, strOrderby, blnExact, blnCache, strReturnkey);
            }
            // The table is stored under the return name even when it is empty; isHaveData is true
            // only for a non-null table with at least one row.
            TagUtil.SavemHashtable(strReturn, objDataTable, oPageInfo);
            isHaveData = (objDataTable != null && objDataTable.Rows.Count != 0);
        }

        /// <summary>
        /// Sets ListPageContentRealCount only on a list-page template whose page-list tag was found
        /// and not yet handled. Once a page's End step sets PageListTagOperedOut, later calls leave
        /// the count alone. The node/table choice mirrors SaveSearchCMSdbHashtable but uses the
        /// count overloads, without num, orderby or returnkey.
        /// </summary>
        public static void ListPagePutRealCountForSearch(Dictionary<string, string> oDicDataTableParam, string strField, string strKeywords, string strSeparator, string strIgnorecontentid, string strWhere, bool blnExact, bool blnCache, PageInfo m_PageInfo)
        {
            if (m_PageInfo.TemplateTypeOut == EnumList.TemplateType.ListPage && m_PageInfo.FindPageListTagInner && !m_PageInfo.PageListTagOperedOut)
            {
                if (oDicDataTableParam.ContainsKey("nodeid"))
                {
                    if (oDicDataTableParam.ContainsKey("allsubnode") && oDicDataTableParam["allsubnode"] == "true")
                    {
                        m_PageInfo.ListPageContentRealCount = PageAccess.m_IDAL.GetSearchWithAllSonByNodeid(oDicDataTableParam["nodeid"], strField, strKeywords, strSeparator, strIgnorecontentid, strWhere, blnExact, blnCache);
                    }
                    else
                    {
                        m_PageInfo.ListPageContentRealCount = PageAccess.m_IDAL.GetSearchByNodeid(oDicDataTableParam["nodeid"], strField, strKeywords, strSeparator, strIgnorecontentid, strWhere, blnExact, blnCache);
                    }
                }
                else if (oDicDataTableParam.ContainsKey("tableid"))
                {
                    m_PageInfo.ListPageContentRealCount = PageAccess.m_IDAL.GetSearchByTableid(oDicDataTableParam["tableid"], strField, strKeywords, strSeparator, strIgnorecontentid, strWhere, blnExact, blnCache);
                }
            }
        }
        #endregion
    }
}
