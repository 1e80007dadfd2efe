/*
 * Stores, loads, deletes and lists RecomInfo recommendation records in the prefixed _rec_Recom
 * table. Each method builds its own SqlDatabase on DBConfig.CMSConnection. Save goes through a
 * stored procedure that returns the record id, the single read, the delete and the filtered list
 * are built as SQL text, and paging uses the shared prefixed pager procedure. Rows are mapped onto
 * RecomInfo with ModelHelper.LoadInfoData, and database errors are rethrown wrapped in a new
 * Exception. ToSafeIdList, defined at the end, also serves the content-joined queries in the other
 * part of this class.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;
using System.Collections.Generic;
using Qualatec.CMS.DALFactory;
using Qualatec.CMS.Config;
using Qualatec.Base;
using Qualatec.CMS.Model;
using Qualatec.Base.Common;
using Qualatec.CMS.ComSqlDAL;

namespace Qualatec.CMS.DALSQLServer
{
    public partial class RecomDAL : IRecomDAL
    {

        /// <summary>
        /// 推荐
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public EnumSubmitResult Save(RecomInfo info)
        {
            // The procedure name follows the configured database prefix.
            string dbNameSql = string.Format("{0}_Recom_Save", CMSConfig.prefixDB);
            SqlDatabase dbase = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbcmd = dbase.GetStoredProcCommand(dbNameSql);
            dbase.AddInParameter(dbcmd, "@Name", DbType.String, info.Name);
            dbase.AddInParameter(dbcmd, "@Detail", DbType.String, info.Detail);
            // RecommendId goes in with the caller's current value and comes back with the id the
            // procedure reports.
            dbase.AddParameter(dbcmd, "@RecommendId", DbType.Int32, ParameterDirection.InputOutput, null, DataRowVersion.Default, info.RecommendId);
            EnumSubmitResult result = EnumSubmitResult.Failure;
            try
            {
                dbase.ExecuteNonQuery(dbcmd);
                // The returned id is written onto the caller's RecomInfo, so the same instance
                // holds the stored id after the call; the cast needs the procedure to return an
                // integer.
                info.RecommendId = (int)dbase.GetParameterValue(dbcmd, "@RecommendId");
                result = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                // Errors come back as a new Exception with the same message and the original as
                // InnerException, so callers get either Success or an exception.
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// 返回推荐记录详情
        /// </summary>
        /// <returns></returns>
        public RecomInfo GetInfoById(int id)
        {
            // The int id is concatenated directly into the SQL text.
            string sql = "SELECT * FROM " + CMSConfig.prefixDB + "_rec_Recom WHERE RecommendId=" + id;
            SqlDatabase dbase = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbcmd = dbase.GetSqlStringCommand(sql);
            RecomInfo info = null;
            try
            {
                using (IDataReader reader = dbase.ExecuteReader(dbcmd))
                {
                    // Only the first row is used; null is returned when the id matches nothing.
                    if (reader.Read())
                    { info = new RecomInfo();
                    ModelHelper.LoadInfoData(info, reader); }
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return info;
        }

        /// <summary>
        /// 删除推荐
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            // Delegates to the multi-id delete; 5 becomes the clause "in(5)".
            return DeleteInfoByIds(id.ToString());
        }

        /// <summary>
        /// 删除一个或多个推荐
        /// </summary>
        /// <returns></returns>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            // The id text is rebuilt by ToSafeIdList, so "2, 8,abc" becomes "in(2,8)".
            string sql = "DELETE FROM " + CMSConfig.prefixDB + "_rec_Recom WHERE RecommendId in(" + ToSafeIdList(ids) + ")";
            SqlDatabase dbase = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbcmd = dbase.GetSqlStringCommand(sql);
            EnumSubmitResult result = EnumSubmitResult.Failure;
            try
            {
                dbase.ExecuteNonQuery(dbcmd);
                result = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// 得到一个推荐列表(可按多个条件查询)
        /// </summary>
        /// <returns></returns>
        public List<RecomInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            string sql = "SELECT ";
            // With a topn of zero or less there is no TOP clause, so all matching rows are
            // returned.
            if (topn > 0)
            {
                sql = sql + " TOP " + topn;
            }
            sql = sql + " * FROM " + CMSConfig.prefixDB + "_rec_Recom WHERE 1=1";
            // The condition is appended directly after "WHERE 1=1" and needs its own leading space
            // and AND, for example " AND Name='x'".
            if (condition != "")
            {
                sql += condition;
            }
            // An empty orderby falls back to RecommendId DESC.
            if (orderby != "")
            {
                sql = sql + " ORDER BY " + orderby;
            }
            else
            {
                sql += " ORDER BY RecommendId DESC";
            }
            SqlDatabase dbase = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbcmd = dbase.GetSqlStringCommand(sql);
            List<RecomInfo> list = new List<RecomInfo>();
            RecomInfo info = null;
            try
            {
                using (IDataReader reader = dbase.ExecuteReader(dbcmd))
                {
                    while (reader.Read())
                    {
                        info = new RecomInfo();
                        ModelHelper.LoadInfoData(info, reader);
                        list.Add(info);
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return list;
        }


        /// <summary>
        /// 得到一个推荐分页列表(可按多个条件查询)
        /// </summary>
        /// <returns></returns>
        public List<RecomInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            string dbNameSql = string.Format("{0}_DataBasePager", CMSConfig.prefixDB);

            SqlDatabase dbase = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbcmd = dbase.GetStoredProcCommand(dbNameSql);
            List<RecomInfo> list = new List<RecomInfo>();
            RecomInfo info = null;

            // The pager procedure gets the prefixed _rec_Recom table name, all columns, the page
            // position, the condition and the ordering.
            dbase.AddInParameter(dbcmd, "@TableName", DbType.String, CMSConfig.prefixDB + "_rec_Recom");
            dbase.AddInParameter(dbcmd, "@ShowColumns", DbType.String, "*");
            dbase.AddInParameter(dbcmd, "@pageNumber", DbType.Int32, pageNumber);
            dbase.AddInParameter(dbcmd, "@pageSize", DbType.Int32, pageSize);
            dbase.AddInParameter(dbcmd, "@condition", DbType.String, condition);
            dbase.AddInParameter(dbcmd, "@orderby", DbType.String, orderby);
            dbase.AddOutParameter(dbcmd, "@recordCount", DbType.Int32, 0);
            try
            {
                using (IDataReader reader = dbase.ExecuteReader(dbcmd))
                {
                    while (reader.Read())
                    {
                        info = new RecomInfo();
                        ModelHelper.LoadInfoData(info, reader);
                        list.Add(info);
                    }
                }
                // The total count is read only after the reader has been disposed, since SqlClient
                // fills output parameters when the reader closes.
                recordCount = int.Parse(dbcmd.Parameters["@RecordCount"].Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return list;
        }

        /// <summary>
        /// 只保留以逗号分隔的整数Id
        /// </summary>
        private static string ToSafeIdList(string ids)
        {
            List<string> safeIds = new List<string>();
            // A null input is treated as empty. Each trimmed part is kept only if it parses as an
            // int, so non-numeric, decimal and out-of-range parts are dropped.
            foreach (string part in (ids ?? "").Split(','))
            {
                int value;
                if (int.TryParse(part.Trim(), out value))
                {
                    // Parsed values are written back out in normal form, so "+5" becomes "5" and "
                    // 07" becomes "7"; duplicate ids stay.
                    safeIds.Add(value.ToString());
                }
            }
            // For example, "1, 2,x,3" becomes "1,2,3".
            return string.Join(",", safeIds);
        }

    }//end class
}//end namespace
