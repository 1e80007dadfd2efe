/*
 * Reads and writes ContentPubTypeInfo records for the CMS database. Each method opens its own
 * SqlDatabase on DBConfig.CMSConnection, so calls share no connection or command state. Save runs
 * a stored procedure that returns the row id through a parameter. The single-row read, the delete
 * and the filtered list build SQL text against the CMSConfig.prefixDB + "_node_ContentPubType"
 * table, and the paged list calls the shared pager procedure. Both list paths map each reader row
 * with ModelHelper.LoadInfoData, and the delete path runs its id text through ToSafeIdList first.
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

namespace Qualatec.CMS.DALSQLServer
{
    public partial class ContentPubTypeDAL : IContentPubTypeDAL
    {

        /// <summary>
        /// 添加/修改投稿类型
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public EnumSubmitResult Save(ContentPubTypeInfo info)
        {
            // The procedure name carries the configured database prefix, so each deployment prefix
            // needs its own matching procedure.
            string dbNameSql = string.Format("{0}_ContentPubType_Save", CMSConfig.prefixDB);
            SqlDatabase dbase = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbcmd = dbase.GetStoredProcCommand(dbNameSql);
            dbase.AddInParameter(dbcmd, "@Name", DbType.String, info.Name);
            dbase.AddInParameter(dbcmd, "@IsStatic", DbType.Boolean, info.IsStatic);
            dbase.AddInParameter(dbcmd, "@DisposeNum", DbType.Int32, info.DisposeNum);
            // The id goes in and comes back on the same parameter, so the procedure sees the
            // caller's current id and can report the id of the row it wrote.
            dbase.AddParameter(dbcmd, "@ContentPubTypeId", DbType.Int32, ParameterDirection.InputOutput, null, DataRowVersion.Default, info.ContentPubTypeId);
            EnumSubmitResult result = EnumSubmitResult.Failure;
            try
            {
                dbase.ExecuteNonQuery(dbcmd);
                // The id reported by the procedure is copied onto the caller's object, so after a
                // call the same info instance carries the stored id; the cast needs the procedure
                // to leave an integer there.
                info.ContentPubTypeId = (int)dbase.GetParameterValue(dbcmd, "@ContentPubTypeId");
                result = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                // Any database error is rethrown as a new Exception with the same message and the
                // original kept as InnerException, so callers get either Success or an exception.
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// 根据投稿类型Id得到一个投稿类型详情
        /// </summary>
        /// <returns></returns>
        public ContentPubTypeInfo GetInfoById(int id)
        {
            // The id is an int, so only its digits and an optional minus sign reach the SQL text.
            string sql = "SELECT * FROM " + CMSConfig.prefixDB + "_node_ContentPubType WHERE ContentPubTypeId=" + id;
            SqlDatabase dbase = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbcmd = dbase.GetSqlStringCommand(sql);
            ContentPubTypeInfo info = null;
            try
            {
                using (IDataReader reader = dbase.ExecuteReader(dbcmd))
                {
                    // Only the first matching row is read; if no row matches, info stays null and
                    // null is returned.
                    if (reader.Read())
                    { info = new ContentPubTypeInfo();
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
        /// 删除一个投稿类型
        /// </summary>
        /// <param name="id">投稿类型id</param>
        /// <returns></returns>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            // A single id goes through the same path as a list; for example, 12 becomes the text
            // "12" and then the clause "in(12)".
            return DeleteInfoByIds(id.ToString());
        }

        /// <summary>
        /// 删除一个或多个投稿类型
        /// </summary>
        /// <param name="ids">多个以逗号,分格</param>
        /// <returns></returns>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            // ToSafeIdList rebuilds the id text from the integers it contains, so "3, x ,7"
            // becomes "3,7" and the statement ends in "in(3,7)".
            string sql = "DELETE FROM " + CMSConfig.prefixDB + "_node_ContentPubType WHERE ContentPubTypeId in(" + ToSafeIdList(ids) + ")";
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
        /// 得到一个投稿类型列表(可按多个条件查询)
        /// </summary>
        /// <returns></returns>
        public List<ContentPubTypeInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            string sql = "SELECT ";
            // A topn of zero or less adds no TOP clause, so every matching row is returned.
            if (topn > 0)
            {
                sql = sql + " TOP " + topn;
            }
            sql = sql + " * FROM " + CMSConfig.prefixDB + "_node_ContentPubType WHERE 1=1";
            // The condition is appended straight after "WHERE 1=1" with no separator, so it must
            // start with its own space and AND, as in " AND IsStatic=1"; a null condition also
            // passes this check and appends nothing.
            if (condition != "")
            {
                sql += condition;
            }
            // An empty orderby falls back to ContentPubTypeId DESC, so the highest ids come first.
            if (orderby != "")
            {
                sql = sql + " ORDER BY " + orderby;
            }
            else
            {
                sql += " ORDER BY ContentPubTypeId DESC";
            }
            SqlDatabase dbase = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbcmd = dbase.GetSqlStringCommand(sql);
            List<ContentPubTypeInfo> list = new List<ContentPubTypeInfo>();
            ContentPubTypeInfo info = null;
            try
            {
                using (IDataReader reader = dbase.ExecuteReader(dbcmd))
                {
                    while (reader.Read())
                    {
                        info = new ContentPubTypeInfo();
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
        /// 得到一个投稿类型分页列表(可按多个条件查询)
        /// </summary>
        /// <returns></returns>
        public List<ContentPubTypeInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // Paging is done by the shared prefixed pager procedure, which gets the table name,
            // column list, page, condition and ordering as parameters.
            string dbNameSql = string.Format("{0}_DataBasePager", CMSConfig.prefixDB);

            SqlDatabase dbase = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbcmd = dbase.GetStoredProcCommand(dbNameSql);
            List<ContentPubTypeInfo> list = new List<ContentPubTypeInfo>();
            ContentPubTypeInfo info = null;

            dbase.AddInParameter(dbcmd, "@TableName", DbType.String, CMSConfig.prefixDB + "_node_ContentPubType");
            dbase.AddInParameter(dbcmd, "@ShowColumns", DbType.String, "*");
            dbase.AddInParameter(dbcmd, "@pageNumber", DbType.Int32, pageNumber);
            dbase.AddInParameter(dbcmd, "@pageSize", DbType.Int32, pageSize);
            dbase.AddInParameter(dbcmd, "@condition", DbType.String, condition);
            dbase.AddInParameter(dbcmd, "@orderby", DbType.String, orderby);
            // The total number of matching rows comes back on this output parameter, separate from
            // the rows of the requested page.
            dbase.AddOutParameter(dbcmd, "@recordCount", DbType.Int32, 0);
            try
            {
                using (IDataReader reader = dbase.ExecuteReader(dbcmd))
                {
                    while (reader.Read())
                    {
                        info = new ContentPubTypeInfo();
                        ModelHelper.LoadInfoData(info, reader);
                        list.Add(info);
                    }
                }
                // The output value is read only after the using block has closed the reader,
                // because SqlClient fills output parameters only once the reader is closed.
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
            // A null ids string is treated as empty. Each comma-separated part is trimmed and kept
            // only if int.TryParse accepts it, so "abc", "3.5" and values beyond the int range are
            // dropped.
            foreach (string part in (ids ?? "").Split(','))
            {
                int value;
                if (int.TryParse(part.Trim(), out value))
                {
                    // The parsed value is written back out, so " 007" becomes "7" and "+5" becomes
                    // "5"; duplicate ids are kept.
                    safeIds.Add(value.ToString());
                }
            }
            // For example, " 4 ,+5, x" becomes "4,5".
            return string.Join(",", safeIds);
        }

    }//end class
}//end namespace
