/*
 * Builds T-SQL text for SQL Server and runs it to feed page templates with content lists, keyword
 * searches, counts, node trees, audited recommendation rows, additional publish entries and single
 * content items. Most list methods start from a static SQL template, substitute placeholders such
 * as $Top$, $ExtTable$ and $Column$, then append node, filter, ignore and order clauses. The
 * finished text goes through SqlWhereReplace and runs through BaseDAL.mICommonDAL or an Enterprise
 * Library SqlDatabase. The shared static strings mSqlWhereForContent and mSqlWhereForNode add the
 * publish-status and node-type filters to many queries. Content rows then pass through
 * PSNSourceURlFilter, which rewrites image field paths into URLs from node and PSN settings.
 * Several methods cache their result through BaseDAL.mICache under a key built from their
 * arguments.
 */
#region

using System;
using System.Text.RegularExpressions;
using Qualatec.CMS.Plugin;
using Qualatec.Base.Common;
using Qualatec.CMS.ComSqlDAL;
using Qualatec.CMS;
using Qualatec.CMS.Config;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;
using System.Data;
using Qualatec.CMS.Common;

using Qualatec.CMS.Business;
using Qualatec.CMS.Model;
using System.Linq;
using System.Text;

#endregion

namespace Qualatec.CMS.TemplateSQLServerDAL
{
    /// <summary>
    /// Holds no instance state: every field is static, and each method builds its own SQL text,
    /// helper managers and connections per call, so calls do not depend on each other's order.
    /// </summary>
    public class TemplateDataManage : Plugin.IDAL
    {
        /// <summary>
        /// List query template that joins content, node and one extension table, returning every
        /// extension column through ExtTable.*. The $Top$ and $ExtTable$ placeholders stay in the
        /// text for the caller to replace. The extension table's key column is its own name plus
        /// "id": replacing $ExtTable$ with "article" gives "article as ExtTable" and the join
        /// "ExtTable.articleid=ContentTable.ExtendId".
        /// </summary>
        public static string GetListBaseSQL
        {
            get
            {
                // The text ends with mSqlWhereForContent, so it already closes on a condition and
                // callers can keep appending " AND ..." clauses; it must never end in an ORDER BY
                // before those clauses are added.
                string strSQLBase =
                    @" 
                          SELECT     $Top$
                          ContentTable.ContentId as IndexID
                          ,ContentTable.[ContentId]
                          ,ContentTable.[Status]
                          ,ContentTable.[PubStatus]
                          ,ContentTable.[NodeId]
                          ,ContentTable.[NodeContentSortId]
                          ,ContentTable.[ExtendId]
                          ,ContentTable.[ExtendTableName]
                          ,ContentTable.[Name]
                          ,ContentTable.[Url]
                          ,ContentTable.[ExtraUrl]
                          ,ContentTable.[TopWeight]
                          ,ContentTable.[EliteWeight]
                          ,ContentTable.[DisplayOrder]
                          ,ContentTable.[PubUserId]
                          ,ContentTable.[PubTime]
                          ,ContentTable.[AddUserId]
                          ,ContentTable.[AddTime]
                          ,ContentTable.[UpdateUserId]
                          ,ContentTable.[UpdateTime]
                          ,ContentTable.[Click]
                          ,ContentTable.[SEOTitle]
                          ,ContentTable.[SEOKey]
                          ,ContentTable.[SEODescription]
                          ,NodeTable.[Name] as NodeName
                          ,NodeTable.[Url] as NodeURL
                          ,ExtTable.*
                         FROM
                            [{0}_content_Content] as ContentTable,
                            [{0}_node_Node] as  NodeTable,
                            $ExtTable$ as ExtTable
                         WHERE
                                 ContentTable.Nodeid=NodeTable.Nodeid
                            AND  ExtTable.$ExtTable$id=ContentTable.ExtendId
                    " + mSqlWhereForContent;
                // Only {0} is a format slot, and the $...$ placeholders carry no braces, so
                // string.Format fills the table prefix and leaves them untouched.
                // CMSConfig.prefixDB is read on every get.
                return string.Format(strSQLBase, CMSConfig.prefixDB);
            }
        }

        /// <summary>
        /// Same joins and filters as GetListBaseSQL, but with a $Column$ placeholder for a
        /// caller-chosen column list; list methods switch to it when strReturnkey is not empty, and
        /// the column text must then use the ContentTable, NodeTable or ExtTable aliases.
        /// </summary>
        public static string GetListBaseSQLWithNuColum
        {
            get
            {
                string strSQLBase =
                    @" 
                          SELECT     $Top$
                               $Column$
                         FROM
                            [{0}_content_Content] as ContentTable,
                            [{0}_node_Node] as  NodeTable,
                            $ExtTable$ as ExtTable
                         WHERE
                                 ContentTable.Nodeid=NodeTable.Nodeid
                            AND  ExtTable.$ExtTable$id=ContentTable.ExtendId
                    " + mSqlWhereForContent;
                return string.Format(strSQLBase, CMSConfig.prefixDB);
            }
        }

        /// <summary>
        /// Paging wrapper: $SQLEXEC$ takes a list query without its own ORDER BY, $ORDERBY$ takes a
        /// full "order by ..." clause that ends up inside OVER(...), and $WHERE$ takes an " and
        /// indexflag ... and indexflag ..." range. Because IndexFlag is numbered over the whole
        /// inner result, the range slices the filtered set after ordering. The text has no format
        /// slots and is never passed to string.Format.
        /// </summary>
        public static string GetListPagerSQL
        {
            get
            {
                return @"
                        select * from 
                            (
                            select  row_number() OVER ( $ORDERBY$  ) AS IndexFlag ,InfoTable.* 
                            from 
                            (
                                 $SQLEXEC$
                            ) InfoTable
                        ) tableTemp
                        where 1=1  $WHERE$
                       ";
            }
        }

        /// <summary>
        /// Count template using bare table names rather than aliases, so callers must append
        /// unqualified filters such as " AND NodeId in (...)". $ExtTable$ appears twice, once as
        /// the table and once as the prefix of its key column.
        /// </summary>
        public static string GetListTotalCount
        {
            get
            {
                return
                    string.Format
                        (@"
                          select  count(0)                         
                          from {0}_content_Content , $ExtTable$                            
                          where  ExtendId=$ExtTable$id     
                        ", CMSConfig.prefixDB)
                        + mSqlWhereForContent;
            }
        }

        #region 关键词搜索
        /// <summary>
        /// 得取条件
        /// </summary>
        /// <param name="strField">字段名，多个用。隔开</param>
        /// <param name="strKeywords">关键词，多个用。隔开</param>
        /// <param name="strSeparator">关键词之间的分隔符号</param>
        /// <param name="blnExact">是否是精确匹配</param>
        /// <returns></returns>
        public string GetSearchWhere(string strField, string strKeywords, string strSeparator, bool blnExact)
        {
            // The seed makes the two modes compose: exact mode starts from " 1=1 " and narrows
            // with "and field='kw'", fuzzy mode starts from " 1=0 " and widens with "or field like
            // '%kw%'". With fields "name,title", keywords "a,b" and separator ",", fuzzy gives "(
            // 1=0  or name like '%a%' or name like '%b%' or title like '%a%' or title like
            // '%b%')".
            StringBuilder sbSQL = new StringBuilder(blnExact ? " 1=1 " : " 1=0 ");
            // Any empty input returns "" and the callers then add no keyword clause at all.
            if (!strField.IsEmpty() && !strKeywords.IsEmpty() && !strSeparator.IsEmpty())
            {
                // Only the first character of the trimmed separator is used, and the same
                // character splits both the field list and the keyword list.
                string[] arrFild = strField.Split(strSeparator.Trim().ToCharArray()[0]);

                foreach (string item in arrFild)
                {
                    // Empty field names, such as the piece left after a trailing separator, add no
                    // clause.
                    if (!item.IsEmpty())
                    {
                        string[] arrKeyWord = strKeywords.Split(strSeparator.Trim().ToCharArray()[0]);

                        foreach (string itemKeyWord in arrKeyWord)
                        {
                            if (blnExact)
                            {
                                // In exact mode every field must equal every keyword at once;
                                // single quotes in the keyword are doubled so the value stays
                                // inside its literal.
                                sbSQL.Append(string.Format(" and {0}= '{1}'", item, itemKeyWord.Replace("'", "''")));
                            }
                            else
                                sbSQL.Append(string.Format(" or {0} like '%{1}%'", item, itemKeyWord.Replace("'", "''")));

                        }

                    }

                }


                // The parentheses keep the OR chain grouped when callers prefix the result with "
                // and ".
                return "( " + sbSQL.ToString() + ")";
            }
            return "";
        }

        /// <summary>
        /// 包含子栏目模糊搜索
        /// </summary>
        /// <param name="strNodeids"></param>
        /// <param name="strNum"></param>
        /// <param name="strField"></param>
        /// <param name="strKeywords"></param>
        /// <param name="strSeparator"></param>
        /// <param name="strIgnorecontentid"></param>
        /// <param name="strWhere"></param>
        /// <param name="strOrderby"></param>
        /// <param name="blnExact"></param>
        /// <param name="strReturnkey"></param>
        /// <returns></returns>
        public DataTable GetSearchWithAllSonByNodeid(
            string strNodeids,
            string strNum,
            string strField, string strKeywords,
            string strSeparator,
            string strIgnorecontentid,
            string strWhere,
            string strOrderby,
            bool blnExact,
            bool blnCache,
            string strReturnkey)
        {
            // Keyword search over a node and its descendant nodes; the last argument true makes
            // GetSearchListWithNodeId expand a single node id into its node tree.
            return GetSearchListWithNodeId(strNodeids, strNum, strField, strKeywords, strSeparator, strIgnorecontentid, strWhere, strOrderby, blnExact, strReturnkey, true);
        }

        /// <summary>
        /// 包含子栏目模糊搜索个数
        /// </summary>
        /// <param name="strNodeids"></param>
        /// <param name="strField"></param>
        /// <param name="strKeywords"></param>
        /// <param name="strSeparator"></param>
        /// <param name="strIgnorecontentid"></param>
        /// <param name="strWhere"></param>
        /// <param name="blnExact"></param>
        /// <returns></returns>
        public int GetSearchWithAllSonByNodeid(
        string strNodeids,
      string strField, string strKeywords, string strSeparator, string strIgnorecontentid,
      string strWhere, bool blnExact, bool blnCache)
        {
            // Count for the same search, passing true so a single node id is expanded into its
            // node tree.
            return GetAllNumForSearchList(strNodeids, strField, strKeywords, strSeparator, strIgnorecontentid, strWhere, blnExact, true);

        }



        /// <summary>
        /// 模糊搜索
        /// </summary>
        /// <param name="strNodeids"></param>
        /// <param name="strNum"></param>
        /// <param name="strField"></param>
        /// <param name="strKeywords"></param>
        /// <param name="strSeparator"></param>
        /// <param name="strIgnorecontentid"></param>
        /// <param name="strWhere"></param>
        /// <param name="strOrderby"></param>
        /// <param name="blnExact"></param>
        /// <param name="strReturnkey"></param>
        /// <returns></returns>
        public DataTable GetSearchByNodeid(string strNodeids, string strNum, string strField, string strKeywords,
                                           string strSeparator, string strIgnorecontentid, string strWhere,
                                           string strOrderby, bool blnExact, bool blnCache, string strReturnkey)
        {
            // Keyword search limited to the given node ids only; false stops expansion into child
            // nodes.
            return GetSearchListWithNodeId(strNodeids, strNum, strField, strKeywords, strSeparator, strIgnorecontentid, strWhere, strOrderby, blnExact, strReturnkey, false);
        }

        /// <summary>
        /// 模糊搜索个数
        /// </summary>
        /// <param name="strNodeids"></param>
        /// <param name="strField"></param>
        /// <param name="strKeywords"></param>
        /// <param name="strSeparator"></param>
        /// <param name="strIgnorecontentid"></param>
        /// <param name="strWhere"></param>
        /// <param name="blnExact"></param>
        /// <returns></returns>
        public int GetSearchByNodeid(string strNodeids, string strField, string strKeywords, string strSeparator, string strIgnorecontentid, string strWhere, bool blnExact, bool blnCache)
        {
            // Count counterpart of the node-limited search, again without child-node expansion.
            return GetAllNumForSearchList(strNodeids, strField, strKeywords, strSeparator, strIgnorecontentid, strWhere, blnExact, false);
        }


        /// <summary>
        /// 获取模糊搜索结果
        /// </summary>
        /// <param name="strNodeids">modelid以“，”分开</param>
        /// <param name="strNum">调用数值 0表示整个列表</param>
        /// <param name="strField">表字段 （name,title）  使用“,”分开</param>
        ///<param name="strKeywords">关键词</param>
        /// <param name="strSeparator">分隔符号 （, | 空格 ('，','|'))</param>
        /// <param name="strIgnorecontentid">忽略的内容id</param>
        /// <param name="strWhere">追加where语句</param>
        /// <param name="strOrderby">排序方式</param>
        /// <param name="blnExact">是否是精确匹配</param>
        /// <param name="strReturnkey">返回字段，如果为空则返回全部</param>
        /// <returns></returns>
        public DataTable GetSearchByTableid(string strTableid, string strNum, string strField, string strKeywords, string strSeparator, string strIgnorecontentid, string strWhere, string strOrderby, bool blnExact, bool blnCache, string strReturnkey)
        {
            // Builds the search by model id: it looks up the model's extension table, builds top,
            // keyword, ignore and order clauses, places them in a row_number template, and lets
            // SqlFormat wrap the result with the caller's extra where.
            string strSQLWhere = "";
            string strTopSQL = "";
            string strSQLcolumne = "";
            string strSQL = "";
            string strIgnorecontentidSQL = "";
            string strOrderbySQL = "";
            string strExtendTableName = "";

            string strReturnkeySQL = " *  ";
            int intModelID = 0;

            // A non-numeric or non-positive model id returns null before any query is sent.
            Int32.TryParse(strTableid, out intModelID);
            if (intModelID <= 0) return null;
            // The model id goes into the SQL as a parsed integer, so only digits reach this
            // lookup.
            using (DataSet dsExtendTableName = BaseDAL.mICommonDAL.GetDataSet(string.Format(
                " SELECT top 1 [TableName]  FROM {0}_model_Model where  [ModelId]={1} ",
                CMSConfig.prefixDB,
                intModelID)))
            {
                // A model id with no row in the model table also returns null.
                if (dsExtendTableName.Tables[0].Rows.Count > 0) strExtendTableName = dsExtendTableName.Tables[0].Rows[0][0].ToString();
                else return null;
            }

            #region 条件sql sq
            int intnum = TypeHelper.ParseInt(strNum);

            // Any strNum containing "page" means the whole list, so no top clause is built.
            if (strNum.Contains("page")) intnum = 0;

            // For strNum "10" this gives " top  10 "; SqlFormat later moves that top to the outer
            // query.
            strTopSQL = intnum == 0 ? " " : " top  " + intnum + " ";


            strSQLcolumne = "";
            // Fuzzy branch: each field is paired with each keyword as "or field like '%kw%' ",
            // quote characters are stripped from field names, double quotes removed and single
            // quotes doubled in keywords.
            if (!blnExact)
            {
                foreach (string strItem in strField.Split(','))
                {
                    // The test uses the whole separator string, while the split below uses only
                    // its first character once quote characters are removed.
                    if (strKeywords.Contains(strSeparator))
                    {
                        foreach (string strKeywordsItem in strKeywords.Split(strSeparator.Replace("'", "").Replace("\"", "").ToCharArray()[0]))
                        {
                            strSQLcolumne += "or " + strItem.Replace("'", "").Replace("\"", "") + " like '%" + strKeywordsItem.Replace("\"", "").Replace("'", "''") + "%' ";
                        }
                    }
                    else
                        strSQLcolumne += "or " + strItem.Replace("'", "").Replace("\"", "") + " like '%" + strKeywords.Replace("\"", "").Replace("'", "''") + "%' ";

                }
                if (strSQLcolumne == "") strSQLcolumne = " and name like '%" + strKeywords.Replace("\"", "").Replace("'", "''") + "%'  ";
                else { strSQLcolumne = strSQLcolumne.Remove(0, 2); strSQLcolumne = " and (" + strSQLcolumne + ") "; }

            }
            else
            {
                // Exact branch builds the same OR chain with "=", so a row matches when any listed
                // field equals any listed keyword, unlike GetSearchWhere's exact mode which ANDs
                // them.
                foreach (string strItem in strField.Split(','))
                {
                    if (strKeywords.Contains(strSeparator))
                    {
                        foreach (string strKeywordsItem in strKeywords.Split(strSeparator.Replace("'", "").Replace("\"", "").ToCharArray()[0]))
                        {
                            strSQLcolumne += "or " + strItem.Replace("'", "").Replace("\"", "") + " = '" + strKeywordsItem.Replace("\"", "").Replace("'", "''") + "' ";
                        }
                    }
                    else
                        strSQLcolumne += "or " + strItem.Replace("'", "").Replace("\"", "") + " = '" + strKeywords.Replace("\"", "").Replace("'", "''") + "' ";

                }
                if (strSQLcolumne == "") strSQLcolumne = " and name = '" + strKeywords.Replace("\"", "").Replace("'", "''") + "'  ";
                else { strSQLcolumne = strSQLcolumne.Remove(0, 2); strSQLcolumne = " and (" + strSQLcolumne + ") "; }
            }

            strIgnorecontentidSQL = "";
            // Every item, including an empty one, contributes the result of TypeHelper.ParseInt,
            // so the "not in" clause is appended even when no ids were given.
            foreach (string strContentid in strIgnorecontentid.Split(','))
            {
                strIgnorecontentidSQL += TypeHelper.ParseInt(strContentid) + ",";
            }
            if (strIgnorecontentidSQL.Length > 0)
            {
                strIgnorecontentidSQL = StringHelper.ClearLastChar(strIgnorecontentidSQL);
                strIgnorecontentidSQL = string.Format(" and ContentId not in({0}) ", strIgnorecontentidSQL);
            }
            else strIgnorecontentidSQL = "";

            // Defaults to newest content first by ContentId; a caller order must be a bare column
            // list with direction and no "order by".
            strOrderbySQL = strOrderbySQL = strOrderbySQL = TypeHelper.IsEmpty(strOrderby) ? " order by  ContentId desc " : " order by  " + strOrderby;
            // A non-empty strReturnkey replaces " * " in the outer select, so it must name columns
            // of the inner result.
            strReturnkeySQL = TypeHelper.IsEmpty(strReturnkey) ? strReturnkeySQL : strReturnkey;
            #endregion

            #region 组合sql
            // Slots: {0} top, {1} outer columns, {2} order inside row_number, {3} table prefix,
            // {4} extension table, {5} strSQLWhere (left empty here), {6} keyword clause, {7}
            // ignore clause and {8} the alias columns from mContentColumns. The inner select ends
            // with mSqlWhereForContent before the derived table "i" closes.
            strSQL = @"       select {0} row_number() OVER ( {2}  ) AS IndexFlag  ,{1} 
      from                                                   
      (                                                      
        select  {3}_content_Content.* {8} ,                  
                {4}.*                                        
        from {3}_content_Content , {4}                       
        where {3}_content_Content.ExtendId={4}.{4}id {5} {6} 
                {7}                                          
" + mSqlWhereForContent + @"        )  i                                                 ";
            strSQL = string.Format(
                strSQL, strTopSQL, strReturnkeySQL, strOrderbySQL, CMSConfig.prefixDB, strExtendTableName.Trim(),
                strSQLWhere, strSQLcolumne, strIgnorecontentidSQL, mContentColumns);
            // The "i." and "c." prefixes are removed from the caller's where because SqlFormat
            // puts it outside, where the inner aliases do not exist; strWhere is inserted as is,
            // so it must start with its own "and".
            SqlFormat(ref strSQL, strWhere.Replace("i.", "").Replace("c.", ""));
            // SqlWhereReplace lowercases the whole statement, keyword literals included, and
            // strips alias prefixes left in the template.
            strSQL = SqlWhereReplace(strSQL);
            #endregion
            using (DataSet ds = BaseDAL.mICommonDAL.GetDataSet(strSQL))
            {
                // An empty result is returned as null, not as an empty table.
                if (ds.Tables[0].Rows.Count > 0)
                    return ds.Tables[0];
                else
                    return null;
            }
        }

        /// <summary>
        /// 获取模糊搜索个数
        /// </summary>
        /// <param name="strTableid">modelid以“，”分开</param>
        /// <param name="strField">表字段 （name,title）  使用“,”分开</param>
        /// <param name="strKeywords">关键词</param>
        /// <param name="strSeparator">分隔符号 （, | 空格 ('，','|'))</param>
        /// <param name="strIgnorecontentid">忽略的内容id</param>
        /// <param name="strWhere">追加where语句</param>
        /// <param name="blnExact">是否是精确匹配</param>
        /// <returns></returns>
        public int GetSearchByTableid(string strTableid, string strField, string strKeywords, string strSeparator, string strIgnorecontentid, string strWhere, bool blnExact, bool blnCache)
        {
            // Count version of the model-id search: it builds the same keyword and ignore clauses
            // but places them directly into a count(0) query with no paging wrapper.
            string strSQLWhere = "";
            string strSQLcolumne = "";
            string strSQL = "";
            string strIgnorecontentidSQL = "";
            string strExtendTableName = "";
            int intModelID = 0;

            Int32.TryParse(strTableid, out intModelID);
            // Invalid or non-positive model ids give 0 without a query.
            if (intModelID <= 0) return 0;
            using (DataSet dsExtendTableName = BaseDAL.mICommonDAL.GetDataSet(string.Format(
                " SELECT top 1 [TableName]  FROM {0}_model_Model where  [ModelId]={1} ",
                CMSConfig.prefixDB,
                intModelID)))
            {
                // A model id with no table row also counts as 0.
                if (dsExtendTableName.Tables[0].Rows.Count > 0) strExtendTableName = dsExtendTableName.Tables[0].Rows[0][0].ToString();
                else return 0;
            }

            #region 条件sql sq

            strSQLcolumne = "";
            if (!blnExact)
            {
                // Same fuzzy OR chain as the list method, so list and count agree for the same
                // arguments.
                foreach (string strItem in strField.Split(','))
                {
                    if (strKeywords.Contains(strSeparator))
                    {
                        foreach (string strKeywordsItem in strKeywords.Split(strSeparator.Replace("'", "").Replace("\"", "").ToCharArray()[0]))
                        {
                            strSQLcolumne += "or " + strItem.Replace("'", "").Replace("\"", "") + " like '%" + strKeywordsItem.Replace("\"", "").Replace("'", "''") + "%' ";
                        }
                    }
                    else
                        strSQLcolumne += "or " + strItem.Replace("'", "").Replace("\"", "") + " like '%" + strKeywords.Replace("\"", "").Replace("'", "''") + "%' ";

                }
                if (strSQLcolumne == "") strSQLcolumne = " and name like '%" + strKeywords.Replace("\"", "").Replace("'", "''") + "%'  ";
                else { strSQLcolumne = strSQLcolumne.Remove(0, 2); strSQLcolumne = " and (" + strSQLcolumne + ") "; }

            }
            else
            {
                // Same exact-match OR chain as the list method.
                foreach (string strItem in strField.Split(','))
                {
                    if (strKeywords.Contains(strSeparator))
                    {
                        foreach (string strKeywordsItem in strKeywords.Split(strSeparator.Replace("'", "").Replace("\"", "").ToCharArray()[0]))
                        {
                            strSQLcolumne += "or " + strItem.Replace("'", "").Replace("\"", "") + " = '" + strKeywordsItem.Replace("\"", "").Replace("'", "''") + "' ";
                        }
                    }
                    else
                        strSQLcolumne += "or " + strItem.Replace("'", "").Replace("\"", "") + " = '" + strKeywords.Replace("\"", "").Replace("'", "''") + "' ";

                }
                if (strSQLcolumne == "") strSQLcolumne = " and name = '" + strKeywords.Replace("\"", "").Replace("'", "''") + "'  ";
                else { strSQLcolumne = strSQLcolumne.Remove(0, 2); strSQLcolumne = " and (" + strSQLcolumne + ") "; }
            }

            strIgnorecontentidSQL = "";
            // As in the list method, the "not in" clause is always built because splitting ""
            // still yields one item.
            foreach (string strContentid in strIgnorecontentid.Split(','))
            {
                strIgnorecontentidSQL += TypeHelper.ParseInt(strContentid) + ",";
            }
            if (strIgnorecontentidSQL.Length > 0)
            {
                strIgnorecontentidSQL = StringHelper.ClearLastChar(strIgnorecontentidSQL);
                strIgnorecontentidSQL = string.Format(" and ContentId not in({0}) ", strIgnorecontentidSQL);
            }
            else strIgnorecontentidSQL = "";
            #endregion

            #region 组合sql
            // Slots: {0} prefix, {1} extension table, {2} empty where, {3} keyword clause, {4}
            // ignore clause, {5} published filter, {6} caller where with "i." and "c." removed;
            // the caller where is inserted as is and must begin with "and".
            strSQL = @"      select  count(0)
                                        from {0}_content_Content , {1}                      
                                        where {0}_content_Content.ExtendId={1}.{1}id {2} {3}  {4}   {5} {6}
                                 ";
            strSQL = string.Format(strSQL, CMSConfig.prefixDB, strExtendTableName.Trim(), strSQLWhere, strSQLcolumne,
                                   strIgnorecontentidSQL, mSqlWhereForContent, strWhere.Replace("i.", "").Replace("c.", ""));

            strSQL = SqlWhereReplace(strSQL);
            #endregion

            using (DataSet ds = BaseDAL.mICommonDAL.GetDataSet(strSQL))
            {
                // count(0) always yields one row; the cell is parsed back to an int.
                if (ds.Tables[0].Rows.Count > 0)
                    return TypeHelper.ParseInt(ds.Tables[0].Rows[0][0].ToString());
                else
                    return 0;
            }
        }

        /// <summary>
        /// Shared engine for node-based keyword search: it checks inputs, tries the cache, builds
        /// the list query from the base template, optionally switches to paging mode, runs it,
        /// rewrites image paths and caches the table.
        /// </summary>
        public DataTable GetSearchListWithNodeId(string strNodeids, string strNum, string strField, string strKeywords, string strSeparator,
            string strIgnorecontentid, string strWhere, string strOrderby, bool blnExact,  string strReturnkey, bool blnSubNodeid)
        {

            // A missing field, keyword or separator returns an empty table rather than null,
            // before the cache or database is touched.
            if (!strField.IsEmpty() && !strKeywords.IsEmpty() && !strSeparator.IsEmpty())
            {
            }
            else
                return new DataTable();

        

            string cacheKey = "Template_SearchList_info_{0}_{1}_{2}_{3}_{4}_{5}_{6}_{7}_{8}_{9}_{10}";
            // Every argument is part of the key, so the same search with and without child nodes
            // is cached separately.
            cacheKey = string.Format(cacheKey, strNodeids, strNum, strField, strKeywords, strSeparator, strIgnorecontentid, strWhere, strOrderby, blnExact, strReturnkey, blnSubNodeid);

            DataTable dtList = (DataTable)BaseDAL.mICache.Read(cacheKey);
            if (dtList == null)
            {
                string strSqlExec;
                // The full-column template is the default; a non-empty strReturnkey switches to
                // the template whose $Column$ takes that list.
                strSqlExec = GetListBaseSQL;

                //返回列
                if (!TypeHelper.IsEmpty(strReturnkey))
                {
                    strSqlExec = GetListBaseSQLWithNuColum.Replace("$Column$", strReturnkey);
                }

                // strNum "start,count" is turned into an IndexFlag range: "11,10" gives "
                // IndexFlag >=  11 AND  IndexFlag <= 20". The count part goes through int.Parse,
                // so non-numeric values throw FormatException.
                if ((strNum.Contains(",") && strNum.Split(',').Length == 2))
                {

                    string strBetween = " IndexFlag >=  " + strNum.Split(',')[0] + " AND  IndexFlag <= " + (int.Parse(strNum.Split(',')[1]) + int.Parse(strNum.Split(',')[0]) - 1);

                    strWhere = TypeHelper.IsEmpty(strWhere) ? strBetween : strWhere + " and " + strBetween;
                }

                bool blnGetDataAndTotal = false;
                string orderBy = "";
                string sqlExecCondition = "";
                // Any "indexflag" text in strWhere, from the line above or from the caller,
                // switches to paging mode, because IndexFlag only exists in the GetListPagerSQL
                // wrapper.
                if (strWhere.ToLower().Contains("indexflag"))
                {
                    blnGetDataAndTotal = true;
                    // Matches "indexflag >= N and indexflag <= M" with optional "=" and spacing;
                    // the match is replaced by " 1=1 " inside strWhere and moved to
                    // sqlExecCondition for the outer wrapper. strWhere is lowercased as a whole
                    // when this happens.
                    Regex regTemp = new Regex(@"indexflag[\s]*[>][=]*[\s]*[\d]+[\s]*and[\s]*indexflag[\s]*[<][=]*[\s]*[\d]+", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                    Match m = regTemp.Match(strWhere.ToLower());
                    if (m.Success)
                    {
                        strWhere = strWhere.ToLower().Replace(m.Value, " 1=1 ");
                        sqlExecCondition = " and " + m.Value;

                    }

                }


                //制定调用的nodeid
                string strNodeidWhere = "";
                // A comma list becomes an IN list of parsed ids, so "3,x,7" yields the ParseInt
                // result of each piece.
                if (strNodeids.Contains(","))
                {
                    foreach (string strNodeid in strNodeids.Split(','))
                    {
                        strNodeidWhere += TypeHelper.ParseInt(strNodeid) + ",";
                    }
                    if (strNodeidWhere.Length > 0)
                        strNodeidWhere = StringHelper.ClearLastChar(strNodeidWhere);
                    strSqlExec += string.Format(" AND ContentTable.NodeId in ({0}) ", strNodeidWhere);

                }
                else
                {
                    // One node id with child expansion: the ids from GetNodeListTree are listed
                    // and the root id is appended, so root 3 with children 4 and 5 gives "4,5,3";
                    // with no children only "3" remains.
                    if (blnSubNodeid)
                    {
                        strNodeidWhere = "";
                        List<NodeInfoWithLevel> modelNodes = (new NodeManage()).GetNodeListTree
                            (TypeHelper.ParseInt(strNodeids), 1, mSqlWhereForNode, true);
                        foreach (NodeInfoWithLevel node in modelNodes)
                        {
                            strNodeidWhere += node.NodeId.ToString() + ",";
                        }
                        if (strNodeidWhere.Length > 0)
                        {
                            strNodeidWhere += TypeHelper.ParseInt(strNodeids);
                        }
                        else
                        {
                            strNodeidWhere = TypeHelper.ParseInt(strNodeids).ToString();
                        }
                        strSqlExec += string.Format(" AND ContentTable.NodeId in ({0}) ", strNodeidWhere);
                    }
                    else
                    {
                        // One node id without expansion filters on that node alone.
                        strSqlExec += string.Format(" AND ContentTable.NodeId ={0} ", TypeHelper.ParseInt(strNodeids));
                    }

                }


                #region 获取扩充表名以及报换关键词查询条件
                string extTableName = "";

                // Only the first TableName returned is used, so all node ids are queried against
                // one extension table; $ExtTable$ is replaced everywhere, including the join
                // column name.
                extTableName = GetExtendTableName(strNodeids);
                strSqlExec = strSqlExec.Replace("$ExtTable$", extTableName);

                #endregion

                #region 获取调用个数
                string strTopSQL = "";


                int intnum = TypeHelper.ParseInt(strNum);
                // A non-zero parsed strNum becomes " top  N "; zero leaves a blank so the whole
                // filtered set is read.
                strTopSQL = intnum == 0 ? " " : " top  " + intnum + " ";

                strSqlExec = strSqlExec.Replace("$Top$", strTopSQL);
                #endregion

                #region 是否添加条件
                // Here the caller's where is joined with " and ", so it must not start with "and"
                // itself.
                strSqlExec += TypeHelper.IsEmpty(strWhere) ? " " : " and  " + strWhere;

                #endregion

                #region 组合关键词查询条件
                // The keyword condition from GetSearchWhere arrives already parenthesised, so its
                // OR chain cannot leak into the other conditions.
                string strSearchWhere = GetSearchWhere(strField, strKeywords, strSeparator, blnExact);

                strSqlExec += TypeHelper.IsEmpty(strSearchWhere) ? " " : " and  " + strSearchWhere;
                #endregion

                #region  组合忽略项
                //忽略项
                string strIgnorecontentidSql = "";

                // Unlike the model-id methods, the ignore clause is only built when ids were
                // actually supplied.
                if (!TypeHelper.IsEmpty(strIgnorecontentid))
                {
                    foreach (string strContentid in strIgnorecontentid.Split(','))
                    {
                        strIgnorecontentidSql += TypeHelper.ParseInt(strContentid) + ",";
                    }
                    if (strIgnorecontentidSql.Length > 0)
                    {
                        strIgnorecontentidSql = StringHelper.ClearLastChar(strIgnorecontentidSql);
                        strSqlExec += "  and ContentId not in ( " + strIgnorecontentidSql + " )";
                    }
                }
                #endregion


                #region 排序
                string strOrderbySQL = "";
                // Outside paging mode the order goes at the end of the query; in paging mode it is
                // kept for the OVER clause, since the wrapped inner query carries no ORDER BY.
                if (!blnGetDataAndTotal)
                    strSqlExec += TypeHelper.IsEmpty(strOrderby) ? " order by  ContentId desc " : " order by  " + strOrderby;
                else
                {
                    strOrderbySQL = TypeHelper.IsEmpty(strOrderby) ? " order by  ContentId desc " : " order by  " + strOrderby;

                }
                #endregion

                string strSQLPager = strSqlExec;
                if (blnGetDataAndTotal)
                {
                    // The built query becomes the inner table of the pager, the order numbers
                    // IndexFlag, and the extracted range filters the outer select.
                    strSQLPager = GetListPagerSQL;
                    strSQLPager = strSQLPager.Replace("$SQLEXEC$", strSqlExec);
                    strSQLPager = strSQLPager.Replace("$ORDERBY$", strOrderbySQL);
                    strSQLPager = strSQLPager.Replace("$WHERE$", sqlExecCondition);
                }
                // Lowercasing and alias stripping happen last, after all pieces have been joined.
                strSQLPager = SqlWhereReplace(strSQLPager);

                using (DataSet ds = BaseDAL.mICommonDAL.GetDataSet(strSQLPager))
                {
                    // Image paths are rewritten before caching, so later cache hits return rows
                    // that are already converted.
                    dtList = ds.Tables[0];
                    PSNSourceURlFilter(dtList);
                    BaseDAL.mICache.Save(cacheKey, dtList, 180);
                    return dtList;

                }
            }
            else return dtList;
        }

        /// <summary>
        /// Count counterpart of GetSearchListWithNodeId: it uses the unaliased count template, the
        /// same node, where, keyword and ignore clauses, no ordering or paging, and caches the
        /// number.
        /// </summary>
        public int GetAllNumForSearchList(string strNodeids, string strField, string strKeywords, string strSeparator, string strIgnorecontentid, string strWhere, bool blnExact, bool blnSubNodeid)
        {

            // Missing field, keyword or separator makes the count 0 without a query.
            if (!strField.IsEmpty() && !strKeywords.IsEmpty() && !strSeparator.IsEmpty())
            {
            }
            else
                return 0;


            string cacheKey = "Template_SearchList_info_{0}_{1}_{2}_{3}_{4}_{5}_{6}_{7}";
            // The key has eight parts against eleven for the list key, so counts and lists keep
            // apart entries.
            cacheKey = string.Format(cacheKey, strNodeids, strField, strKeywords, strSeparator, strIgnorecontentid, strWhere, blnExact, blnSubNodeid);

            // The cached value is read as a string; when that gives null the count query is built
            // and run.
            string dtValue = BaseDAL.mICache.Read(cacheKey) as string;
            if (dtValue == null)
            {

                string strSqlExec;
                strSqlExec = GetListTotalCount;


                #region 获取扩充表名以及报换关键词查询条件
                string extTableName = "";

                extTableName = GetExtendTableName(strNodeids);

                // The extension table is resolved before the node filter is appended, since the
                // count template names it in both FROM and WHERE.
                strSqlExec = strSqlExec.Replace("$ExtTable$", extTableName);

                #endregion

                //制定调用的nodeid
                string strNodeidWhere = "";
                if (strNodeids.Contains(","))
                {
                    foreach (string strNodeid in strNodeids.Split(','))
                    {
                        strNodeidWhere += TypeHelper.ParseInt(strNodeid) + ",";
                    }
                    if (strNodeidWhere.Length > 0)
                        strNodeidWhere = StringHelper.ClearLastChar(strNodeidWhere);
                    // Filters use bare NodeId because the count template has no table aliases.
                    strSqlExec += string.Format(" AND NodeId in ({0}) ", strNodeidWhere);

                }
                else
                {
                    if (blnSubNodeid)
                    {
                        strNodeidWhere = "";
                        // Child expansion works as in the list method, but passes 0 instead of 1
                        // as the second GetNodeListTree argument.
                        List<NodeInfoWithLevel> modelNodes = (new NodeManage()).GetNodeListTree
                            (TypeHelper.ParseInt(strNodeids), 0, mSqlWhereForNode, true);
                        foreach (NodeInfoWithLevel node in modelNodes)
                        {
                            strNodeidWhere += node.NodeId.ToString() + ",";
                        }
                        if (strNodeidWhere.Length > 0)
                        {
                            strNodeidWhere += TypeHelper.ParseInt(strNodeids);
                            strSqlExec += string.Format(" AND NodeId in ({0}) ", strNodeidWhere);
                        }
                        else
                        {
                            strNodeidWhere = TypeHelper.ParseInt(strNodeids).ToString();
                            strSqlExec += string.Format(" AND NodeId in ({0}) ", strNodeidWhere);
                        }
                    }
                    else
                    {
                        strSqlExec += string.Format(" AND NodeId ={0} ", TypeHelper.ParseInt(strNodeids));
                    }

                }



                #region 是否添加条件
                // The caller's where is appended with " and " in front, so it must not begin with
                // "and".
                strSqlExec += "  " + (TypeHelper.IsEmpty(strWhere) ? " " : " and  " + strWhere);

                #endregion

                #region 组合关键词查询条件
                string strSearchWhere = GetSearchWhere(strField, strKeywords, strSeparator, blnExact);

                strSqlExec += TypeHelper.IsEmpty(strSearchWhere) ? " " : " and  " + strSearchWhere;
                #endregion


                #region  组合忽略项
                //忽略项
                string strIgnorecontentidSql = "";

                if (!TypeHelper.IsEmpty(strIgnorecontentid))
                {
                    foreach (string strContentid in strIgnorecontentid.Split(','))
                    {
                        strIgnorecontentidSql += TypeHelper.ParseInt(strContentid) + ",";
                    }
                    if (strIgnorecontentidSql.Length > 0)
                    {
                        strIgnorecontentidSql = StringHelper.ClearLastChar(strIgnorecontentidSql);
                        strSqlExec += "  and ContentId not in ( " + strIgnorecontentidSql + " )";
                    }
                }
                strSqlExec = SqlWhereReplace(strSqlExec);

                using (DataSet ds = BaseDAL.mICommonDAL.GetDataSet(strSqlExec))
                {
                    // count(0) always returns one row, whose first cell is parsed and cached.
                    dtValue = ds.Tables[0].Rows[0][0].ToString();
                    int _count = TypeHelper.ParseInt(dtValue);
                    BaseDAL.mICache.Save(cacheKey, _count, 180);
                    return _count;
                }
                #endregion

            }
            else return TypeHelper.ParseInt(dtValue);
        }


        /// <summary>
        /// 获取SQL的相关执行结果
        /// </summary>
        /// <param name="strQuery">前台换行前提是双空格结尾，否则错误哦</param>
        /// <param name="strNum">调用个数，或“开始,结束”范围</param>
        /// <returns>结果集个数</returns>

        public DataTable GetDatabySQLQuery(string strQuery, string strNum, bool blnCache, string strReturnkey)
        {

            string strSQLWhere = "";
            // With no strNum the query is sent exactly as given.
            if (!TypeHelper.IsEmpty(strNum))
            {
                if (strNum.Contains(","))/*检测是否是一个标识范围*/
                {
                    // Only a "start,end" pair is accepted; three or more parts return null.
                    if (strNum.Split(',').Length == 2)
                    {
                        int indexIDStar = 0;
                        int indexIDEnd = 0;
                        // Without a recognised order, rows are numbered in random order through
                        // newid().
                        string p_strTopSQL = " ROW_NUMBER() OVER(ORDER BY newid() asc) AS IndexFlag ";
                        Int32.TryParse(strNum.Split(',')[0], out indexIDStar);
                        Int32.TryParse(strNum.Split(',')[1], out indexIDEnd);
                        // A zero or non-numeric bound returns null, so ranges start at 1.
                        if (indexIDStar == 0 || indexIDEnd == 0) return null;

                        #region 获取排序
                        if (strQuery.ToLower().Contains("order"))
                        {
                            // Takes the text from the last "order" of the lowercased query, so the
                            // final ORDER BY is the one reused.
                            string ShunXu = strQuery.ToLower().Substring(strQuery.ToLower().LastIndexOf("order"));
                            // Accepts "order by col" with more comma-separated columns, but only
                            // with an explicit asc or desc; "order by addtime desc" gives
                            // "ROW_NUMBER() OVER(order by addtime desc) AS IndexFlag".
                            string DingYiShunXu = @"order[\s]+?by[\s]+?[\w]+?([\s]+?[,][\w]+)*?[\s]+?((asc)|(desc))[\s]*?";
                            Regex rx = new Regex(DingYiShunXu, RegexOptions.IgnoreCase | RegexOptions.Multiline);

                            Match mx = rx.Match(ShunXu);
                            if (rx.Match(ShunXu).Success)
                            {
                                p_strTopSQL = String.Format("ROW_NUMBER() OVER({0}) AS IndexFlag", mx.Value);
                            }
                        }
                        #endregion
                        // The caller's query becomes the derived table "tabletemp", and its order
                        // is now expressed through the row number.
                        strSQLWhere = string.Format(" select  {0} , tabletemp.* from ( {1} ) tabletemp ", p_strTopSQL, strQuery);

                        // SqlFormat wraps the query again and numbers rows as indexid, so the
                        // range is inclusive on both ends: "1,10" returns rows 1 through 10.
                        SqlFormat(ref strSQLWhere, string.Format(" and  indexid  BETWEEN  {0} and {1}  ", indexIDStar, indexIDEnd));

                    }
                    else return null;
                }
                else
                {
                    string p_strTopSQL = " ROW_NUMBER() OVER(ORDER BY newid() asc) AS IndexFlag ";

                    #region 获取排序
                    if (strQuery.ToLower().Contains("order"))
                    {
                        string ShunXu = strQuery.ToLower().Substring(strQuery.ToLower().LastIndexOf("order"));
                        string DingYiShunXu = @"order[\s]+?by[\s]+?[\w]+?([\s]+?[,][\w]+)*?[\s]+?((asc)|(desc))[\s]*?";
                        Regex rx = new Regex(DingYiShunXu, RegexOptions.IgnoreCase | RegexOptions.Multiline);

                        Match mx = rx.Match(ShunXu);
                        if (rx.Match(ShunXu).Success)
                        {
                            p_strTopSQL = String.Format("ROW_NUMBER() OVER({0}) AS IndexFlag", mx.Value);
                        }
                    }
                    #endregion

                    int intnum = 0;
                    // A single positive number becomes an outer top; zero or non-numeric text
                    // returns all rows, still with an IndexFlag column.
                    Int32.TryParse(strNum, out intnum);
                    string strTopSQL = "";
                    if (intnum > 0)
                    {
                        strTopSQL = " top " + intnum + "  ";
                    }
                    strSQLWhere = string.Format(" select  {2} {0} , tabletemp.* from ( {1} ) tabletemp ", p_strTopSQL, strQuery, strTopSQL);


                }
            }
            else
            {
                strSQLWhere = strQuery;
            }
            using (DataSet ds = BaseDAL.mICommonDAL.GetDataSet(strSQLWhere))
            {
                return ds.Tables[0];
            }


        }




        /// <summary>
        /// 获取SQL执行结果集个数
        /// </summary>
        /// <param name="strQuery">sql语句</param>
        /// <returns></returns>
        public int GetCountbySQLQuery(string strQuery, bool blnCache, string strReturnkey)
        {
            // Counts the rows the query returns on the client side, so a query that itself returns
            // one count(*) row gives 1.
            using (DataSet ds = BaseDAL.mICommonDAL.GetDataSet(strQuery))
            {
                return ds.Tables[0].Rows.Count;
            }
        }

        #endregion

        #region 其它方法
        /// <summary>
        /// 格式化分页的sql 如果是使用top参数的情况下suoyou要特殊处理
        /// </summary>
        /// <param name="strSQL"></param>
        /// <param name="strWhere"></param>

        private static void SqlFormat(ref string strSQL, string strWhere)
        {
            string strTopSQFormat = "$TOP$";
            string strTopSQL = "$TOP$";

            // Finds the first "top" followed by digits anywhere in the text; every occurrence of
            // that exact text is then removed from the inner query.
            Regex rx = new Regex(@"top[\s]*(\d)+", RegexOptions.IgnoreCase | RegexOptions.Multiline);

            Match m = rx.Match(strSQL);
            if (m.Success)
            {
                strTopSQL = m.Value;
                strSQL = strSQL.Replace(strTopSQL, "");
            }
            else strTopSQL = "";

            // Fallback order when no "order by ... asc|desc" can be found in the inner text.
            string strOrderbySQL = " order by  i.ContentId desc ";


            #region 获取排序


            if (strSQL.ToLower().Contains("order"))
            {
                // Searches the lowercased text from its last "order", typically the order inside
                // the inner row_number, and reuses that clause for the outer numbering.
                string ShunXu = strSQL.ToLower().Substring(strSQL.ToLower().LastIndexOf("order"));
                string DingYiShunXu = @"order[\s]+?by[\s]+?[\w]+?([\s]+?[,][\w]+)*?[\s]+?((asc)|(desc))[\s]*?";
                rx = new Regex(DingYiShunXu, RegexOptions.IgnoreCase | RegexOptions.Multiline);

                Match mx = rx.Match(ShunXu);
                if (rx.Match(ShunXu).Success)
                {

                    strOrderbySQL = string.Format(mx.Value);
                }
            }

            #endregion


            // The inner SQL and strWhere are format arguments, so braces in them are safe from
            // string.Format; only the top and order texts are spliced into the format string
            // itself.
            strSQL = string.Format(
                        mSqlFormat.Replace(strTopSQFormat, strTopSQL).Replace("$Orderby$", strOrderbySQL),
                        strSQL,
                        strWhere
                        );

        }
        /// <summary>
        /// 末尾添加查询条件
        /// </summary>
        /// <param name="strWhere"></param>
        private static void SqlWhereForContent(ref string strWhere)
        {
            // Adds the published filter at the end of a where fragment, giving the filter alone
            // for empty input.
            strWhere = "  " + (TypeHelper.IsEmpty(strWhere) ? mSqlWhereForContent : strWhere + mSqlWhereForContent);
        }

        /// <summary>
        /// 末尾添加查询条件
        /// </summary>
        /// <param name="strWhere"></param>
        private static void SqlWhereForNode(ref string strWhere)
        {
            // Adds the node filter at the end of a where fragment, giving the filter alone for
            // empty input.
            strWhere = "  " + (TypeHelper.IsEmpty(strWhere) ? mSqlWhereForNode : strWhere + mSqlWhereForNode);
        }


        /// <summary>
        /// Published-content filter appended to many queries; it starts with " and ", so it must
        /// always follow an existing WHERE condition.
        /// </summary>
        private static string mSqlWhereForContent = " and PubStatus= " + 1 + "  ";
        /// <summary>
        /// Node filter that excludes nodes whose ContentPubTypeId is 3; also passed to
        /// GetNodeListTree when child nodes are expanded.
        /// </summary>
        private static string mSqlWhereForNode = " and ContentPubTypeId != " + 3;
        /// <summary>
        /// Outer wrapper used by SqlFormat: $TOP$ takes the moved top, $Orderby$ the order for
        /// indexid, {0} the inner query and {1} the extra where.
        /// </summary>
        private static string mSqlFormat =
            @"
                                    
                                                        select $TOP$ row_number() OVER (  $Orderby$   ) AS indexid  ,   * from   (    {0}   ) i  where 1=1  {1}

";

        /// <summary>
        /// Extra alias columns that begin with a comma so they can follow another column list; the
        /// static initializer reads CMSConfig.prefixDB once, so a prefix "cms" yields
        /// "cms_content_Content.PubTime as PublishDate" and so on.
        /// </summary>
        private static string mContentColumns =
                       string.Format("  , {0}.PubTime as PublishDate,    {0}.TopWeight as [top],     {0}.DisplayOrder as Sort,  {0}.EliteWeight as Pink ", CMSConfig.prefixDB + "_content_Content");

        #endregion

        #region 转换SQLserver语法
        /// <summary>
        /// 转换SQLserver语法
        /// </summary>
        /// <param name="StrExe">sql语句</param>
        /// <returns></returns>
        public static string SqlWhereReplace(string StrExe)
        {
            // Lowercases the whole statement and removes every "c.", "i." and "co." substring, so
            // "c.Name" becomes "name" and "i.*" becomes "*". It also turns "!=''" into " is not
            // null " and " indexid " into " contentid " only where spaces surround the word.
            return StrExe.ToLower().Replace("c.", "").Replace("i.", "").Replace("co.", "").Replace("!=''", " is not null ").Replace(" indexid ", " contentid ");
        }

        /// <summary>
        /// 获取自动截取的长度
        /// </summary>
        /// <returns></returns>
        public int GetAtuoContentCut()
        {
            // Reads the configured content page length.
            return SYSConfig.ContentPageLength;
        }

        /// <summary>
        /// 获取模板变量
        /// </summary>
        /// <param name="strVarKey">模板key</param>
        /// <returns></returns>
        public string GetTemplateVar(string strVarKey)
        {
            // Looks up a template variable by its trimmed key.
            return SYSConfig.GetVarValueForCMSVar(strVarKey.Trim());
        }


        /// <summary>
        /// 获取扩展表
        /// </summary>
        /// <param name="strIndexids">内容ID</param>
        /// <returns>数据表</returns>
        public string GetExtendTableName(string nodeids)
        {
            // Resolves the extension table for node ids through their model; it opens its own
            // SqlDatabase on DBConfig.CMSConnection rather than using BaseDAL.
            DataSet ds = new DataSet();
            SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = null;
            string strSQL = @"
                        select TableName from {0}_model_Model 
                        where ModelId in (
                        select ModelId  from {0}_node_Node where NodeId in ({1})
                        )
                        ";
            string strNodeidList = "";
            // Each id is parsed to an integer and joined with commas, then trimmed with
            // ClearLastChar before going into the IN list.
            foreach (string strNodeid in nodeids.Split(','))
            {
                strNodeidList += TypeHelper.ParseInt(strNodeid) + ",";
            }
            strNodeidList = StringHelper.ClearLastChar(strNodeidList);
            cmd = database.GetSqlStringCommand(string.Format(strSQL, CMSConfig.prefixDB, strNodeidList));
            try
            {
                using (ds = database.ExecuteDataSet(cmd))
                {
                    // Only the first TableName is returned, and "" when no row matches; callers
                    // substitute that text straight into their SQL.
                    if (ds.Tables[0].Rows.Count > 0)
                        return ds.Tables[0].Rows[0][0].ToString();
                    return "";

                }
            }
            catch (Exception ex)
            {
                // Errors are rethrown with the same message and the original as inner exception.
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// 获取扩展表
        /// </summary>
        /// <param name="strIndexids">内容ID</param>
        /// <returns>数据表</returns>
        public string GetExtendTableNameByNodeSQL(string strNodeWhere)
        {
            // Like GetExtendTableName, but takes a ready-made where fragment; it runs against the
            // "NodeTable" alias, so the fragment must start with "and" and may reference NodeTable
            // columns.
            DataSet ds = new DataSet();
            SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = null;
            string strSQL = @"
                        select TableName from {0}_model_Model 
                        where ModelId in (
                        select ModelId  from {0}_node_Node NodeTable where 1=1 {1}
                        )
                        ";
            cmd = database.GetSqlStringCommand(string.Format(strSQL, CMSConfig.prefixDB, strNodeWhere));
            try
            {
                using (ds = database.ExecuteDataSet(cmd))
                {
                    if (ds.Tables[0].Rows.Count > 0)
                        return ds.Tables[0].Rows[0][0].ToString();
                    return "";

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        #endregion

        #region 素材库URLTitle修正

        /// <summary>
        /// Rewrites image fields in place and discards the main field name that
        /// PSNSourceURlFilterForContent returns.
        /// </summary>
        public void PSNSourceURlFilter(DataTable oDt)
        {
            PSNSourceURlFilterForContent(oDt);
        }

        /// <summary>
        /// 素材库URLTitle修正
        /// </summary>
        /// <param name="oDt"></param>
        /// <returns></returns>
        public string PSNSourceURlFilterForContent(DataTable oDt)
        {
            // Converts stored file paths in image fields into URLs, row by row, and returns the
            // name of the model's main field so callers can rewrite images embedded in that field.
            string strMainField = "";

            // Null or empty tables and tables without a NodeId column are left untouched and give
            // "".
            if (oDt == null || oDt.Rows.Count <= 0 || !oDt.Columns.Contains("NodeId"))
            {
                return "";
            }
            // The first row's node decides which model fields are treated as images, so every row
            // is handled with that model's field list.
            string strNodeid = oDt.Rows[0]["NodeId"].ToString();
            ModelFieldManage modelFieldManage = new ModelFieldManage();

            PSNManage psnManage = new PSNManage();
            PSNInfo psnInfo = new PSNInfo();

            //得到图片地址字段的字段
            Dictionary<string, string> dicImageField = new Dictionary<string, string>();

            NodeInfo nodeInfo = new NodeInfo();

            NodeManage nodeManage = new NodeManage();
            int _Nodeid = 0;

            _Nodeid = Convert.ToInt32(strNodeid);
            nodeInfo = nodeManage.GetInfoById(_Nodeid);
            if (nodeInfo != null)
            {
                List<ModelFieldInfoWithTableName> _ModelFieldInfoWithTableNameList =
                    modelFieldManage.GetWithTableNameListByModelId(nodeInfo.ModelId);
                if (_ModelFieldInfoWithTableNameList == null)
                    _ModelFieldInfoWithTableNameList = new List<ModelFieldInfoWithTableName>();

                foreach (ModelFieldInfoWithTableName m_ModelFieldInfoWithTableName in _ModelFieldInfoWithTableNameList)
                {
                    // When several fields are flagged as main, the last one in the list wins.
                    if (m_ModelFieldInfoWithTableName.IsMainField)
                        strMainField = m_ModelFieldInfoWithTableName.FieldName;
                    // Both attachment and image picker fields are collected; Dictionary.Add would
                    // throw if one field name appeared twice.
                    if (m_ModelFieldInfoWithTableName.FieldInputPicker == FieldInputPickerType.AttachPicker)
                    {

                        dicImageField.Add(m_ModelFieldInfoWithTableName.FieldName, m_ModelFieldInfoWithTableName.FieldTypeStr);
                    }
                    else if (m_ModelFieldInfoWithTableName.FieldInputPicker == FieldInputPickerType.ImgPicker)
                    {
                        dicImageField.Add(m_ModelFieldInfoWithTableName.FieldName, m_ModelFieldInfoWithTableName.FieldTypeStr);

                    }
                }
            }

            // Caches NodeInfo by node id so GetInfoById runs once for each distinct node in the
            // table.
            Dictionary<int, object> dicNodeInfo = new Dictionary<int, object>();
            foreach (DataRow oDataRow in oDt.Rows)
            {
                if (oDataRow["nodeid"] != null)
                {

                    try
                    {
                        NodeInfo nodeTemp = new NodeInfo();
                        nodeTemp.NodeId = Convert.ToInt32(oDataRow["nodeid"]);
                        if (!dicNodeInfo.ContainsKey(nodeTemp.NodeId))
                        {
                            nodeTemp = nodeManage.GetInfoById(nodeTemp.NodeId);
                            if (nodeTemp != null)
                            {
                                dicNodeInfo.Add(nodeTemp.NodeId, nodeTemp);

                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        throw new Exception(ex.Message);
                    }
                }
            }


            // Entry 0 carries the system default PSN path and URL, so rows whose node id is 0
            // still resolve.
            if (!dicNodeInfo.ContainsKey(0))
            {
                NodeInfo nodeTemp = new NodeInfo();
                nodeTemp.SourcePSN = SYSConfig.DefaultResourcePSN;
                nodeTemp.SourceUrl = SYSConfig.DefaultResourcePSNURL;
                dicNodeInfo.Add(0, nodeTemp);
            }

            int nodeidTemp = 0;
            foreach (DataRow oDataRow in oDt.Rows)
            {
                // Every non-empty image value is rewritten using the settings of its own row's
                // node; rows whose node was not found are skipped.
                foreach (string strFieldImage in dicImageField.Keys)
                {
                    if (oDataRow[strFieldImage] != null && !TypeHelper.IsEmpty(oDataRow[strFieldImage].ToString()))
                    {
                        string strImageTemp = oDataRow[strFieldImage].ToString();
                        if (oDataRow["Nodeid"] == null) continue;
                        if (dicNodeInfo.ContainsKey(nodeidTemp = Convert.ToInt32(oDataRow["nodeid"])))
                        {
                            nodeInfo = (NodeInfo)dicNodeInfo[nodeidTemp];
                            string strrPSN = nodeInfo.SourcePSN;
                            string strUrl = nodeInfo.SourceUrl;


                            // The node's SourcePSN must contain a "{PSN:n}" token; otherwise the
                            // value is left as stored.
                            Regex rxPSN = new Regex(@"\{PSN:(\d)+\}", RegexOptions.IgnoreCase);
                            Match mPsnID = rxPSN.Match(nodeInfo.SourcePSN);

                            if (mPsnID.Success)
                            {
                                int _PSNID = Convert.ToInt32(mPsnID.Groups[1].Value);
                                psnInfo = psnManage.GetInfoById(_PSNID);

                                // The token is removed and the PSN root prepended, with one pass
                                // collapsing "//": root "/files/" and SourcePSN "{PSN:2}/upload"
                                // give "/files/upload".
                                strrPSN = strrPSN.Replace(mPsnID.Value, "");
                                if (psnInfo != null)
                                {
                                    ///得到 资源的文件路径
                                    strrPSN = psnInfo.Root + strrPSN;
                                    strrPSN = strrPSN.Replace("//", "/");
                                }
                                else continue;


                            }
                            else continue;
                            // A "{PSN-URL:n}" token in SourceUrl is swapped for the URL of the PSN
                            // found through SourcePSN, not the number inside the URL token;
                            // without a token SourceUrl is used as is.
                            Regex rxPSNUrl = new Regex(@"\{PSN-URL:(\d)+\}", RegexOptions.IgnoreCase);
                            Match mPsnIDUrl = rxPSNUrl.Match(nodeInfo.SourceUrl);
                            if (mPsnIDUrl.Success)
                            {
                                strUrl = strUrl.Replace(mPsnIDUrl.Value, "");
                                ///得到 资源的文件路径
                                if (psnManage != null)
                                {
                                    strUrl = psnInfo.Url + strUrl;


                                }

                            }
                            else
                                strUrl = nodeInfo.SourceUrl;

                            // A value beginning with the physical prefix has that prefix replaced
                            // by the URL, so "/files/upload/a.jpg" becomes the resolved URL
                            // followed by "/a.jpg".
                            if (strImageTemp.IndexOf(strrPSN) == 0)
                            {
                                oDataRow[strFieldImage] = strImageTemp.Replace(strrPSN, strUrl);

                            }
                            else if (strImageTemp.IndexOf("/resource/img") == 0)
                            {
                                oDataRow[strFieldImage] = oDataRow[strFieldImage].ToString().Replace("/resource/img/", psnInfo.Url + "/img/");
                            }



                        }
                        else continue;
                    }
                }
            }

            return strMainField;
        }

        /// <summary>
        /// 根据相对路径或者图片替换为绝对路径
        /// </summary>
        /// <param name="dicImage"></param>
        public void ConvertToURLImagePath(Dictionary<string, string> dicImage)
        {

            // The loop runs over a copy, so writing new values into dicImage does not disturb the
            // enumeration; keys are file paths and the values become URLs.
            Dictionary<string, string> dicImageField = new Dictionary<string, string>(dicImage);

            ContentUpFileManage contentUpFileManage = new ContentUpFileManage();
            ContentUpFileInfo contentUpFileInfo = new ContentUpFileInfo();

            PSNManage psnManage = new PSNManage();
            PSNInfo psnInfo = new PSNInfo();

            NodeInfo nodeInfo = null;

            NodeManage nodeManage = new NodeManage();

            Dictionary<int, object> dicNodeInfo = new Dictionary<int, object>();
            Dictionary<int, object> dicPsnInfo = new Dictionary<int, object>();
            if (dicImage != null)
            {
                foreach (string strImageUrl in dicImageField.Keys)
                {
                    // Only paths with a known upload record are converted; others keep their
                    // original value.
                    contentUpFileInfo = contentUpFileManage.GetInfoByFileRoot(strImageUrl);
                    if (contentUpFileInfo != null)
                    {
                        #region 获取nodeinfo

                        // Node settings are cached per NodeID; a failed lookup leaves nodeInfo
                        // null, which sends this path to the system defaults below.
                        if (contentUpFileInfo.NodeID != 0)
                        {
                            if (dicNodeInfo.ContainsKey(contentUpFileInfo.NodeID))
                            {
                                nodeInfo = (NodeInfo)dicNodeInfo[contentUpFileInfo.NodeID];
                            }
                            else
                            {
                                nodeInfo = nodeManage.GetInfoById(contentUpFileInfo.NodeID);
                                if (nodeInfo != null)
                                {
                                    dicNodeInfo.Add(contentUpFileInfo.NodeID, nodeInfo);

                                }
                            }
                        }

                        #endregion

                        #region 获取文件目录
                        string strrPSN = "";
                        string strUrl = "";
                        // Upload records without a node, or whose node was not found, use the
                        // default PSN path and URL.
                        if (nodeInfo != null && contentUpFileInfo.NodeID != 0)
                        {
                            strrPSN = nodeInfo.SourcePSN;
                            strUrl = nodeInfo.SourceUrl;
                        }
                        else
                        {
                            strrPSN = SYSConfig.DefaultResourcePSN;
                            strUrl = SYSConfig.DefaultResourcePSNURL;
                        }


                        if (strrPSN != "" && strUrl != "")
                        {
                            Regex rxPSN = new Regex(@"\{PSN:(\d)+\}", RegexOptions.IgnoreCase);
                            try
                            {
                                // Without a "{PSN:n}" token the group value is "", Convert.ToInt32
                                // throws, and the outer catch clears psnInfo, leaving strrPSN as
                                // the raw setting.
                                Match mPsnID = rxPSN.Match(strrPSN);
                                int _PSNID = Convert.ToInt32(mPsnID.Groups[1].Value);
                                psnInfo = psnManage.GetInfoById(_PSNID);
                                Regex rxPSNUrl = new Regex(@"\{PSN-URL:(\d)+\}", RegexOptions.IgnoreCase);
                                try
                                {
                                    // Without a "{PSN-URL:n}" token the match value is "",
                                    // string.Replace throws on an empty search string, and the
                                    // catch falls back to the node's SourceUrl; a null psnInfo
                                    // ends in the same catch.
                                    Match mPsnIDUrl = rxPSNUrl.Match(strUrl);
                                    strUrl = strUrl.Replace(mPsnIDUrl.Groups[0].Value, "");
                                    if (psnManage != null)
                                    {
                                        strUrl = psnInfo.Url + strUrl;


                                    }

                                }
                                catch
                                {
                                    if (contentUpFileInfo.NodeID != 0 && nodeInfo != null)
                                        strUrl = nodeInfo.SourceUrl;
                                }


                                Regex rxPSNi = new Regex(@"\{PSN:(\d)+\}", RegexOptions.IgnoreCase);
                                try
                                {
                                    Match mPsnIDi = rxPSNi.Match(strrPSN);
                                    // Builds the physical prefix exactly as
                                    // PSNSourceURlFilterForContent does: token removed, PSN root
                                    // prepended, "//" collapsed.
                                    strrPSN = strrPSN.Replace(mPsnIDi.Groups[0].Value, "");
                                    if (psnInfo != null)
                                    {
                                        ///得到 资源的文件路径
                                        strrPSN = psnInfo.Root + strrPSN;
                                        strrPSN = strrPSN.Replace("//", "/");
                                    }
                                }
                                catch
                                {
                                    strrPSN = "";
                                }


                            }
                            catch
                            {
                                psnInfo = null;
                            }
                            // A path that starts with the physical prefix has it replaced by the
                            // URL; "/resource/img/" paths fall back to the PSN URL's "/img/"
                            // folder.
                            if (strImageUrl.IndexOf(strrPSN) == 0)
                            {
                                dicImage[strImageUrl] = strImageUrl.Replace(strrPSN, strUrl);

                            }
                            else if (strImageUrl.IndexOf("/resource/img/") == 0)
                            {
                                dicImage[strImageUrl] = strImageUrl.Replace("/resource/img/", psnInfo.Url + "/img/");
                            }
                        }
                    }
                    #endregion

                }
            }
        }

        /// <summary>
        /// 根据图片文件绝对地址得到视频地址和缩略图物理路径
        /// </summary>
        /// <param name="strphtotSrc">图片绝对路径</param>
        /// <param name="strHttp">输出：网络目录</param>
        /// <param name="strPhotoPath">输出：物理目录</param>
        /// <returns></returns>
        public bool autoMiniGetPhotoInfo(string strphtotSrc, ref string strHttp, ref string strPhotoPath)
        {
            // Resolves, for an uploaded image path, the web and physical folders of its node's
            // "autoMini" subfolder and creates that folder when needed; true means both outputs
            // were filled.
            bool blnResult = false;

            // Outputs are cleared first, so every false return leaves them as "".
            strHttp = "";
            strPhotoPath = "";


            ContentUpFileManage contentUpFileManage = new ContentUpFileManage();
            ContentUpFileInfo contentUpFileInfo = new ContentUpFileInfo();

            PSNManage psnManage = new PSNManage();
            PSNInfo psnInfo = new PSNInfo();

            NodeInfo nodeInfo = null;

            NodeManage nodeManage = new NodeManage();


            contentUpFileInfo = contentUpFileManage.GetInfoByFileRoot(strphtotSrc);
            if (contentUpFileInfo != null)
            {

                if (contentUpFileInfo.NodeID != 0)
                {
                    nodeInfo = nodeManage.GetInfoById(contentUpFileInfo.NodeID);
                    if (nodeInfo != null)
                    {
                        // The PSN manager turns the node's PSN path and URL settings into a
                        // physical path and a URL; both must be non-empty to continue.
                        strPhotoPath = psnManage.GetPSNPathByPSN(nodeInfo.SourcePSN);
                        strHttp = psnManage.GetPSNURLByPSNUrl(nodeInfo.SourceUrl);

                        if (strPhotoPath != "" && strHttp != "")
                        {
                            strPhotoPath = strPhotoPath + "/autoMini/";
                            strHttp = strHttp + "/autoMini/";

                            string _strPhotoPath = Qualatec.CMS.Config.Util.GetMapPath(strPhotoPath);
                            if (!System.IO.Directory.Exists(_strPhotoPath))
                            {
                                // Creates the directory up to the last backslash of the mapped
                                // path, so a mapped path ending in "\autoMini\" creates the
                                // autoMini folder itself.
                                System.IO.Directory.CreateDirectory(_strPhotoPath.Substring(0, _strPhotoPath.LastIndexOf(@"\")));
                            }
                            blnResult = true;
                        }
                        else
                        {
                            blnResult = false;
                        }
                    }
                    else
                    {
                        blnResult = false;
                    }
                }
            }
            else
            {
                blnResult = false;
            }
            return blnResult;
        }


        #endregion
        #region 获取附加发布栏目
        /// <summary>
        /// 获取指定栏目下的评论列表
        /// </summary>
        /// <param name="strIndexid">内容ID</param>
        /// <param name="strStart">开始ID</param>
        /// <param name="strNum">获取数量</param>
        /// <param name="blnHiddenIp">是否隐藏Ip</param>
        /// <param name="strReturnkey">返回键值</param>
        /// <returns></returns>
        public DataTable GetCommentList(string strIndexid, string strStart, string strNum, bool blnHiddenIp, bool blnCache, string strReturnkey, string strwhere)
        {

            // Returns audited recommendation rows linked to the given content ids, numbered as
            // IndexFlag by RecommendId descending; paging or filtering comes only from strwhere,
            // applied to the outer select.
            string strSql = "";
            string strIndexidSQL = "";
            // Each id is parsed to an integer, so the IN list holds only numbers.
            foreach (string strItem in strIndexid.Split(','))
            {
                strIndexidSQL += TypeHelper.ParseInt(strItem) + ",";
            }
            strIndexidSQL = StringHelper.ClearLastChar(strIndexidSQL);
            //额外的栏目附加列表
            #region 组合Sql语句
            strSql = @" select * from
                            (
                                select  row_number() OVER ( order by   i.RecommendId desc  ) AS IndexFlag  ,i.*
                                FROM
                                (
                                SELECT *
                                  FROM [{0}_rec_Recom] , [{0}_rec_RecomContent]
                                  where [{0}_rec_Recom].RecommendId=[{0}_rec_RecomContent].RecomId 
                                        and ContentId in ({1})
                                        and IsAudit='true'
                                ) 
                                i
                            ) i 
                            where 1=1 {2}
                          ";
            // strwhere is joined with " and ", so a range like "indexflag between 1 and 10" slices
            // the numbered rows.
            strSql = string.Format(strSql, CMSConfig.prefixDB, strIndexidSQL, TypeHelper.IsEmpty(strwhere) ? "" : " and  " + strwhere);
            #endregion
            // SqlWhereReplace strips "i." here as well, turning "i.RecommendId" into "recommendid"
            // and "i.*" into "*".
            strSql = SqlWhereReplace(strSql);
            using (DataSet ds = BaseDAL.mICommonDAL.GetDataSet(strSql))
            {
                return ds.Tables[0];
            }

        }



        /// <summary>
        /// 获取指定栏目下的评论列表
        /// </summary>
        /// <param name="strIndexid">内容ID</param>
        /// <param name="strStart">开始ID</param>
        /// <param name="strNum">获取数量</param>
        /// <param name="blnHiddenIp">是否隐藏Ip</param>
        /// <param name="strReturnkey">返回键值</param>
        /// <returns></returns>
        public int GetCommentCount(string strIndexid)
        {

            // Counts the same audited recommendation rows as GetCommentList, without any extra
            // where.
            string strSql = "";
            string strIndexidSQL = "";
            foreach (string strItem in strIndexid.Split(','))
            {
                strIndexidSQL += TypeHelper.ParseInt(strItem) + ",";
            }
            strIndexidSQL = StringHelper.ClearLastChar(strIndexidSQL);
            //额外的栏目附加列表
            #region 组合Sql语句
            strSql = @"
                            select  count(0)
                            FROM
                            (
                            SELECT *
                              FROM [{0}_rec_Recom] , [{0}_rec_RecomContent]
                              where [{0}_rec_Recom].RecommendId=[{0}_rec_RecomContent].RecomId 
                                    and ContentId in ({1})
                                    and IsAudit='true'
                            ) 
                            i
                          ";
            strSql = string.Format(strSql, CMSConfig.prefixDB, strIndexidSQL);
            #endregion
            strSql = SqlWhereReplace(strSql);
            using (DataSet ds = BaseDAL.mICommonDAL.GetDataSet(strSql))
            {
                return TypeHelper.ParseInt(ds.Tables[0].Rows[0][0].ToString());
            }
        }
        #endregion

        #region 内容 列表
        #region 返回内容
        /// <summary>
        /// 获取指定内容
        /// </summary>
        /// <param name="strIndexids">内容ID多项用,隔开</param>
        /// <param name="blnDatatTable">是否返回一个数据表</param>
        /// <returns>返回单个或数据表</returns>
        public object GetContent(string strIndexids, bool blnCache, bool blnDatatTable, string strReturnkey)
        {
            // Fetches one or more content items with their extension columns through dynamic SQL,
            // rewrites image paths, and caches either a DataRow or a DataTable under a key built
            // from the raw id string.
            object cacheContent = null;
            if (TypeHelper.IsEmpty(strIndexids)) return new DataTable();
            string cacheKey = string.Format("Template_ContentInfo_IndexID_{0}", strIndexids);

            // A cache hit is reshaped to what the caller asked for: a table is built from a cached
            // row, the first row is taken from a cached non-empty table, and anything else is
            // returned as stored.
            if ((cacheContent = (object)BaseDAL.mICache.Read(cacheKey)) != null)
            {

                if (blnDatatTable && cacheContent is DataRow)
                {
                    DataRow dr = cacheContent as DataRow;
                    DataTable dt = dr.Table.Copy();
                    dt.ImportRow(dr);
                    return dt;
                }
                else if (!blnDatatTable && cacheContent is DataTable && (cacheContent as DataTable).Rows.Count > 0)
                {

                    return (cacheContent as DataTable).Rows[0];
                }
                return cacheContent;
            }



            string strWhere = " ";
            // Empty pieces are skipped and the rest parsed, so "5,,9" gives "where contentid in (
            // 5,9 )"; a single id uses "=".
            if (strIndexids.Contains(","))
            {
                foreach (string strindexid in strIndexids.Split(','))
                {
                    if (TypeHelper.IsEmpty(strindexid)) continue;
                    else strWhere += TypeHelper.ParseInt(strindexid) + ",";
                }
                if (strWhere.Length > 0)
                {
                    strWhere = string.Format(" where contentid  in ( {0} ) ", StringHelper.ClearLastChar(strWhere));
                }
                else return null;
            }
            else
                strWhere = string.Format(" where contentid  ={0} ", TypeHelper.ParseInt(strIndexids));
            string strSQL;
            // T-SQL batch: it reads the ExtendTableName of the first matching content row into
            // @tablename and, only when that is non-blank, EXECUTEs a select joining content with
            // that table on "<table>id". Every requested id is therefore read through the first
            // row's extension table.
            strSQL = @"DECLARE @tablename varchar(100)                             
select top 1 @tablename=ExtendTableName                      from {0}_content_Content                                     {1}                                                       
 if(len(@tablename)>0)                                      
EXECUTE(                                                    
  'select  {0}_content_Content.Contentid as IndexId , {0}_content_Content.* , '+@tablename+'.* '+'  {2}  from  {0}_content_Content , '+@tablename+' '
                +' {1}                                                      and {0}_content_Content.ExtendId='+@tablename+'.'+@tablename+'id '       )                                                    ";
            // Slot {2} adds the caller's columns after a comma plus mContentColumns; with no table
            // name found no result set comes back, which gives an empty table below.
            strSQL = string.Format(
                strSQL,
                CMSConfig.prefixDB,
                strWhere,
                (strReturnkey.Trim() == "" ? "" : "," + strReturnkey) + mContentColumns);

            using (DataSet ds = BaseDAL.mICommonDAL.GetDataSet(strSQL))
            {
                DataTable dt = null;
                if (ds.Tables.Count > 0)
                {
                    dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        // After the image fields, the main field's HTML is scanned for embedded
                        // image paths, which ConvertContentUrl turns into URLs.
                        string strFieldImageUrl = PSNSourceURlFilterForContent(dt);

                        if (!TypeHelper.IsEmpty(strFieldImageUrl))
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                dr[strFieldImageUrl] = ConvertContentUrl(dr[strFieldImageUrl].ToString());
                            }

                        }
                    }
                }
                else dt = new DataTable();


                // Cache shape: a table when asked for one; otherwise a new empty row for no
                // results, the whole table for several rows, or the single row.
                if (blnDatatTable) cacheContent = dt;
                else
                {
                    if (dt.Rows.Count <= 0)
                    {
                        cacheContent = dt.NewRow();
                    }
                    else
                    {
                        if (dt.Rows.Count > 1)
                        {
                            cacheContent = dt;

                        }
                        else
                            cacheContent = dt.Rows[0];
                    }
                }

                BaseDAL.mICache.Save(cacheKey, cacheContent, 300);
                return cacheContent;
            }
        }
        #endregion

        #region Image URL
        /// <summary>
        /// Finds "=" then a quote, optional spaces, a path starting with "/" and ending in one of
        /// the listed image extensions, then a quote; for src="/upload/a.jpg" the "file" group is
        /// "/upload/a.jpg".
        /// </summary>
        public const string strFindPic = @"[=][""'][\s]*(?<file>[/][\S]*[.]((png)|(bmp)|(jpg)|(jpeg)|(gif)|(psd)))[""']";

        /// <summary>
        /// 从 img中寻找 图片地址并进行相应替换
        /// </summary>
        /// <param name="strContent">文本</param>
        /// <returns></returns>
        public string ConvertContentUrl(string strContent)
        {
            // Collects each distinct image path once, lets ConvertToURLImagePath replace the
            // values it can convert, then replaces every path in the text; unconverted paths are
            // replaced by themselves.
            Dictionary<string, string> dicImageURL = new Dictionary<string, string>();

            MatchCollection matches = new Regex(strFindPic, RegexOptions.IgnoreCase | RegexOptions.Multiline).Matches(strContent);
            string strFileI = "";
            foreach (Match match in matches)
            {
                if (match.Success)
                {
                    if (!dicImageURL.Keys.Contains(strFileI = match.Groups["file"].Value.Trim()))
                    {
                        dicImageURL.Add(strFileI, strFileI);
                    }
                }
            }
            ConvertToURLImagePath(dicImageURL);
            foreach (string strItem in dicImageURL.Keys)
            {
                strContent = strContent.Replace(strItem, dicImageURL[strItem]);
            }
            return strContent;
        }

        #endregion
        public PSNInfo GetInfoByHttp(string strHttp)
        {
            // Delegates lookup of PSN settings by URL to PSNManage.
            PSNManage oPSNManage = new PSNManage();
            return oPSNManage.GetInfoByHttp(strHttp);
        }
        #endregion

        #region 分页搜索
        /// <summary>
        /// 按栏目分页搜索
        /// </summary>
        /// <param name="nodeid">栏目id</param>
        /// <param name="pageindex">当前页</param>
        /// <param name="panenum">每页个数</param>
        /// <param name="key">关键词，多个用空格隔开</param>
        /// <param name="columns">附加列</param>
        /// <param name="recordcount">输出：总个数</param>
        /// <returns></returns>
        public DataTable GetPageSearchList(int nodeid, int pageindex, int panenum, string key, string columns, out int recordcount)
        {
            // Paged keyword search over one node's model: searchable text fields build a LIKE
            // condition, and a T-SQL script returns one page of rows plus the total count as a
            // second result set.
            string strTitleColumn = "";
            string strContentColumn = "";
            string strSearchWhere = "";
            // Each quote becomes four because the key sits inside the literal that sets @Condition
            // and is then executed again as dynamic SQL: "O'Neil" reaches the final query as
            // "O'Neil".
            key = key.Replace("'", "''''");
            // Whitespace separates the keywords; every non-space run becomes one token.
            MatchCollection matchKeys = new Regex(@"[\S]+", RegexOptions.IgnoreCase).Matches(key);
            string[] arrKey = new string[matchKeys.Count];
            int intKeyIndex = 0;
            foreach (Match matchKey in matchKeys)
            {
                arrKey[intKeyIndex++] = matchKey.Value;
            }

            string strTableName = "";
            ModelFieldManage modelFieldManage = new ModelFieldManage();
            List<ModelFieldInfoWithTableName> modelFields = modelFieldManage.GetWithTableNameListByNodeId(nodeid);
            // When no model fields exist for the node, recordcount is 0 and the result is null.
            if (modelFields == null)
            {
                recordcount = 0;
                return null;
            }

            #region 组合关键词查询条件
            foreach (ModelFieldInfoWithTableName modelField in modelFields)
            {
                // The first field's table name is used for every column reference and for the join
                // in the script.
                if (strTableName == "")
                    strTableName = modelField.TableName;
                if (modelField.IsTitleField)
                    strTitleColumn = "  " + strTableName + "." + modelField.FieldName + " as Title";
                if (modelField.IsMainField)
                    strContentColumn = "  " + strTableName + "." + modelField.FieldName + " as Content";
                // Only fields flagged searchable and typed varchar or nvarchar take part in the
                // condition.
                if (modelField.IsSearch && (modelField.FieldTypeStr == "varchar" || modelField.FieldTypeStr == "nvarchar"))
                {
                    int intKeyCount = 0;
                    string strFieldWhere = "";
                    if (strSearchWhere == "")
                    {
                        // With several tokens each field matches the whole key or all of its first
                        // three tokens: "red car" gives "(T.f like '%red car%' or( T.f like
                        // '%red%' and T.f like '%car%'))". Doubled quotes in the pattern keep it
                        // valid inside the @Condition literal.
                        if (arrKey.Length > 1)
                        {
                            strFieldWhere = strFieldWhere + "   (" + strTableName + "." + modelField.FieldName + " like ''%" + key + "%'' ";
                            for (int intIndex = 0; intIndex < arrKey.Length; intIndex++)
                            {
                                if (arrKey[intIndex] != "")
                                {
                                    if (intKeyCount == 0)
                                        strFieldWhere += string.Format(" or( " + strTableName + "." + modelField.FieldName + " like ''%{0}%''", arrKey[intIndex]);
                                    if (intKeyCount > 0)
                                        strFieldWhere += string.Format(" and " + strTableName + "." + modelField.FieldName + " like ''%{0}%''", arrKey[intIndex]);
                                    intKeyCount++;
                                }
                                // Tokens after the third are ignored for the per-token part but
                                // still count through the whole-key LIKE.
                                if (intKeyCount >= 3) break;
                            }
                            if (intKeyCount > 0)
                                strSearchWhere = strFieldWhere + "))";
                        }
                        else
                        {
                            strSearchWhere = strSearchWhere + "  " + strTableName + "." + modelField.FieldName + " like ''%" + key + "%'' ";
                        }
                    }
                    else
                    {
                        // Later fields are joined with OR, so a row matches when any searchable
                        // field matches.
                        if (arrKey.Length > 1)
                        {
                            strFieldWhere = strFieldWhere + " OR  (" + strTableName + "." + modelField.FieldName + " like ''%" + key + "%'' ";
                            for (int intIndex = 0; intIndex < arrKey.Length; intIndex++)
                            {
                                if (arrKey[intIndex] != "")
                                {
                                    if (intKeyCount == 0)
                                        strFieldWhere += string.Format(" or( " + strTableName + "." + modelField.FieldName + " like ''%{0}%''", arrKey[intIndex]);
                                    if (intKeyCount > 0)
                                        strFieldWhere += string.Format(" and " + strTableName + "." + modelField.FieldName + " like ''%{0}%''", arrKey[intIndex]);
                                    intKeyCount++;
                                }
                                if (intKeyCount >= 3) break;
                            }
                            if (intKeyCount > 0)
                                strSearchWhere = strSearchWhere + strFieldWhere + "))";
                        }
                        else
                        {
                            strSearchWhere = strSearchWhere + " OR " + strTableName + "." + modelField.FieldName + " like ''%" + key + "%'' ";
                        }
                    }
                }
            }
            #endregion

            // The published filter is added on the content table, which the script joins as "b".
            strSearchWhere = " and (" + strSearchWhere + ") and b.PubStatus=1 ";
            recordcount = 0;

            #region 组合sql
            string strSQL = "";
            // Page bounds are FirstRow=(page-1)*size+1 and LastRow=(page-1)*size+size, so page 3
            // of 10 gives rows 21 to 30. sp_executesql fills @RecordCount, and rows are numbered
            // by b.AddTime desc because @SortField and @columns are set empty.
            strSQL = "  declare @columns nvarchar(100);\n\r set @columns='';\n\r   declare @Condition nvarchar(3000);  \n\r set @Condition=' "
                + strSearchWhere
                + "';           --查询条件 (即 where condition......) 不用加where关键字\n\r  declare @SortField nvarchar(100);\t\t       --排序的字段名 (即 order by column asc/desc)\n\r  set @SortField='';   declare @PageNumber int ; \n\r  set @PageNumber= "
                + pageindex
                + ";                        --当前页页码 (即Top currPage)\n\r  declare @PageSize int ; \n\r   set @PageSize="
                + panenum
                + ";                        --分页大小\n\r  declare @RecordCount int ;\t\t\t\t\t   --总记录数\n\r  -- 获得某一页的数据 --\n\r  set @Condition='1=1 '+ isnull(@Condition,'')\n\r  declare @SQLRecordCount nvarchar(4000)\n\r   declare @SQLTableView nvarchar(max)\n\r  declare @ResultSQL nvarchar(max)\n\r  declare @TableName nvarchar(500)--表\n\r  declare @ShowColumn nvarchar(1000)--列字段\n\r  set @TableName='\n\r  "
                + strTableName
                + "  \n\r  left join "
                + CMSConfig.prefixDB
                + "_content_Content  b\n\r  on "
                + strTableName
                + "."
                + strTableName
                + "id=b.ExtendId\n\r '\n\r   set @ShowColumn='\n\r  "
                + strTitleColumn
                + ","
                + strContentColumn
                + ",\n\r  b.nodeid ,b.URL,b.PubTime as PublishDate\n\r '\n\r  if(@columns!='') begin\n\r set @ShowColumn=@ShowColumn+','+@columns\n\r end\n\r \n\r Declare @FirstRow\tint  --记录开始位置\n\r Declare @LastRow\tint\t --记录结束位置\n\r \n\r SET @FirstRow\t= (@PageNumber - 1) * @PageSize + 1\n\r SET @LastRow\t= (@PageNumber - 1) * @PageSize + @PageSize\n\r set @SQLRecordCount='\n\r select @RecordCount=count(1)\n\r from '+@TableName+'\n\r where '+@Condition\n\r ----取得查询结果总数量-----\n\r exec sp_executesql @SQLRecordCount,N'@RecordCount int out ',@RecordCount out\n\r --select @RecordCount\n\r if(isnull(@SortField,'')='')\n\r begin\n\r\tset @SQLTableView='\n\r\tselect ROW_NUMBER()OVER(ORDER BY b.AddTime desc) as RowNumber,'+@ShowColumn+'\n\r\tfrom '+@TableName+' where '+@Condition\n\rend\n\r else begin \n\r\tset @SQLTableView='\n\r\tselect ROW_NUMBER()OVER(ORDER BY '+@SortField+') as RowNumber, '+@ShowColumn+'\n\r\tfrom '+@TableName+'  where '+@Condition\n\r end\n\r set @ResultSQL='select * from ('+@SQLTableView+') TableView where RowNumber BETWEEN '+cast(@FirstRow as nvarchar(50))+' AND '+cast(@LastRow as nvarchar(50))+' ORDER BY RowNumber ASC'\n\r execute (@ResultSQL)\n\r select  (@RecordCount)\n\r --print @SQLTableView\n\r";
            #endregion

            using (DataSet ds = BaseDAL.mICommonDAL.GetDataSet(strSQL))
            {
                // The second result set holds the total from "select (@RecordCount)"; the first is
                // the page.
                if (ds.Tables.Count > 0)
                    recordcount = Convert.ToInt32(ds.Tables[1].Rows[0][0]);
                return ds.Tables[0];
            }
        }

        /// <summary>
        /// 获取统计值
        /// </summary>
        /// <param name="strFunction">统计函数，如 count(0)</param>
        /// <param name="strNodeid">栏目id，多个用,隔开</param>
        /// <param name="strTableid">模型id，多个用,隔开</param>
        /// <param name="strWhere">追加where语句</param>
        /// <param name="strQuery">直接执行的sql语句</param>
        /// <returns></returns>
        public string GetCount(string strFunction, string strNodeid, string strTableid, string strWhere, string strQuery, bool blnCache, string strReturnkey)
        {
            // Returns the first cell of an aggregate such as count(0) over published content of
            // the given nodes, or of strQuery when that is given.
            string strSQL = "";
            if (TypeHelper.IsEmpty(strQuery))
            {
                string strNodeidSQL = "";
                string strTableidSQL = "";
                string strExtendTableName = "";
                if (TypeHelper.IsEmpty(strFunction)) return "";
                // A "c." prefix is removed from the aggregate, since the query uses full table
                // names.
                strFunction = strFunction.Replace("c.", "");

                strNodeidSQL = "";
                if (!TypeHelper.IsEmpty(strNodeid) && strNodeid.Split(',').Length > 0)
                {
                    // Node ids are parsed to integers and become an IN filter on nodeid.
                    foreach (string strItem in strNodeid.Split(','))
                    {
                        strNodeidSQL += TypeHelper.ParseInt(strItem) + ",";
                    }
                    if (strNodeidSQL.Length > 0)
                    {
                        strNodeidSQL = StringHelper.ClearLastChar(strNodeidSQL);
                        strNodeidSQL = string.Format(" and nodeid in ({0}) ", strNodeidSQL);
                    }
                }

                strTableidSQL = "";
                if (!TypeHelper.IsEmpty(strTableid) && strTableid.Split(',').Length > 0)
                {
                    // Model ids only narrow the node row used to find the extension table; they
                    // are not added to the final aggregate query.
                    foreach (string strItem in strTableid.Split(','))
                    {
                        strTableidSQL += TypeHelper.ParseInt(strItem) + ",";
                    }
                    if (strTableidSQL.Length > 0)
                    {
                        strTableidSQL = StringHelper.ClearLastChar(strTableidSQL);
                        strTableidSQL = string.Format(" and ModelId in ({0}) ", strTableidSQL);
                    }
                }

                // The top 1 node matching both filters decides the model, and that model's
                // TableName becomes the joined extension table.
                string strModelSQL = string.Format("SELECT top 1 [ModelId]  FROM {0}_node_Node where  1=1 {1} ", CMSConfig.prefixDB, strNodeidSQL + strTableidSQL);
                strModelSQL = string.Format(" SELECT [TableName] FROM [{0}_model_Model]  WHERE  ModelId in ({1}) ", CMSConfig.prefixDB, strModelSQL);
                using (DataSet dsExtendTableName = BaseDAL.mICommonDAL.GetDataSet(strModelSQL))
                {
                    if (dsExtendTableName.Tables[0].Rows.Count > 0) strExtendTableName = dsExtendTableName.Tables[0].Rows[0][0].ToString();
                    else return null;
                }

                strSQL = string.Format("select  {0} ", strFunction);
                strSQL += string.Format("from {0}_content_Content ,{1} ", CMSConfig.prefixDB, strExtendTableName);
                strSQL += string.Format("where 1=1 {0}  {1} and {2}_content_Content.ExtendId={3}.{3}id", strNodeidSQL, mSqlWhereForContent, CMSConfig.prefixDB, strExtendTableName);
            }
            else strSQL = strQuery;

            using (DataSet ds = BaseDAL.mICommonDAL.GetDataSet(strSQL))
            {
                // An empty result set gives "".
                return ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0][0].ToString() : "";
            }
        }
        #endregion


        #region 栏目
        /// <summary>
        /// Adds a "Navigation" column holding a DataTable to the row's table and fills it with the
        /// node path for this row; the table must not already have that column.
        /// </summary>
        static void getNodeParent(DataRow oSourceDt)
        {

            if (oSourceDt == null || !oSourceDt.Table.Columns.Contains("NodeId")) return;
            int Nodeid = 0;
            DataTable navigationTable = new DataTable();
            oSourceDt.Table.Columns.Add("Navigation", navigationTable.GetType());
            NodeManage m_NodeManage = new NodeManage();
            Nodeid = TypeHelper.ParseInt(oSourceDt["NodeId"].ToString());
            // Rows with no positive node id keep an empty Navigation value.
            if (Nodeid <= 0) return;
            DataTable oTable = new DataTable();
            oTable.Columns.Add("NodeID");
            oTable.Columns.Add("Name");
            oTable.Columns.Add("URL");

            getNodeParentLoop(oTable, Nodeid, m_NodeManage);
            oSourceDt["Navigation"] = oTable;

        }

        /// <summary>
        /// Table overload: one shared column, then one path table per row; the loop stops at the
        /// first row whose node id is not positive, so later rows get no path.
        /// </summary>
        static void getNodeParent(DataTable oSourceDt)
        {

            if (oSourceDt == null || oSourceDt.Rows.Count <= 0 || !oSourceDt.Columns.Contains("NodeId")) return;
            int Nodeid = 0;
            DataTable navigationTable = new DataTable();
            oSourceDt.Columns.Add("Navigation", navigationTable.GetType());
            NodeManage m_NodeManage = new NodeManage();
            foreach (DataRow oDataRow in oSourceDt.Rows)
            {
                Nodeid = TypeHelper.ParseInt(oDataRow["NodeId"].ToString());
                if (Nodeid <= 0) break;
                DataTable oTable = new DataTable();
                oTable.Columns.Add("NodeID");
                oTable.Columns.Add("Name");
                oTable.Columns.Add("URL");

                getNodeParentLoop(oTable, Nodeid, m_NodeManage);
                oDataRow["Navigation"] = oTable;
            }

        }

        /// <summary>
        /// Walks up through ParentId and inserts each node at position 0, so node 7 with parent 3
        /// and grandparent 1 gives rows 1, 3, 7, root first.
        /// </summary>
        static void getNodeParentLoop(DataTable oDt, int intNodeid, NodeManage m_NodeManage)
        {
            if (intNodeid > 0)
            {
                NodeInfo nodeInfo = m_NodeManage.GetInfoById(intNodeid);
                if (nodeInfo != null)
                {
                    DataRow dr = oDt.NewRow();
                    dr["NodeID"] = nodeInfo.NodeId;
                    dr["Name"] = nodeInfo.Name;
                    dr["URL"] = nodeInfo.Url;
                    oDt.Rows.InsertAt(dr, 0);
                    if (nodeInfo.ParentId > 0)
                    {
                        getNodeParentLoop(oDt, nodeInfo.ParentId, m_NodeManage);
                    }
                }
            }

        }




        /// <summary>
        /// Adds a column named indexForDT, moves it to ordinal 0 and fills it with 1..n, so three
        /// rows get 1, 2 and 3; null or empty tables are returned unchanged.
        /// </summary>
        public static DataTable addIndexForDT(DataTable oDataTable)
        {
            if (oDataTable == null || oDataTable.Rows.Count <= 0) return oDataTable;

            DataColumn x0 = oDataTable.Columns.Add("indexForDT", System.Type.GetType(" System.Int32")); // 给DataTable列名，类型
            x0.SetOrdinal(0);
            for (int a = 0; a < oDataTable.Rows.Count; a++)
            {
                oDataTable.Rows[a][0] = a + 1;
            }
            return oDataTable;
        }


        /// <summary>
        /// 指定栏目
        /// </summary>
        /// <param name="blnNodeguid">是否为栏目别名</param>
        /// <param name="strNodeguid">栏目id</param>
        /// <param name="blnCache">是否使用缓存</param>
        /// <param name="strReturnkey">指定返回字段，返回字段，逗号隔开，默认返回全部字段</param>
        /// <returns></returns>
        public DataRow GetNodeInfo(bool blnNodeguid, string strNodeguid, bool blnCache, string strReturnkey)
        {
            // Separate key prefixes keep lookups by keyword and by id from colliding, for example
            // keyword "news" and id "news".
            string cacheKey = string.Format
                    (blnNodeguid ?
                            "Template_NodeInfo_GuidID_{0}"
                            : "Template_NodeInfo_ID_{0}",
                            strNodeguid
                    );
            object cacheContent = null;



            if ((cacheContent = BaseDAL.mICache.Read(cacheKey)) != null)
            {

                // A cache hit is returned as stored, including a row that already carries its
                // Navigation table.
                return cacheContent as DataRow;
            }

            string strWhere = "";
            strWhere = "";
            if (blnNodeguid)
            {
                // Keyword lookups strip single quotes; id lookups parse the value, so a
                // non-numeric id becomes TypeHelper.ParseInt's result.
                strWhere = string.Format(" and [KeyWord] ='{0}' ", strNodeguid.Replace("'", ""));
            }
            else
            {
                strWhere += TypeHelper.ParseInt(strNodeguid.Replace("\"", ""));
                strWhere = string.Format(" and nodeid ={0}", strWhere);
            }


            string strSQL;
            // Returns fixed aliases such as NodeGUID, TableID and parentNodeID; a non-empty
            // strReturnkey adds columns in front, joined with a trailing comma.
            strSQL = @"       select           {0}                                   
                       [KeyWord] as  NodeGUID                
                       ,NodeID                                
                       ,[ModelId] as TableID                 
                       ,[Name] as NodeName                   
                       ,[Name] as Name                       
                       ,[Url] as  NodeURL                    
                       ,[Url]                                
                       ,[ParentId] as parentNodeID           
        from {1}_node_Node                                   
        where 1=1 {2}                                        ";

            strSQL = string.Format(
                strSQL,
                (strReturnkey.Trim() == ""
                    ? ""
                    : strReturnkey + ",")
                , CMSConfig.prefixDB
                , strWhere);
            // The whole statement is lowercased here, keyword literal included.
            strSQL = SqlWhereReplace(strSQL);

            using (DataSet ds = BaseDAL.mICommonDAL.GetDataSet(strSQL))
            {
                if (ds.Tables[0].Rows.Count > 0)
                    cacheContent = ds.Tables[0].Rows[0];
                else
                    cacheContent = null;
                // The navigation path is attached before caching, and a missing node is cached as
                // null too.
                if (cacheContent != null && (DataRow)cacheContent != null)
                    getNodeParent((DataRow)cacheContent);


                BaseDAL.mICache.Save(cacheKey, (object)cacheContent, 300);
                return (DataRow)cacheContent;
            }
        }

        /// <summary>
        /// 获取栏目列表
        /// </summary>
        /// <param name="blnNodeguid">是否是节点key还是id,true表示sNodeguid是NodeKey,false表示是NodeId</param>
        /// <param name="sNodeguid">查询的</param>
        /// <param name="sOrderby"></param>
        /// <param name="blnCache"></param>
        /// <returns></returns>
        public DataTable GetNodeListBySub(bool blnNodeguid, string strNodeguid, string strOrderby, string strIgnore, bool blnCache, string strReturnkey)
        {
            // Returns the node trees under the given nodes: keywords are first resolved to node
            // ids, and one resulting id is expanded with GetNodeListTree, while several ids are
            // listed as they are.
            string strWhere = "";
            string strSQL = "";
            strWhere = "";
            if (blnNodeguid)
            {
                foreach (string strItem in strNodeguid.Split(','))
                {
                    strWhere += "'" + strItem.Replace("'", "").Trim() + "',";
                }
                if (strWhere.Length > 0) strWhere = StringHelper.ClearLastChar(strWhere);
                strWhere = string.Format(" and [KeyWord] in ({0}) ", strWhere);
                // Keywords are quoted with single quotes removed and resolved to node ids in a
                // separate query.
                using (DataSet ds = BaseDAL.mICommonDAL.GetDataSet(string.Format(
                    @"SELECT NodeId  FROM {0}_node_Node where  1=1 {1} ",
                    CMSConfig.prefixDB,
                    strWhere)))
                {
                    strNodeguid = "";
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        strNodeguid += dr[0].ToString() + ",";
                    }
                    strNodeguid = StringHelper.ClearLastChar(strNodeguid);
                    strWhere = string.Format(" and nodeid in ({0}) ", strNodeguid);



                }
            }
            else
            {
                foreach (string strItem in strNodeguid.Split(','))
                {
                    strWhere += TypeHelper.ParseInt(strItem) + ",";
                }
                if (strWhere.Length > 0) strWhere = StringHelper.ClearLastChar(strWhere);
                strWhere = string.Format(" and nodeid in ({0}) ", strWhere);


            }
            // When one id remains, the filter is rebuilt from GetNodeListTree with an empty filter
            // argument, listing every node it returns.
            if (!strNodeguid.Contains(","))
            {
                strWhere = "";
                List<NodeInfoWithLevel> modelNodes = (new NodeManage()).GetNodeListTree
                    (TypeHelper.ParseInt(strNodeguid), 0, "", true);
                foreach (NodeInfoWithLevel node in modelNodes)
                {
                    strWhere += node.NodeId.ToString() + ",";
                }
                if (strWhere.Length > 0) strWhere = StringHelper.ClearLastChar(strWhere);
                strWhere = string.Format(" and NodeId in ({0}) ", strWhere);



            }



            #region 组合Sql语句
            strSQL = @"       select           {0}                                   
                       [KeyWord] as  NodeGUID                
                       ,NodeID                                
                       ,[ModelId] as TableID                 
                       ,[Name] as NodeName                   
                       ,[Name] as Name                       
                       ,[Url] as  NodeURL                    
                       ,[Url]                                
                       ,[ParentId] as parentNodeID           
        from {1}_node_Node                                   
        where 1=1 {2}                                        " + mSqlWhereForNode;
            // mSqlWhereForNode is appended after the where, so the ContentPubTypeId filter applies
            // to every node returned.
            strSQL = string.Format(strSQL, strReturnkey.Trim() == "" ? "" : strReturnkey + ",", CMSConfig.prefixDB, strWhere);
            #endregion
            strSQL = SqlWhereReplace(strSQL);
            using (DataSet ds = BaseDAL.mICommonDAL.GetDataSet(strSQL))
            {
                return ds.Tables[0];
            }

        }

        /// <summary>
        /// 获取栏目兄弟栏目列表（包含本身）
        /// </summary>
        /// <param name="sNodeguid"></param>
        /// <param name="blnNodeguid"></param>
        /// <param name="returnfield"></param>
        /// <returns></returns>
        public DataTable GetNodeListBySet(bool blnNodeguid, string strNodeguid, string strOrderby, string strIgnore, bool blnCache, string strReturnkey)
        {
            // Returns the listed nodes themselves: keywords are resolved through a subquery, ids
            // through an IN list, and mSqlWhereForNode filters the result.
            string strWhere = "";

            if (blnNodeguid)
            {
                foreach (string strItem in strNodeguid.Split(','))
                {
                    strWhere += "'" + strItem.Replace("'", "").Trim() + "',";
                }
                if (strWhere.Length > 0) strWhere = StringHelper.ClearLastChar(strWhere);
                strWhere = string.Format(" and [KeyWord] in ({0}) ", strWhere);
                strWhere = string.Format(@" ( SELECT NodeId FROM {0}_node_Node where  1=1 {1} ) ", CMSConfig.prefixDB, strWhere);
                strWhere = string.Format(" and nodeid in ({0}) ", strWhere);
            }
            else
            {
                foreach (string strItem in strNodeguid.Split(','))
                {
                    strWhere += TypeHelper.ParseInt(strItem) + ",";
                }
                if (strWhere.Length > 0) strWhere = StringHelper.ClearLastChar(strWhere);
                strWhere = string.Format(" and nodeid in ({0}) ", strWhere);

            }
            string strSQL = "";
            #region 组合Sql语句
            strSQL = @"       select           {0}                                   
                       [KeyWord] as  NodeGUID                
                       ,NodeID                                
                       ,[ModelId] as TableID                 
                       ,[Name] as NodeName                   
                       ,[Name] as Name                       
                       ,[Url] as  NodeURL                    
                       ,[Url]                                
                       ,[ParentId] as parentNodeID           
        from {1}_node_Node                                   
        where 1=1 {2}                                        " + mSqlWhereForNode;
            strSQL = string.Format(strSQL, strReturnkey.Trim() == "" ? "" : strReturnkey + ",", CMSConfig.prefixDB, strWhere);
            #endregion
            strSQL = SqlWhereReplace(strSQL);
            using (DataSet ds = BaseDAL.mICommonDAL.GetDataSet(strSQL))
            {
                return ds.Tables[0];
            }
        }

        /// <summary>
        /// 获取栏目兄弟栏目列表（包含本身）
        /// </summary>
        /// <param name="sNodeguid"></param>
        /// <param name="blnNodeguid"></param>
        /// <param name="returnfield"></param>
        /// <returns></returns>
        public DataTable GetNodeListByParent(bool blnNodeguid, string strNodeguid, string strOrderby, string strIgnore, bool blnCache, string strReturnkey)
        {
            // Returns the parents of the given nodes: the filter selects nodes whose id is the
            // ParentId of any listed node.
            string strWhere = "";

            if (blnNodeguid)
            {
                foreach (string strItem in strNodeguid.Split(','))
                {
                    strWhere += "'" + strItem.Replace("'", "").Trim() + "',";
                }
                if (strWhere.Length > 0) strWhere = StringHelper.ClearLastChar(strWhere);
                strWhere = string.Format(" and [KeyWord] in ({0}) ", strWhere);
                strWhere = string.Format(@" ( SELECT [ParentId] FROM {0}_node_Node where  1=1 {1} ) ", CMSConfig.prefixDB, strWhere);
                strWhere = string.Format(" and nodeid in ({0}) ", strWhere);
            }
            else
            {
                foreach (string strItem in strNodeguid.Split(','))
                {
                    strWhere += TypeHelper.ParseInt(strItem) + ",";
                }
                if (strWhere.Length > 0) strWhere = StringHelper.ClearLastChar(strWhere);
                strWhere = string.Format(" and nodeid in ({0}) ", strWhere);
                strWhere = string.Format(@" ( SELECT [ParentId] FROM {0}_node_Node where  1=1 {1} ) ", CMSConfig.prefixDB, strWhere);
                strWhere = string.Format(" and nodeid in ({0}) ", strWhere);
            }
            string strSQL = "";
            #region 组合Sql语句
            strSQL = @"       select           {0}                                   
                       [KeyWord] as  NodeGUID                
                       ,NodeID                                
                       ,[ModelId] as TableID                 
                       ,[Name] as NodeName                   
                       ,[Name] as Name                       
                       ,[Url] as  NodeURL                    
                       ,[Url]                                
                       ,[ParentId] as parentNodeID           
        from {1}_node_Node                                   
        where 1=1 {2}                                        " + mSqlWhereForNode;
            strSQL = string.Format(strSQL, strReturnkey.Trim() == "" ? "" : strReturnkey + ",", CMSConfig.prefixDB, strWhere);
            #endregion
            strSQL = SqlWhereReplace(strSQL);
            using (DataSet ds = BaseDAL.mICommonDAL.GetDataSet(strSQL))
            {
                return ds.Tables[0];
            }
        }



        /// <summary>
        /// 获取栏目兄弟栏目列表（包含本身）
        /// </summary>
        /// <param name="sNodeguid"></param>
        /// <param name="blnNodeguid"></param>
        /// <param name="returnfield"></param>
        /// <returns></returns>
        public DataTable GetNodeListByBrother(bool blnNodeguid, string strNodeguid, string strOrderby, string strIgnore, bool blnCache, string strReturnkey)
        {
            // Returns every child of the given nodes' parents, so the listed nodes themselves are
            // included when they pass mSqlWhereForNode.
            string strWhere = "";

            if (blnNodeguid)
            {
                foreach (string strItem in strNodeguid.Split(','))
                {
                    strWhere += "'" + strItem.Replace("'", "").Trim() + "',";
                }
                if (strWhere.Length > 0) strWhere = StringHelper.ClearLastChar(strWhere);
                strWhere = string.Format(" and [KeyWord] in ({0}) ", strWhere);
                strWhere = string.Format(@" ( SELECT [ParentId] FROM {0}_node_Node where  1=1 {1} ) ", CMSConfig.prefixDB, strWhere);
                strWhere = string.Format(" and ParentId in ({0}) ", strWhere);
            }
            else
            {
                foreach (string strItem in strNodeguid.Split(','))
                {
                    strWhere += TypeHelper.ParseInt(strItem) + ",";
                }
                if (strWhere.Length > 0) strWhere = StringHelper.ClearLastChar(strWhere);
                strWhere = string.Format(" and nodeid in ({0}) ", strWhere);
                strWhere = string.Format(@" ( SELECT [ParentId] FROM {0}_node_Node where  1=1 {1} ) ", CMSConfig.prefixDB, strWhere);
                strWhere = string.Format(" and ParentId in ({0}) ", strWhere);
            }
            string strSQL = "";
            #region 组合Sql语句
            strSQL = @"       select           {0}                                   
                       [KeyWord] as  NodeGUID                
                       ,NodeID                                
                       ,[ModelId] as TableID                 
                       ,[Name] as NodeName                   
                       ,[Name] as Name                       
                       ,[Url] as  NodeURL                    
                       ,[Url]                                
                       ,[ParentId] as parentNodeID           
        from {1}_node_Node                                   
        where 1=1 {2}                                        " + mSqlWhereForNode;
            strSQL = string.Format(strSQL, strReturnkey.Trim() == "" ? "" : strReturnkey + ",", CMSConfig.prefixDB, strWhere);
            #endregion
            strSQL = SqlWhereReplace(strSQL);
            using (DataSet ds = BaseDAL.mICommonDAL.GetDataSet(strSQL))
            {
                return ds.Tables[0];
            }

        }

        /// <summary>
        /// 获取栏目下属栏目列表
        /// </summary>
        /// <param name="blnNodeguid">是否是节点key还是id,true表示sNodeguid是NodeKey,false表示是NodeId</param>
        /// <param name="sNodeguid">父栏目</param>
        /// <param name="sOrderby"></param>
        /// <param name="blnCache"></param>
        /// <returns></returns>
        public DataTable GetNodeListBySon(bool blnNodeguid, string strNodeguid, string strOrderby, string strIgnore, bool blnCache, string strReturnkey)
        {
            // Delegates directly to GetNodeListBySub with the same arguments.
            return GetNodeListBySub(blnNodeguid, strNodeguid, strOrderby, strIgnore, blnCache, strReturnkey);
        }
        #endregion


        #region 内容列表
        /// <summary>
        /// 获取列表（父栏目对象）
        /// </summary>
        /// <param name="strNum">调用数值 0表示整个列表</param>
        /// <param name="strWhere">追加where语句</param>
        /// <param name="strOrderby">排序方式</param>
        /// <param name="strIgnore">忽略的内容id</param>
        /// <param name="strRetuenkey">返回键值</param>
        /// <param name="strField">筛选字段</param>
        /// <param name="strNodeids">Nodeids以“，”分开</param>
        /// <returns></returns>
        public DataTable GetListByNodeids(string strNodeids, string strNum, string strOrderby, string strWhere, string strIgnore, bool blnCache, string strReturnkey, bool blnSubNodeid)
        {
            // Builds a node-based content list with the same steps as GetSearchListWithNodeId but
            // no keyword clause: cache check, template choice, optional IndexFlag paging, node
            // filter, extension table, top, where, ignore, order, run, image rewrite, cache.
            string cacheKey = "Template_List_Info_{0}_{1}_{2}_{3}_{4}_{5}_{6}";
            // Every argument except blnCache is part of the key.
            cacheKey = string.Format(cacheKey, strNodeids, strNum, strOrderby, strWhere, strIgnore, strReturnkey, blnSubNodeid);

            DataTable dtList = (DataTable)BaseDAL.mICache.Read(cacheKey);
            if (dtList == null)
            {
                string strSQLExec;
                strSQLExec = GetListBaseSQL;
                if (!TypeHelper.IsEmpty(strReturnkey))
                {
                    strSQLExec = GetListBaseSQLWithNuColum.Replace("$Column$", strReturnkey);
                }

                if ((strNum.Contains(",") && strNum.Split(',').Length == 2))
                {

                    // "21,10" gives " IndexFlag >=  21 AND  IndexFlag <= 30"; int.Parse throws on
                    // non-numeric parts.
                    string strBetween =
                        " IndexFlag >=  " + strNum.Split(',')[0]
                        + " AND  IndexFlag <= "
                        + (int.Parse(strNum.Split(',')[1])
                           + int.Parse(strNum.Split(',')[0])
                           - 1);
                    strWhere = TypeHelper.IsEmpty(strWhere) ? strBetween : strWhere + " and " + strBetween;
                }

                //分页数据要准备的数据
                bool blnGetDataAndTotal = false;

                string strOrderbySQL = "";
                string sqlExecCondition = "";
                // Any indexflag condition switches to the pager wrapper, and a matched range moves
                // from strWhere to the outer condition.
                if (strWhere.ToLower().Contains("indexflag"))
                {
                    blnGetDataAndTotal = true;
                    Regex regTemp = new Regex(@"indexflag[\s]*[>][=]*[\s]*[\d]+[\s]*and[\s]*indexflag[\s]*[<][=]*[\s]*[\d]+", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                    Match m = regTemp.Match(strWhere.ToLower());
                    if (m.Success)
                    {
                        strWhere = strWhere.ToLower().Replace(m.Value, " 1=1 ");
                        sqlExecCondition = " and " + m.Value;

                    }

                }


                //制定调用的nodeid
                string strNodeidWhere = "";
                if (strNodeids.Contains(","))
                {
                    foreach (string strNodeid in strNodeids.Split(','))
                    {
                        strNodeidWhere += TypeHelper.ParseInt(strNodeid) + ",";
                    }
                    if (strNodeidWhere.Length > 0)
                        strNodeidWhere = StringHelper.ClearLastChar(strNodeidWhere);
                    strSQLExec += string.Format(" AND ContentTable.NodeId in ({0}) ", strNodeidWhere);
                }
                else
                {
                    // Single id with expansion lists the GetNodeListTree ids and then the root id
                    // itself.
                    if (blnSubNodeid)//是否获取子栏目
                    {
                        strNodeidWhere = "";
                        List<NodeInfoWithLevel> modelNodes = (new NodeManage()).GetNodeListTree
                            (TypeHelper.ParseInt(strNodeids), 1, mSqlWhereForNode, true);
                        foreach (NodeInfoWithLevel node in modelNodes)
                        {
                            strNodeidWhere += node.NodeId.ToString() + ",";
                        }
                        if (strNodeidWhere.Length > 0)
                        {
                            strNodeidWhere += TypeHelper.ParseInt(strNodeids);
                        }
                        else
                        {
                            strNodeidWhere = TypeHelper.ParseInt(strNodeids).ToString();
                        }
                        strSQLExec += string.Format(" AND ContentTable.NodeId in ({0}) ", strNodeidWhere);
                    }
                    else
                    {
                        strSQLExec += string.Format(" AND ContentTable.NodeId ={0} ", TypeHelper.ParseInt(strNodeids));
                    }
                }

                #region 获取扩充表名
                string extTableName = "";

                // One extension table, from the first model row of the given nodes, serves all
                // listed nodes.
                extTableName = GetExtendTableName(strNodeids);
                strSQLExec = strSQLExec.Replace("$ExtTable$", extTableName);

                #endregion

                #region 该调用个数
                string strTopSQL = "";


                int intnum = TypeHelper.ParseInt(strNum);
                strTopSQL = intnum == 0 ? " " : " top  " + intnum + " ";

                strSQLExec = strSQLExec.Replace("$Top$", strTopSQL);
                #endregion

                #region 是否添加条件
                // The caller's where is joined with " and ", so it must not start with "and".
                strSQLExec += TypeHelper.IsEmpty(strWhere) ? " " : " and  " + strWhere;

                #endregion

                #region   忽略项
                //忽略项
                string strIgnoreSQL = "";

                if (!TypeHelper.IsEmpty(strIgnore))
                {
                    foreach (string strContentid in strIgnore.Split(','))
                    {
                        strIgnoreSQL += TypeHelper.ParseInt(strContentid) + ",";
                    }
                    if (strIgnoreSQL.Length > 0)
                    {
                        strIgnoreSQL = StringHelper.ClearLastChar(strIgnoreSQL);
                        strSQLExec += "  and ContentId not in ( " + strIgnoreSQL + " )";
                    }
                }
                #endregion
                #region 排序
                // In paging mode the order goes into the OVER clause instead of the end of the
                // query.
                if (!blnGetDataAndTotal)
                    strSQLExec += TypeHelper.IsEmpty(strOrderby) ? " order by  ContentId desc " : " order by  " + strOrderby;
                else
                {
                    strOrderbySQL = TypeHelper.IsEmpty(strOrderby) ? " order by  ContentId desc " : " order by  " + strOrderby;

                }
                #endregion

                string strSQLPager = strSQLExec;
                if (blnGetDataAndTotal)
                {
                    strSQLPager = GetListPagerSQL;
                    strSQLPager = strSQLPager.Replace("$SQLEXEC$", strSQLExec);
                    strSQLPager = strSQLPager.Replace("$ORDERBY$", strOrderbySQL);
                    strSQLPager = strSQLPager.Replace("$WHERE$", sqlExecCondition);
                }

                strSQLPager = SqlWhereReplace(strSQLPager);

                using (DataSet ds = BaseDAL.mICommonDAL.GetDataSet(strSQLPager))
                {
                    dtList = ds.Tables[0];
                    // Image paths are rewritten before the table is cached.
                    PSNSourceURlFilter(dtList);
                    BaseDAL.mICache.Save(cacheKey, dtList, 180);
                    return dtList;

                }

            }
            else return dtList;
        }

        /// <summary>
        /// 获取列表总个数（父栏目对象）
        /// </summary>
        /// <param name="strNum">调用数值 0表示整个列表</param>
        /// <param name="strWhere">追加where语句</param>
        /// <param name="strOrderby">排序方式</param>
        /// <param name="strIgnore">忽略的内容id</param>
        /// <param name="strRetuenkey">返回键值</param>
        /// <returns></returns>
        public int GetListByNodeids(string strNodeids, string strWhere, string strIgnore, bool blnCache, bool blnSubNodeid)
        {
            // Count for GetListByNodeids keyed by node ids, where and ignore list; it uses the
            // unaliased count template and no paging.
            string cacheKey = string.Format("Template_List_Count_{0}_{1}_{2}", strNodeids, strWhere, strIgnore);
            string cacheValue = null;
            // The cached value is read as a string; when that gives null the count query runs.
            if ((cacheValue = BaseDAL.mICache.Read(cacheKey) as string) == null)
            {
                string strSQLExec;
                strSQLExec = GetListTotalCount;


                #region 获取扩充表名
                string extTableName = "";

                // The extension table is substituted before node filters are added because the
                // count template joins it directly.
                extTableName = GetExtendTableName(strNodeids);
                strSQLExec = strSQLExec.Replace("$ExtTable$", extTableName);

                #endregion

                //制定调用的nodeid
                string strNodeidWhere = "";
                if (strNodeids.Contains(","))
                {
                    foreach (string strNodeid in strNodeids.Split(','))
                    {
                        strNodeidWhere += TypeHelper.ParseInt(strNodeid) + ",";
                    }
                    if (strNodeidWhere.Length > 0)
                        strNodeidWhere = StringHelper.ClearLastChar(strNodeidWhere);
                    strSQLExec += string.Format(" AND NodeId in ({0}) ", strNodeidWhere);

                }
                else
                {
                    // Child expansion passes 0 as the second GetNodeListTree argument, and the
                    // root id is appended to the list.
                    if (blnSubNodeid)
                    {
                        strNodeidWhere = "";
                        List<NodeInfoWithLevel> modelNodes = (new NodeManage()).GetNodeListTree
                            (TypeHelper.ParseInt(strNodeids), 0, mSqlWhereForNode, true);
                        foreach (NodeInfoWithLevel node in modelNodes)
                        {
                            strNodeidWhere += node.NodeId.ToString() + ",";
                        }
                        if (strNodeidWhere.Length > 0)
                        {
                            strNodeidWhere += TypeHelper.ParseInt(strNodeids);
                            strSQLExec += string.Format(" AND NodeId in ({0}) ", strNodeidWhere);
                        }
                        else
                        {
                            strNodeidWhere = TypeHelper.ParseInt(strNodeids).ToString();
                            strSQLExec += string.Format(" AND NodeId in ({0}) ", strNodeidWhere);
                        }
                    }
                    else
                    {
                        strSQLExec += string.Format(" AND NodeId ={0} ", TypeHelper.ParseInt(strNodeids));
                    }

                }



                #region 是否添加条件
                // The where is appended with " and " in front, so it must not start with "and".
                strSQLExec += "  " + (TypeHelper.IsEmpty(strWhere) ? " " : " and  " + strWhere);

                #endregion


                #region  忽略项
                //忽略项
                string strIgnoreSQL = "";

                if (!TypeHelper.IsEmpty(strIgnore))
                {
                    foreach (string strContentid in strIgnore.Split(','))
                    {
                        strIgnoreSQL += TypeHelper.ParseInt(strContentid) + ",";
                    }
                    if (strIgnoreSQL.Length > 0)
                    {
                        strIgnoreSQL = StringHelper.ClearLastChar(strIgnoreSQL);
                        strSQLExec += "  and ContentId not in ( " + strIgnoreSQL + " )";
                    }
                }
                strSQLExec = SqlWhereReplace(strSQLExec);
                using (DataSet ds = BaseDAL.mICommonDAL.GetDataSet(strSQLExec))
                {
                    cacheValue = ds.Tables[0].Rows[0][0].ToString();
                    int _count = TypeHelper.ParseInt(cacheValue);
                    BaseDAL.mICache.Save(cacheKey, _count, 180);
                    return _count;
                }
                #endregion

            }
            else return TypeHelper.ParseInt(cacheValue);

        }


        /// <summary>
        /// 获取列表（extendTableid直接执行sql）
        /// </summary>
        /// <param name="strIndexids">内容ID多项用,隔开，升序排列</param>
        /// <param name="strTableId">模型id</param>
        /// <param name="strNum">调用的个数,0代表全部</param>
        /// <param name="strOrderby">排序：字段+asc/desc</param>
        /// <param name="strWhere">附加条件 语句,格式： and a.name like '%aa%'</param>
        /// <returns>数据表</returns>
        public DataTable GetListByTableId
            (string strTableId, string strNum, string strOrderby,
            string strWhere, string strIgnore, bool blnCache, string strReturnkey)
        {
            // Lists content of one model through its extension table, using its own SqlDatabase;
            // lookup failures return null, while query failures are rethrown.
            DataSet ds = new DataSet();
            SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = null;


            string strExtendTableName = "";
            string strTopSQL = "";
            string strOrderbySQL = "";
            string strSQLWhere = "";
            string strIgnoreSQL = "";
            string strReturnkeySQL = " *  ";
            string strSQL = "";
            int intModelID = 0;

            Int32.TryParse(strTableId, out intModelID);
            // Only a zero parse result returns null here; negative ids still go on to the lookup
            // query.
            if (intModelID == 0) return null;
            cmd = database.GetSqlStringCommand(string.Format(" SELECT top 1 [TableName]  FROM {0}_model_Model where  1=1 and  [ModelId]={1} "
                    , CMSConfig.prefixDB
                    , intModelID));
            try
            {
                using (ds = database.ExecuteDataSet(cmd))
                {
                    if (ds.Tables[0].Rows.Count > 0) strExtendTableName = ds.Tables[0].Rows[0][0].ToString();
                    else return null;
                }
            }
            catch (Exception)
            {
                return null;
            }

            #region 条件sql sq
            int intnum = TypeHelper.ParseInt(strNum);

            // "page" in strNum drops the top clause, leaving paging to the caller's where.
            if (strNum.Contains("page")) intnum = 0;

            strTopSQL = intnum == 0 ? " " : " top  " + intnum + " ";


            // The where and ignore clauses go through SqlFormat, which applies them outside the
            // derived table "i" after "i." prefixes are removed.
            strSQLWhere = "  " + (TypeHelper.IsEmpty(strWhere) ? " " : " and  " + strWhere);
            strOrderbySQL = TypeHelper.IsEmpty(strOrderby) ? " order by  i.ContentId desc " : " order by  " + strOrderby;


            strIgnoreSQL = "";
            // Splitting "" still yields one item, so a "not in" clause is always added.
            foreach (string strContentid in strIgnore.Split(','))
            {
                strIgnoreSQL += TypeHelper.ParseInt(strContentid) + ",";
            }
            if (strIgnoreSQL.Length > 0)
            {
                strIgnoreSQL = StringHelper.ClearLastChar(strIgnoreSQL);
                strSQLWhere = strSQLWhere + "  and i.ContentId not in ( " + strIgnoreSQL + " )";
            }
            strReturnkeySQL = TypeHelper.IsEmpty(strReturnkey) ? strReturnkeySQL : strReturnkey;
            #endregion

            #region 组合sql
            // Slots: {0} top, {1} outer columns, {2} order for IndexFlag, {3} prefix, {4}
            // extension table, {5} mContentColumns; the inner select also returns the node name as
            // "nodename".
            strSQL = @"       select {0} row_number() OVER ( {2}  ) AS IndexFlag  ,{1} 
      from                                                   
      (                                                      
        select  NodeTable.name as nodename ,    {3}_content_Content.*   {5} ,                
                {4}.*                                        
        from {3}_content_Content ,{3}_node_Node  NodeTable, {4}                       
        where 1=1                                            " + mSqlWhereForContent + @"         and  {3}_content_Content.nodeid=NodeTable.nodeid  and {3}_content_Content.ExtendId={4}.{4}id         
        )  i    where 1=1                                    ";
            strSQL = string.Format(strSQL, strTopSQL, strReturnkeySQL, strOrderbySQL, CMSConfig.prefixDB, strExtendTableName.Trim(), mContentColumns);
            // For strNum "5" the "top  5" moves to SqlFormat's outer select, so the where filters
            // first and five rows come back.
            SqlFormat(ref strSQL, strSQLWhere.Replace("i.", ""));

            cmd = database.GetSqlStringCommand(SqlWhereReplace(strSQL));
            #endregion
            try
            {
                using (ds = database.ExecuteDataSet(cmd))
                {
                    DataTable dt = ds.Tables[0];
                    PSNSourceURlFilter(dt);
                    return dt;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
        }

        /// <summary>
        /// 获取列表总数（extendTableid直接执行sql）
        /// </summary>
        /// <param name="strTableId">模型id</param>
        /// <param name="strWhere">附加条件 语句,格式： and a.name like '%aa%'</param>
        /// <returns>总个数</returns>
        public int GetListByTableId(string strTableId, string strWhere, string strIgnore, bool blnCache)
        {
            // Counts published content rows with the caller's where and ignore list, reading only
            // the content table, so the where can name content columns only.
            DataSet ds = new DataSet();
            SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = null;

            string strSQLWhere = "";
            string strIgnoreSQL = "";
            string strSQL = "";

            #region 条件sql sq
            // The where gets " and " in front, so it must not begin with "and".
            strSQLWhere = "  " + (TypeHelper.IsEmpty(strWhere) ? " " : " and  " + strWhere);
            strIgnoreSQL = "";
            foreach (string strContentid in strIgnore.Split(','))
            {
                strIgnoreSQL += TypeHelper.ParseInt(strContentid) + ",";
            }
            if (strIgnoreSQL.Length > 0)
            {
                strIgnoreSQL = StringHelper.ClearLastChar(strIgnoreSQL);
                strSQLWhere = strSQLWhere + "  and ContentId not in ( " + strIgnoreSQL + " )";
            }


            strSQL = @"   select  count(0)                         
                                     from {0}_content_Content                             
                                     where 1=1       {1} {2}        
                                ";

            strSQL = string.Format(strSQL, CMSConfig.prefixDB, strSQLWhere, mSqlWhereForContent);
            #endregion

            cmd = database.GetSqlStringCommand(SqlWhereReplace(strSQL));
            try
            {
                using (ds = database.ExecuteDataSet(cmd))
                {
                    // count(0) always yields one row, parsed back to an int.
                    return TypeHelper.ParseInt(ds.Tables[0].Rows[0][0].ToString());
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
        }


        /// <summary>
        /// 获取列表（extendTableid直接执行sql）
        /// </summary>
        /// <param name="strIndexids">内容ID多项用,隔开，升序排列</param>
        /// <param name="strTableId">模型id</param>
        /// <param name="strNum">调用的个数,0代表全部</param>
        /// <param name="strOrderby">排序：字段+asc/desc</param>
        /// <param name="strWhere">附加条件 语句,格式： and a.name like '%aa%'</param>
        /// <returns>数据表</returns>
        public DataTable GetListByNodeGuid(string strNodeGuid, string strNum, string strOrderby, string strWhere, string strIgnore, bool blnCache, string strReturnkey)
        {
            // Lists content of nodes chosen by keyword, resolving the extension table from the
            // same node filter, then ordering, limiting and filtering as GetListByTableId does.
            DataSet ds = new DataSet();
            SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = null;
            string strExtendTableName = "";



            string strTopSQL = "";
            string strOrderbySQL = "";
            string strSQLWhere = "";
            string strIgnoreSQL = "";
            string strReturnkeySQL = " *  ";
            string strSQL = "";
            #region 条件sql sq
            strSQLWhere = "";
            foreach (string strNodeguidItem in strNodeGuid.Split(','))
            {
                // Single quotes are removed from each keyword before it goes into the IN list.
                strSQLWhere += "'" + strNodeguidItem.Replace("'", "") + "',";
            }
            if (strSQLWhere.Length > 0)
            {
                strSQLWhere = StringHelper.ClearLastChar(strSQLWhere);
                strSQLWhere = string.Format(" and NodeTable.nodeid in ( SELECT   nodeid  FROM [{0}_node_Node] where [KeyWord] in ( {1} ) ) ", CMSConfig.prefixDB, strSQLWhere);
            }

            // The extension table comes from the first model row of the matching nodes, so all
            // keywords should name nodes of one model.
            strExtendTableName = GetExtendTableNameByNodeSQL(strSQLWhere);
            int intnum = TypeHelper.ParseInt(strNum);
            if (strNum.Contains("page")) intnum = 0;
            strTopSQL = intnum == 0 ? " " : " top  " + intnum + " ";
            strOrderbySQL = TypeHelper.IsEmpty(strOrderby) ? " order by  i.ContentId desc " : " order by  " + strOrderby;
            strWhere = "  " + (TypeHelper.IsEmpty(strWhere) ? " " : " and  " + strWhere);
            strIgnoreSQL = "";
            foreach (string strContentid in strIgnore.Split(','))
            {
                strIgnoreSQL += TypeHelper.ParseInt(strContentid) + ",";
            }
            if (strIgnoreSQL.Length > 0)
            {
                strIgnoreSQL = StringHelper.ClearLastChar(strIgnoreSQL);
                strWhere = strWhere + "  and i.ContentId not in ( " + strIgnoreSQL + " )";
            }
            strReturnkeySQL = TypeHelper.IsEmpty(strReturnkey) ? strReturnkeySQL : strReturnkey;




            #endregion

            #region 组合sql
            // Slots: {0} top, {1} outer columns, {2} order, {3} prefix, {4} extension table, {5}
            // keyword node filter inside the inner query, {6} mContentColumns.
            strSQL = @"       select {0} row_number() OVER ( {2}  ) AS IndexFlag  ,{1} 
      from                                                   
      (                                                      
        select  NodeTable.name as nodename ,    {3}_content_Content.*  ,                     
                {4}.*      {6}                              
        from {3}_content_Content ,{3}_node_Node NodeTable, {4}                       
        where 1=1" + mSqlWhereForContent + @"          and  {3}_content_Content.nodeid=NodeTable.nodeid  and {3}_content_Content.ExtendId={4}.{4}id     {5} 
        )  i                                                 ";
            strSQL = string.Format(strSQL, strTopSQL, strReturnkeySQL, strOrderbySQL, CMSConfig.prefixDB, strExtendTableName.Trim(), strSQLWhere, mContentColumns);
            // The caller's where and ignore list go outside the derived table, with "i." removed.
            SqlFormat(ref strSQL, strWhere.Replace("i.", ""));
            cmd = database.GetSqlStringCommand(SqlWhereReplace(strSQL));

            #endregion

            try
            {
                using (ds = database.ExecuteDataSet(cmd))
                {
                    DataTable dt = ds.Tables[0];
                    PSNSourceURlFilter(dt);
                    return dt;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
        }

        /// <summary>
        /// 获取列表总数（extendTableid直接执行sql）
        /// </summary>
        /// <param name="strTableId">模型id</param>
        /// <param name="strWhere">附加条件 语句,格式： and a.name like '%aa%'</param>
        /// <returns>总个数</returns>
        public int GetListByNodeGuid(string strNodeGuid, string strWhere, string strIgnore, bool blnCache)
        {
            // Counts published content of nodes chosen by keyword; here single quotes in keywords
            // are doubled rather than removed.
            DataSet ds = new DataSet();
            SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = null;

            string strSQLWhere = "";
            string strIgnoreSQL = "";
            string strSQL = "";
            #region 条件sql sq
            strSQLWhere = "";
            foreach (string strNodeguidItem in strNodeGuid.Split(','))
            {
                strSQLWhere += "'" + strNodeguidItem.Replace("'", "''") + "',";
            }
            if (strSQLWhere.Length > 0)
            {
                strSQLWhere = StringHelper.ClearLastChar(strSQLWhere);
                strSQLWhere =
                    string.Format(
                        " and NodeId in ( SELECT   nodeid  FROM [{0}_node_Node] where [KeyWord] in ( {1} ) ) ",
                        CMSConfig.prefixDB, strSQLWhere);
            }
            // The where gets " and " in front, and the ignore clause is always added because
            // splitting "" yields one item.
            strWhere = "  " + (TypeHelper.IsEmpty(strWhere) ? " " : " and  " + strWhere);
            strIgnoreSQL = "";
            foreach (string strContentid in strIgnore.Split(','))
            {
                strIgnoreSQL += TypeHelper.ParseInt(strContentid) + ",";
            }
            if (strIgnoreSQL.Length > 0)
            {
                strIgnoreSQL = StringHelper.ClearLastChar(strIgnoreSQL);
                strWhere = strWhere + "  and ContentId not in ( " + strIgnoreSQL + " )";
            }


            strSQL = @"   select  count(0)                         
                                     from {0}_content_Content                             
                                     where 1=1       {1} {2}   {3}   
                                ";
            // Slots: {1} caller where and ignore list, {2} keyword node filter, {3} published
            // filter.
            strSQL = string.Format(strSQL, CMSConfig.prefixDB, strWhere, strSQLWhere, mSqlWhereForContent);
            #endregion

            cmd = database.GetSqlStringCommand(SqlWhereReplace(strSQL));
            try
            {
                using (ds = database.ExecuteDataSet(cmd))
                {
                    return TypeHelper.ParseInt(ds.Tables[0].Rows[0][0].ToString());
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }

        }
        #endregion


        #region 数据发布
        /// <summary>
        /// 获取附加发布栏目
        /// </summary>
        /// <param name="strNodeids"></param>
        /// <param name="blnCache"></param>
        /// <param name="strReturnkey"></param>
        /// <returns></returns>
        public DataTable GetExtraPublish(string strNodeids, bool blnCache, string strReturnkey)
        {
            // Returns additional publish entries of the given nodes with fixed aliases; an empty
            // node list gives an empty table without a query.
            if (TypeHelper.IsEmpty(strNodeids)) return new DataTable();
            string strWhere = " ";
            string strReturnColumns = " ";
            // A comma list becomes an IN list of parsed ids; a single value uses "=" with its
            // parsed id.
            if (strNodeids.Contains(","))
            {
                foreach (string strNodeid in strNodeids.Split(','))
                {
                    strWhere += TypeHelper.ParseInt(strNodeid) + ",";
                }
                if (strWhere.Length > 0)
                    strWhere = StringHelper.ClearLastChar(strWhere);

                strWhere = string.Format(" where nodeid in ({0}) ", strWhere);

            }
            else
            {
                strWhere = string.Format(" where nodeid ={0} ", TypeHelper.ParseInt(strNodeids));

            }
            // A non-empty strReturnkey is placed before the fixed aliases with a trailing comma;
            // this statement skips SqlWhereReplace, so its case is kept.
            strReturnColumns =
                TypeHelper.IsEmpty(strReturnkey) ? strReturnColumns : strReturnkey + ",";
            string strSQL =
                @" SELECT      {0}                                   [NodeAddionalPubId] as PublishID         ,[PubName] as PublishName                 ,[NodeId] as NodeID                       ,[Template] as PublishFileName            ,[Url] as URL                             ,[Intro] as Intro                  FROM {1}_node_NodeAddionalPub             {2}                                       ";

            strSQL = string.Format(strSQL, strReturnColumns, CMSConfig.prefixDB, strWhere);

            using (DataSet ds = BaseDAL.mICommonDAL.GetDataSet(strSQL))
            {
                return ds.Tables[0];
            }
        }

        #endregion

    }



}
