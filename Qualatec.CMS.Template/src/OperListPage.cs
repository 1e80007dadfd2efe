/*
 * Prepares and finishes paging for a list page. OperListPage_Pre stores a zeroed PageInfo row
 * before tags run. After the list tag has produced its rows and ListPageContentRealCount is set,
 * OperListPage_End works out the page count, fills the PageInfo row and reports whether the
 * current page index should be output.
 */
using System.Text;
using Qualatec.CMS.Plugin;
using Qualatec.Base.Common;
using System.Data;
using Qualatec.CMS.Common;

namespace Qualatec.CMS.Template
{
    class OperListPage
    {
        /// <summary>
        /// The row comes from NewRow and is never added to its table; it lives only in the page's
        /// store under "PageInfo", where End reads it back. The columns are untyped strings, so the
        /// zeros are held as "0".
        /// </summary>
        public static void OperListPage_Pre(PageInfo oCurrentPageInfo, IDAL m_IDAL)
        {
            DataTable objPageInfo = new DataTable();
            objPageInfo.Columns.Add("TotalNum");
            objPageInfo.Columns.Add("TotalPage");
            objPageInfo.Columns.Add("CurrentPage");
            objPageInfo.Columns.Add("PageNum");
            objPageInfo.Columns.Add("URL");
            objPageInfo.Columns.Add("PageList");

            DataRow objRow = objPageInfo.NewRow();
            objRow["TotalNum"] = 0;
            objRow["TotalPage"] = 0;
            objRow["CurrentPage"] = 0;
            objRow["PageNum"] = 0;
            objRow["URL"] = 0;
            objRow["PageList"] = 0;

            TagUtil.SavemHashtable("PageInfo", objRow, oCurrentPageInfo);
        }
        /// <summary>
        /// Returns false when the requested index lies past the last page, so no output is produced
        /// for it.
        /// </summary>
        public static bool OperListPage_End(StringBuilder strHtml, PageInfo oCurrentPageInfo)
        {
            if (oCurrentPageInfo.FindPageListTagInner && !TypeHelper.IsEmpty(oCurrentPageInfo.PageListTagInner) && oCurrentPageInfo.PageListSizeInner > 0)
            {
                if (!oCurrentPageInfo.dbHashtable.ContainsKey(oCurrentPageInfo.PageListTagInner))
                {
                    oCurrentPageInfo.dbHashtable.Add(oCurrentPageInfo.PageListTagInner, new DataTable());
                }
                DataTable objPage = (oCurrentPageInfo.dbHashtable[oCurrentPageInfo.PageListTagInner] as DataTable).Copy();
                int intPageSize = oCurrentPageInfo.PageListSizeInner;
                int intRowCount = oCurrentPageInfo.ListPageContentRealCount;
                // Ceiling division: 25 rows at 10 per page gives 3 pages, 20 gives 2, and 0 gives
                // 0.
                int intPageCount = (intRowCount % intPageSize == 0) ? intRowCount / intPageSize : intRowCount / intPageSize + 1;
                // With no rows the page count is 0, so this check is skipped and the index is
                // still rendered.
                if (oCurrentPageInfo.ListPagePubIndex > intPageCount && intPageCount > 0)
                {
                    return false;
                }
                TagUtil.SavemHashtable(oCurrentPageInfo.PageListTagInner, objPage, oCurrentPageInfo);

                //分页页面变量
                DataRow drPageInfo = (DataRow)oCurrentPageInfo.dbROWHashtable["PageInfo"];
                drPageInfo["TotalNum"] = intRowCount;
                drPageInfo["TotalPage"] = intPageCount;
                drPageInfo["CurrentPage"] = oCurrentPageInfo.ListPagePubIndex;
                drPageInfo["PageNum"] = oCurrentPageInfo.PageListSizeInner;
                string strReturnURL = oCurrentPageInfo.PageNameOut + ContentPage.GetPageNameNum(oCurrentPageInfo.ListPagePubIndex) + oCurrentPageInfo.PageExtNameOut;
                drPageInfo["URL"] = strReturnURL;
                drPageInfo["PageList"] = "";
                // Marks the page list as handled, which stops ListPagePutRealCountForSearch from
                // overwriting the count.
                oCurrentPageInfo.PageListTagOperedOut = true;

                return true;
            }
            else if (oCurrentPageInfo.ListPagePubIndex == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
