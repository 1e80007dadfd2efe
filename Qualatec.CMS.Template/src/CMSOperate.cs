/*
 * Replaces one `<cms>` tag in the page being built with text produced by the handler its `action`
 * attribute selects. The tag's attributes are parsed into a dictionary and passed on together with
 * the shared PageInfo. Handlers put their data into PageInfo and report two flags: whether the
 * attributes were usable and whether any data came back. This class turns those flags into error
 * text and writes the result back into the StringBuilder in place of the tag. It also holds
 * helpers for list paging. checkifPage records the first paging list tag in PageInfo and builds an
 * IndexFlag range condition, and ListPagePubWhereAdd later appends that condition to a handler's
 * where clause.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;

namespace Qualatec.CMS.Template
{
    /// <summary>
    /// 解析CMS标签操作
    /// </summary>
    /// <Demo>
    /// <cms action="PAGESEARCH" return="rsPAGESEARCH" num="1" /> 取HttpRequest("pageSearchKeys")分页搜索
    /// <cms action="extrapublish" return="rsEXTRAPUBLISH" />发布内容页
    /// <cms action="list" return="rs"  nodeid="$nodeId" count="8" cutword="32" cache="1" /> 栏目标签单个可用，多个用逗号分隔$nodeId,22,44
    /// <cms action="content" return="rs" indexid="$contentID" loopmode="-1"  />  
    /// <cms action="search" return="rssearch" nodemode="-2" nodelist="$searchnList" keymode="1" keylist="$searchKeyList" fields="title"  num="10" showtype="0"   cache="1" cutword="32"  />
    /// <cms action="node" return="rsNode" nodeid="$nodeId" cache="1" />
    /// <cms  action="nodelist" listtype="all" return="rs" rootid="0" depth="2" num="-1"   startid="0" filter="" cache="1" cutword="64" returnkey="nodeid,nodename,title" />
    /// <cms action="sql" return="rs1" query="select g_title from {pre}Good where classid=22" />
    /// <cms  return="rss" action="comment" userid="$userid"  sql="id=1" groupid="" cache="1" />
    /// <cms action="count" return="intCount"  function="a" nodeid="2" tableid="1" where="ischeck=1" query="" cache="1" returnkey="" />
    /// @{do('succ','刷新','?')}
    /// 
    /// </Demo>
    public partial class CMSOperate
    {
        /// <summary>
        /// 主控CMS标签
        /// </summary>
        /// <param name="strBuilderHtml"></param>
        /// <param name="oMatch"></param>
        /// <returns></returns>
        public static void CMSTagOperate(StringBuilder strBuilderHtml, Match oMatch, PageInfo oPageInfo)
        {
            // Finds the tag inside the current HTML text using the CMS tag pattern and the match
            // passed in. If this fails, the method does nothing and the builder is left unchanged.
            Match oMatch1 = GetTopOneCMSTag(strBuilderHtml.ToString(), oMatch);
            // Starts empty, so if a handler never assigns the text, the tag is replaced with
            // nothing. Its data then reaches the page only through PageInfo.
            string strValue = "";
            if (oMatch1.Success)
            {
                Dictionary<string, string> oDictionary = TagUtil.GetAttribute(oMatch1.Groups["attribute"].ToString());
                bool intFlag = false;
                bool blnIsHaveData = false;
                // Both attributes are required. `return` is the name under which handlers store
                // their data, so a tag without it cannot be used.
                if (oDictionary.ContainsKey("action") && oDictionary.ContainsKey("return"))
                {
                    // The action is matched case-insensitively, so "list", "List" and "LIST" all
                    // reach the same handler. An unknown action leaves intFlag false and is
                    // reported as an attribute error below.
                    switch (oDictionary["action"].ToUpper())
                    {
                        case "LIST" :
                            intFlag= CMSOperateList.ListCMSTagOperate(oDictionary, ref strValue, ref blnIsHaveData, oPageInfo);
                            break;
                        case "SQL" :
                            // The SQL handler is the only one wrapped here. Any exception becomes
                            // the SQL-running error text, and both flags are set true so the
                            // checks after the switch keep that message.
                            try
                            {
                                intFlag = CMSOperateSQL.SQLCMSTagOperate(oDictionary, ref strValue, ref blnIsHaveData, oPageInfo);
                            }
                            catch
                            {
                                strValue = TagsError.GetTagsError(TagsError.TagsErrorAnalysis.SqlRunningError);
                                blnIsHaveData = true;
                                intFlag = true;
                            }
                            break;
                        case "SEARCH" :
                            intFlag = CMSOperateSearch.SearchCMSTagOperate(oDictionary, ref strValue, ref blnIsHaveData, oPageInfo);
                            break;
                        case "EXTRAPUBLISH" :
                            intFlag = CMSOperateExtraPublish.ExtraPublishCMSTagOperate(oDictionary, ref strValue, ref blnIsHaveData, oPageInfo);
                            break;
                        case "CONTENT":
                            intFlag = CMSOperateContent.ContentCMSTagOperate(oDictionary, ref strValue, ref blnIsHaveData, oPageInfo);
                            break;
                        case "NODELIST"://栏目组标签
                            intFlag = CMSOperateNODELIST.NodelistCMSTagOperate(oDictionary, ref strValue, ref blnIsHaveData, oPageInfo);
                            break;
                        case "NODE":
                            intFlag = CMSOperateNode.NodeCMSTagOperate(oDictionary, ref strValue, ref blnIsHaveData, oPageInfo);
                            break;
                        case "COMMENT":
                            intFlag = CMSOperateComment.CommentCMSTagOperate(oDictionary, ref strValue, ref blnIsHaveData, oPageInfo);
                            break;
                        case "COUNT":
                            intFlag = CMSOperateCount.COUNTCMSTagOperate(oDictionary, ref strValue, ref blnIsHaveData, oPageInfo);
                            break;
                        case "PAGESEARCH"://列表分页搜索
                            intFlag = CMSOperatePageSearch.PageSearchCMSTagOperate(oDictionary, ref strValue, ref blnIsHaveData, oPageInfo);
                            break;
                     }
                    // The attribute error takes precedence. The "no data" error only applies when
                    // the handler accepted the attributes but reported an empty result.
                    if (!intFlag) strValue = TagsError.GetTagsError(TagsError.TagsErrorAnalysis.ArrtibuteError);
                    else if (!blnIsHaveData) strValue = TagsError.GetTagsError(TagsError.TagsErrorAnalysis.NotFoundData);
                }
                else
                {
                    strValue = TagsError.GetTagsError(TagsError.TagsErrorAnalysis.ArrtibuteError,"尚未指定action或return属性");
                }
                // Runs in every branch once the tag is found, so the tag is always swapped for the
                // handler text or an error message.
                TagUtil.TagsReplace(strBuilderHtml, oMatch1, strValue);
            }
        }

        /// <summary>
        /// 返回指定CMS标签
        /// </summary>
        /// <param name="strHtmlContent"></param>
        /// <returns></returns>
        public static Match GetTopOneCMSTag(string strHtmlContent,Match oMatch)
        {
            return MatchUtil.GetMatchCommon(strHtmlContent, RegexKeys.m_Tags_CMS, oMatch);
        }

        /// <summary>
        /// Works on the `num` attribute of a list tag. A value containing "page", such as
        /// "page-10", marks the tag as the paged list. The number after "page-" becomes the page
        /// size, and num is set to "0" in the dictionary the caller passes on.
        /// </summary>
        public static void checkifPage(Dictionary<string, string> oDicDataTableParam, string strReturn, PageInfo m_PageInfo)
        {
            // Only the first paged list tag on a list, view, inquiry or search template is
            // recorded. FindPageListTagInner stops a later tag from replacing PageListTagInner and
            // the page size.
            if (CheckTemplateTypeForList(m_PageInfo) && oDicDataTableParam["num"].Contains("page") && !m_PageInfo.FindPageListTagInner)
            {
                m_PageInfo.FindPageListTagInner = true;
                m_PageInfo.PageListTagInner = strReturn;
                m_PageInfo.PageListSizeInner = TypeHelper.ParseInt(oDicDataTableParam["num"].Replace("page-", ""));
                oDicDataTableParam["num"] = "0";
                if (m_PageInfo.ListPagePubCountOut > 0 && m_PageInfo.ListPagePubIndex > 0)
                {
                    // Example: with ListPagePubIndex 3 and page size 10 this gives "IndexFlag > 20
                    // and IndexFlag <= 30", which selects rows 21 to 30. Both ListPagePubCountOut
                    // and ListPagePubIndex must be positive, otherwise no range is built.
                    m_PageInfo.ListPagePubWhereAddInner = "   IndexFlag > " + ((m_PageInfo.ListPagePubIndex - 1) * m_PageInfo.PageListSizeInner).ToString() + " and  IndexFlag <= " + (m_PageInfo.ListPagePubIndex * m_PageInfo.PageListSizeInner).ToString();
                }
            }
            else
            {
                // A tag that is not treated as the paged list still has "page-" stripped, so
                // "page-8" is passed on as "8".
                oDicDataTableParam["num"] = oDicDataTableParam["num"].Replace("page-", "");
            }
        }
        /// <summary>
        /// 列表分页也附加的条件，只有在当前列表标签为生成分页内容时才有用
        /// </summary>
        /// <param name="strwhere"></param>
        /// <param name="context"></param>
        public static void ListPagePubWhereAdd(ref string strwhere, PageInfo m_PageInfo)
        {
            // The range is added only after a paged list tag has been recorded and before
            // PageListTagOperedOut is set, and only on list-type templates.
            if (CheckTemplateTypeForList(m_PageInfo) && m_PageInfo.FindPageListTagInner && !m_PageInfo.PageListTagOperedOut)
            {
                // Joins with " and " only when a where clause already exists. Example: "ischeck=1"
                // becomes "ischeck=1 and    IndexFlag > 20 and  IndexFlag <= 30".
                strwhere = strwhere + (TypeHelper.IsEmpty(strwhere) ? "" : " and ") + m_PageInfo.ListPagePubWhereAddInner;
            }
        }

        public static bool CheckTemplateTypeForList(PageInfo m_PageInfo)
        {
            // The first part is true exactly when the type is View or Inquiry, so the method
            // returns true for View, Inquiry and Search templates.
            return !(m_PageInfo.TemplateTypeOut != EnumList.TemplateType.View && m_PageInfo.TemplateTypeOut != EnumList.TemplateType.Inquiry)
                || m_PageInfo.TemplateTypeOut == EnumList.TemplateType.Search;
        }
    }
}
