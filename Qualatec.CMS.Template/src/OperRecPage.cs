/*
 * Runs the same paging steps as the list page, for a page built around one content record. Pre
 * also stores that record's first row as ContentInfo, and End fills PageInfo from the real row
 * count and the page size.
 */
using System.Text;
using Qualatec.CMS.Plugin;
using Qualatec.Base.Common;
using System.Data;
using Qualatec.CMS.Common;

namespace Qualatec.CMS.Template
{
    class OperRecPage
    {
        /// <summary>
        /// End casts the "PageInfo" entry back to a DataRow and fills it, so Pre must run first.
        /// ContentTableOut must have at least one row, since Rows[0] is read directly.
        /// </summary>
        public static void OperRecPage_Pre(PageInfo oCurrentPageInfo, IDAL m_IDAL)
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

            TagUtil.SavemHashtable("ContentInfo", oCurrentPageInfo.ContentTableOut.Rows[0], oCurrentPageInfo);
        }
        public static bool OperRecPage_End(StringBuilder strBuilderHtml, PageInfo oCurrentPageInfo)
        {
            if (oCurrentPageInfo.FindPageListTagInner && !TypeHelper.IsEmpty(oCurrentPageInfo.PageListTagInner) && oCurrentPageInfo.PageListSizeInner > 0)
            {
                if (!oCurrentPageInfo.dbHashtable.ContainsKey(oCurrentPageInfo.PageListTagInner))
                {
                    oCurrentPageInfo.dbHashtable.Add(oCurrentPageInfo.PageListTagInner, new DataTable());
                }
                // A copy of the page-list table is saved again under the same name; an empty table
                // is used when none was stored.
                DataTable objPage = (oCurrentPageInfo.dbHashtable[oCurrentPageInfo.PageListTagInner] as DataTable).Copy();
                int intPageSize = oCurrentPageInfo.PageListSizeInner;
                int intRowCount = oCurrentPageInfo.ListPageContentRealCount;
                // Ceiling division, e.g. 7 rows at 3 per page gives 3 pages.
                int intPageCount = (intRowCount % intPageSize == 0) ? intRowCount / intPageSize : intRowCount / intPageSize + 1;
                // Only an index past the last page, with at least one page, returns false.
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
                oCurrentPageInfo.PageListTagOperedOut = true;
            }
            // Returns true in every other case, including when no page-list tag is present,
            // whatever the index.
            return true;
        }
    }
}
