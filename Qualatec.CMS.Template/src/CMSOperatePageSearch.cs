/*
 * Handles the "PAGESEARCH" action, a paged search over the current node. A `num` value with "page"
 * is passed to CMSOperate.checkifPage, which records this tag and its page size in PageInfo. The
 * search then reads the node id, page index, page size and search keys from PageInfo. It stores
 * the result table under the tag's `return` name, and on search templates it also records the
 * total record count for the pager.
 */
using System.Data;
using System.Collections.Generic;
using Qualatec.CMS.Plugin;
using Qualatec.Base.Common;
using Qualatec.CMS.Config;

namespace Qualatec.CMS.Template
{
    /// <summary>
    /// 获得分页搜索
    /// </summary>
    /// <Demo>
    /// <cms action="PAGESEARCH" return="rsPAGESEARCH" num="1" />
    /// [$ISFOUND]
    /// [$RscountPAGESEARCH]
    /// [$RspagebarPAGESEARCH]
    /// [$haspagingPAGESEARCH]
    /// [$titlePAGESEARCH]
    /// 
    /// num="1"，必选,设置列表分页内容大小
    /// 
    /// </Demo>
    public partial class CMSOperatePageSearch
    {
        /// <summary>
        /// 分页搜索
        /// </summary>
        /// <param name="oDicDataTableParam"></param>
        /// <param name="ReplaceHtml"></param>
        /// <param name="isHaveData"></param>
        /// <returns></returns>
        public static bool PageSearchCMSTagOperate(Dictionary<string, string> oDictionary, ref string ReplaceHtml, ref bool isHaveData, PageInfo m_PageInfo)
        {
            try
            {
                //生成HashTable
                string strReturn = oDictionary["return"];
                Dictionary<string, string> oDicDataTableParam = new Dictionary<string, string>();
                // The paging check only runs when num is given. Without num, the search still runs
                // using whatever page size PageInfo already holds.
                if (oDictionary.ContainsKey("num") && !TypeHelper.IsEmpty(oDictionary["num"]))
                {
                    oDicDataTableParam.Add("num", TagVarManage.GetCMSTagVars(oDictionary["num"], m_PageInfo));
                    CMSOperate.checkifPage(oDicDataTableParam, strReturn, m_PageInfo);
                }
                if (oDictionary.ContainsKey("returnkey"))
                {
                    oDicDataTableParam.Add("returnkey", oDictionary["returnkey"]);
                }
                SavePageSearchCMSdbHashtable(oDicDataTableParam, strReturn, ref isHaveData, m_PageInfo);
                return true;
            }
            catch
            {
                throw;
            }
        }


        public static void SavePageSearchCMSdbHashtable(Dictionary<string, string> oDicDataTableParam, string strReturn, ref bool isHaveData, PageInfo m_PageInfo)
        {
            DataTable dt = new DataTable();
            string num = oDicDataTableParam.ContainsKey("num") ? oDicDataTableParam["num"].ToString() : "";
            string strReturnKey = oDicDataTableParam.ContainsKey("returnkey") ? oDicDataTableParam["returnkey"].ToString() : "";
            int recordtotal = 0;
            // The page index, page size and search keys all come from PageInfo, not from the tag.
            // The out parameter receives the total number of matching records across all pages.
            dt = PageAccess.m_IDAL.GetPageSearchList(m_PageInfo.NodeIdOut,m_PageInfo.ListPagePubIndex,m_PageInfo.PageListSizeInner,m_PageInfo.SearchPageKeys,strReturnKey, out recordtotal);
            PageSearchPutRealCount(recordtotal, m_PageInfo);
            TagUtil.SavemHashtable(strReturn, dt, m_PageInfo);
            // Data counts as present only when a table came back with at least one row.
            isHaveData = dt != null && dt.Rows.Count != 0;
        }

        /// <summary>
        /// 搜索返回的记录数
        /// </summary>
        /// <param name="intCount"></param>
        /// <param name="context"></param>
        public static void PageSearchPutRealCount(int intCount, PageInfo m_PageInfo)
        {
            // The real count is kept only on search templates, after a paged list tag was found
            // and before it has been marked as processed.
            if (m_PageInfo.TemplateTypeOut == EnumList.TemplateType.Search
                && m_PageInfo.FindPageListTagInner && !m_PageInfo.PageListTagOperedOut)
            {
                m_PageInfo.ListPageContentRealCount = intCount;
            }
        }
    }
}
