/*
 * Implements IDAL without touching any data source. List and search queries give new empty
 * DataTables, counts give 0, and string lookups give empty strings. GetNodeInfo and GetInfoByHttp
 * give null, and the photo lookup gives false. Cache flags, return keys, SQL text and filter
 * strings have no effect on any result. Callers can read these tables and counts directly, but
 * they must still test the two null results before using them.
 */
using System.Data;
using System.Collections.Generic;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.TemplateSQLServerDAL
{
    public class NullDAL : IDAL
    {
        /// <summary>
        /// Returns a fixed 0; nothing is read from configuration or storage.
        /// </summary>
        public int GetAtuoContentCut()
        {
            return 0;
        }

        /// <summary>
        /// Any key, including null, yields an empty string rather than null, so callers can
        /// concatenate the result or test its Length directly.
        /// </summary>
        public string GetTemplateVar(string strVarKey)
        {
            return "";
        }

        /// <summary>
        /// Each call builds a new DataTable with no columns and no rows, so changing one result
        /// never alters another.
        /// </summary>
        public DataTable GetExtraPublish(string strNodeids, bool blnCache, string strReturnkey)
        {
            return new DataTable();
        }

        /// <summary>
        /// Returns an empty DataTable boxed as object whatever blnDatatTable is, so a cast to
        /// DataTable succeeds while a cast to any other type fails.
        /// </summary>
        public object GetContent(string strIndexids, bool blnCache, bool blnDatatTable, string strReturnkey)
        {
            return new DataTable();
        }
        /// <summary>
        /// Like the other node-list members below, it ignores the guid flag, ordering, ignore list
        /// and cache settings and yields a fresh empty table.
        /// </summary>
        public DataTable GetNodeListBySub(bool blnNodeguid, string strNodeguid, string strOrderby, string strIgnore, bool blnCache, string strReturnkey)
        {
            return new DataTable();
        }

        public DataTable GetNodeListBySet(bool blnNodeguid, string strNodeguid, string strOrderby, string strIgnore, bool blnCache, string strReturnkey)
        {
            return new DataTable();
        }

        public DataTable GetNodeListByParent(bool blnNodeguid, string strNodeguid, string strOrderby, string strIgnore, bool blnCache, string strReturnkey)
        {
            return new DataTable();
        }

        public DataTable GetNodeListByBrother(bool blnNodeguid, string strNodeguid, string strOrderby, string strIgnore, bool blnCache, string strReturnkey)
        {
            return new DataTable();
        }

        public DataTable GetNodeListBySon(bool blnNodeguid, string strNodeguid, string strOrderby, string strIgnore, bool blnCache, string strReturnkey)
        {
            return new DataTable();
        }

        /// <summary>
        /// Unlike the list members, it returns null rather than an empty value, so callers must
        /// check it before reading columns from the row.
        /// </summary>
        public DataRow GetNodeInfo(bool blnNodeguid, string strNodeguid, bool blnCache, string strReturnkey)
        {
            return null;
        }

        /// <summary>
        /// The start and count strings are not parsed, so malformed values raise no error here.
        /// </summary>
        public DataTable GetCommentList(string strIndexid, string strStart, string strNum, bool blnHiddenIp, bool blnCache, string strReturnkey, string strWhere)
        {
            return new DataTable();
        }

        public int GetCommentCount(string strIndexid)
        {
            return 0;
        }

        /// <summary>
        /// Returns an empty string, not "0", so a caller that parses the result as a number must
        /// handle empty input.
        /// </summary>
        public string GetCount(string strFunction, string strNodeid, string strTableid, string strWhere, string strQuery, bool blnCache, string strReturnkey)
        {
            return "";
        }

        /// <summary>
        /// The query text is never executed, so even invalid SQL produces an empty table.
        /// </summary>
        public DataTable GetDatabySQLQuery(string strQuery, string strNum, bool blnCache, string strReturnkey)
        {
            return new DataTable();
        }

        public int GetCountbySQLQuery(string strQuery, bool blnCache, string strReturnkey)
        {
            return 0;
        }

        /// <summary>
        /// Each search comes as a pair: the table overload returns an empty table and the count
        /// overload returns 0. Paging built on the two gives zero pages.
        /// </summary>
        public DataTable GetSearchWithAllSonByNodeid(string strNodeids, string strNum, string strField, string strKeywords, string strSeparator, string strIgnorecontentid, string strWhere, string strOrderby, bool blnExact, bool blnCache, string strReturnkey)
        {
            return new DataTable();
        }

        public int GetSearchWithAllSonByNodeid(string strNodeids, string strField, string strKeywords, string strSeparator, string strIgnorecontentid, string strWhere, bool blnExact, bool blnCache)
        {
            return 0;
        }

        public DataTable GetSearchByNodeid(string strNodeids, string strNum, string strField, string strKeywords, string strSeparator, string strIgnorecontentid, string strWhere, string strOrderby, bool blnExact, bool blnCache, string strReturnkey)
        {
            return new DataTable();
        }

        public int GetSearchByNodeid(string strNodeids, string strField, string strKeywords, string strSeparator, string strIgnorecontentid, string strWhere, bool blnExact, bool blnCache)
        {
            return 0;
        }

        public DataTable GetSearchByTableid(string strTableid, string strNum, string strField, string strKeywords, string strSeparator, string strIgnorecontentid, string strWhere, string strOrderby, bool blnExact, bool blnCache, string strReturnkey)
        {
            return new DataTable();
        }

        public int GetSearchByTableid(string strTableid, string strField, string strKeywords, string strSeparator, string strIgnorecontentid, string strWhere, bool blnExact, bool blnCache)
        {
            return 0;
        }

        /// <summary>
        /// Setting blnSubNodeid does not widen the result; the table is empty either way.
        /// </summary>
        public DataTable GetListByNodeids(string strNodeids, string strNum, string strOrderby, string strWhere, string strIgnore, bool blnCache, string strReturnkey, bool blnSubNodeid)
        {
            return new DataTable();
        }

        public int GetListByNodeids(string strNodeids, string strWhere, string strIgnore, bool blnCache, bool blnSubNodeid)
        {
            return 0;
        }

        public DataTable GetListByTableId(string strTableId, string strNum, string strOrderby, string strWhere, string strIgnore, bool blnCache, string strReturnkey)
        {
            return new DataTable();
        }

        public int GetListByTableId(string strTableId, string strWhere, string strIgnore, bool blnCache)
        {
            return 0;
        }

        public DataTable GetListByNodeGuid(string strNodeGuid, string strNum, string strOrderby, string strWhere, string strIgnore, bool blnCache, string strReturnkey)
        {
            return new DataTable();
        }

        public int GetListByNodeGuid(string strNodeGuid, string strWhere, string strIgnore, bool blnCache)
        {
            return 0;
        }

        /// <summary>
        /// An out parameter must be assigned before the method returns, so recordcount is set to 0
        /// to agree with the empty table.
        /// </summary>
        public DataTable GetPageSearchList(int nodeid, int pageindex, int panenum, string key, string columns, out int recordcount)
        {
            recordcount = 0;
            return new DataTable();
        }

        /// <summary>
        /// Leaves the dictionary as passed, adding, removing or rewriting no entries.
        /// </summary>
        public void ConvertToURLImagePath(Dictionary<string, string> dicImage)
        {
        }
        
        /// <summary>
        /// Returns false and leaves both ref strings holding whatever the caller passed in, so
        /// callers should check the result before using them.
        /// </summary>
        public bool autoMiniGetPhotoInfo(string strphtotSrc, ref string strHttp, ref string strPhotoPath)
        {
            return false;
        }

        /// <summary>
        /// Returns null for every input, including null or empty strings.
        /// </summary>
        public PSNInfo GetInfoByHttp(string strHttp)
        {
            return null;
        }
    }
}
