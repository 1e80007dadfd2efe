/*
 * Declares the data-access contract that a plugin implements: reading settings, content, nodes,
 * comments, aggregates, raw SQL queries, searches and lists, plus a small group of image-path
 * members. Most results come back as ADO.NET DataTable or DataRow objects. Many queries come as
 * overload pairs: a DataTable form that adds a row count, an ordering and a return key, and an int
 * form with the remaining filters. Most read members take a blnCache flag, and those that do also
 * usually take strReturnkey; the int overloads take blnCache without strReturnkey.
 */
using System.Data;
using Qualatec.CMS;
using Qualatec.CMS.Model;
using Qualatec.CMS.ComSqlDAL;
using System.Collections.Generic;

namespace Qualatec.CMS.Plugin {
    /// <summary>
    /// 对数据访问对象进行标准规范化
    /// </summary>
    public interface IDAL {
        #region 获取设置内容等
        //获取自动内容摘录字符数
        int GetAtuoContentCut();
        string GetTemplateVar(string strVarKey);
        /// <summary>
        /// strNodeids is a plural name carried in one string, so any splitting of it into several
        /// ids is left to the implementation.
        /// </summary>
        DataTable GetExtraPublish(string strNodeids, bool blnCache, string strReturnkey);
        //获取内容
        //bool blnDatatTable true返回datatable,false返回datarow
        object GetContent(string strIndexids, bool blnCache, bool blnDatatTable, string strReturnkey);
        #endregion

        #region 节点相关  节点编号模式=int,节点guid模式=char blnNodeguid
        /// <summary>
        /// The five node-list methods share one parameter shape. Per the region note, blnNodeguid
        /// chooses whether strNodeguid is read as a numeric node id or as a guid-style string, so
        /// callers must pass a flag that matches the value they supply.
        /// </summary>
        DataTable GetNodeListBySub(bool blnNodeguid, string strNodeguid, string strOrderby, string strIgnore, bool blnCache, string strReturnkey);
        DataTable GetNodeListBySet(bool blnNodeguid, string strNodeguid, string strOrderby, string strIgnore, bool blnCache, string strReturnkey);
        DataTable GetNodeListByParent(bool blnNodeguid, string strNodeguid, string strOrderby, string strIgnore, bool blnCache, string strReturnkey);
        DataTable GetNodeListByBrother(bool blnNodeguid, string strNodeguid, string strOrderby, string strIgnore, bool blnCache, string strReturnkey);
        DataTable GetNodeListBySon(bool blnNodeguid, string strNodeguid, string strOrderby, string strIgnore, bool blnCache, string strReturnkey);
        /// <summary>
        /// Uses the same blnNodeguid switch but returns a single DataRow and takes no ordering or
        /// ignore filter.
        /// </summary>
        DataRow GetNodeInfo(bool blnNodeguid, string strNodeguid, bool blnCache, string strReturnkey);

        #endregion

        #region 获取评论信息
        /// <summary>
        /// strStart and strNum arrive as strings, so parsing and range-checking them is up to the
        /// implementation.
        /// </summary>
        DataTable GetCommentList(string strIndexid, string strStart, string strNum, bool blnHiddenIp, bool blnCache, string strReturnkey, string strWhere);
        /// <summary>
        /// Takes no strWhere and no cache flag, so this count is not narrowed by the filter that
        /// GetCommentList applies.
        /// </summary>
        int GetCommentCount(string strIndexid);
        #endregion

        #region 统计计算
        /// <summary>
        /// The aggregate comes back as a string rather than a number, so callers must parse it
        /// before doing arithmetic.
        /// </summary>
        string GetCount(string strFunction, string strNodeid, string strTableid, string strWhere, string strQuery, bool blnCache, string strReturnkey);
        #endregion

        #region SQL方式查询
        DataTable GetDatabySQLQuery(string strQuery, string strNum, bool blnCache, string strReturnkey);
        /// <summary>
        /// Unlike the other count methods, this one also takes strReturnkey.
        /// </summary>
        int GetCountbySQLQuery(string strQuery, bool blnCache, string strReturnkey);
        #endregion

        #region 全文搜索
        /// <summary>
        /// C# cannot overload on return type alone, so the count overload is told apart by its
        /// shorter parameter list: it drops strNum, strOrderby and strReturnkey and keeps the same
        /// search filters.
        /// </summary>
        DataTable GetSearchWithAllSonByNodeid(string strNodeids, string strNum, string strField, string strKeywords, string strSeparator, string strIgnorecontentid, string strWhere, string strOrderby, bool blnExact, bool blnCache, string strReturnkey);
        int GetSearchWithAllSonByNodeid(string strNodeids, string strField, string strKeywords, string strSeparator, string strIgnorecontentid, string strWhere, bool blnExact, bool blnCache);

        DataTable GetSearchByNodeid(string strNodeids, string strNum, string strField, string strKeywords, string strSeparator, string strIgnorecontentid, string strWhere, string strOrderby, bool blnExact, bool blnCache, string strReturnkey);
        int GetSearchByNodeid(string strNodeids, string strField, string strKeywords, string strSeparator, string strIgnorecontentid, string strWhere, bool blnExact, bool blnCache);

        /// <summary>
        /// Has the same shape as the node-id searches, but is scoped by strTableid instead of
        /// strNodeids.
        /// </summary>
        DataTable GetSearchByTableid(string strTableid, string strNum, string strField, string strKeywords, string strSeparator, string strIgnorecontentid, string strWhere, string strOrderby, bool blnExact, bool blnCache, string strReturnkey);
        int GetSearchByTableid(string strTableid, string strField, string strKeywords, string strSeparator, string strIgnorecontentid, string strWhere, bool blnExact, bool blnCache);
        #endregion

        #region 列表循环

        /// <summary>
        /// 按栏目编号获取列表
        /// </summary>
        DataTable GetListByNodeids(string strNodeids, string strNum, string strOrderby, string strWhere, string strIgnore, bool blnCache, string strReturnkey, bool blnSubNodeid);
        /// <summary>
        /// Keeps blnSubNodeid, so the count and the list can apply the same sub-node choice when
        /// both get the same arguments.
        /// </summary>
        int GetListByNodeids(string strNodeids, string strWhere, string strIgnore, bool blnCache, bool blnSubNodeid);

        /// <summary>
        /// 按模型获取列表
        /// </summary>
        DataTable GetListByTableId(string strTableId, string strNum, string strOrderby, string strWhere, string strIgnore, bool blnCache, string strReturnkey);
        int GetListByTableId(string strTableId, string strWhere, string strIgnore, bool blnCache);

        /// <summary>
        /// 按栏目识别进行读取列表
        /// </summary>
        DataTable GetListByNodeGuid(string strNodeGuid, string strNum, string strOrderby, string strWhere, string strIgnore, bool blnCache, string strReturnkey);
        int GetListByNodeGuid(string strNodeGuid, string strWhere, string strIgnore, bool blnCache);

        #endregion

        /// <summary>
        /// 分页方式处理搜索内容
        /// </summary>
        DataTable GetPageSearchList(int nodeid, int pageindex, int panenum, string key, string columns, out int recordcount);

        #region 图片专用、路径转化为绝对化路径


        /// <summary>
        /// Returns void, so any converted paths have to be written back into dicImage, whose
        /// changes the caller sees because it holds the same dictionary reference.
        /// </summary>
        void ConvertToURLImagePath(Dictionary<string, string> dicImage);

        /// <summary>
        /// Both strings are passed by ref: the caller must assign them before the call, and it
        /// reads back whatever the implementation writes into them alongside the bool result.
        /// </summary>
        bool autoMiniGetPhotoInfo(string strphtotSrc, ref string strHttp, ref string strPhotoPath);
        PSNInfo GetInfoByHttp(string strHttp);
        #endregion
    }
}
