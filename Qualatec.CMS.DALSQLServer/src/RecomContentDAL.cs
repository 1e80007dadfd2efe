/*
 * Reads and writes rows of the {prefix}_rec_RecomContent table through Enterprise Library's
 * SqlDatabase, opening a new database object from DBConfig.CMSConnection in each method. Save
 * calls a stored procedure and copies the RecomId it returns into the entity. The lookups build
 * RecomContentInfo objects from reader rows through ModelHelper.LoadInfoData, single deletes route
 * through the batch delete, and paging is handed to the shared _DataBasePager procedure. Caught
 * exceptions are rethrown as a new Exception with the original as InnerException.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Qualatec.Base;
using Qualatec.CMS.Config;
using Qualatec.CMS.DALFactory;
using Qualatec.CMS.Model;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace Qualatec.CMS.DALSQLServer
{
    /// <summary>
    /// 推荐内容表 数据访问层
    /// </summary>
    public class RecomContentDAL : IRecomContentDAL
    {
        /// <summary>
        /// 保存数据
        /// </summary>
        public EnumSubmitResult Save(RecomContentInfo info)
        {
            // With prefixDB set to cms, this calls cms_RecomContent_Save.
            string spName = CMSConfig.prefixDB + "_RecomContent_Save";
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);

            DbCommand cmd = db.GetStoredProcCommand(spName);
            db.AddInParameter(cmd, "@ContentId", DbType.Int32, info.ContentId);
            db.AddInParameter(cmd, "@IsAnonymity", DbType.Boolean, info.IsAnonymity);
            db.AddInParameter(cmd, "@AddUserId", DbType.Int32, info.AddUserId);
            db.AddInParameter(cmd, "@UserName", DbType.String, info.UserName);
            db.AddInParameter(cmd, "@AddTime", DbType.DateTime, info.AddTime);
            db.AddInParameter(cmd, "@IsAudit", DbType.Boolean, info.IsAudit);
            db.AddInParameter(cmd, "@IP", DbType.String, info.IP);
            // @RecomId is InputOutput: the current RecomId is sent, and the value the procedure
            // leaves there overwrites info.RecomId after execution.
            db.AddParameter(cmd, "@RecomId", DbType.Int32, ParameterDirection.InputOutput, null, DataRowVersion.Default, info.RecomId);
            // Fail is never returned: the method either reaches OK or throws from the catch block.
            EnumSubmitResult result = EnumSubmitResult.Fail;
            try
            {
                db.ExecuteNonQuery(cmd);
                // The cast to int throws if the procedure returns DBNull, and that error is then
                // rewrapped by the catch.
                info.RecomId = (int)db.GetParameterValue(cmd, "@RecomId");
                result = EnumSubmitResult.OK;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// 根据编号获取实体
        /// </summary>
        public RecomContentInfo GetInfoById(int id)
        {
            // Because id is an int, the concatenation only adds a number to the statement.
            string strSql = "SELECT * FROM " + CMSConfig.prefixDB + "_rec_RecomContent WHERE RecomId=" + id;
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(strSql);

            RecomContentInfo info = null;
            try
            {
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    // Only the first row counts; with no match the method returns null.
                    if (reader.Read())
                    {
                        info = new RecomContentInfo();
                        ModelHelper.LoadInfoData(info, reader);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return info;
        }

        /// <summary>
        /// 根据编号删除推荐内容表
        /// </summary>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            // A single id is passed as a one-element list, so 8 becomes the text "8".
            return DeleteInfoByIds(id.ToString());
        }

        /// <summary>
        /// 根据套编号批量删除推荐内容表
        /// </summary>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            List<string> idList = new List<string>();
            // Pieces that do not parse as int are dropped and the rest are rewritten from their
            // parsed values; "1,,2" gives in(1,2) because the empty piece fails to parse.
            foreach (string part in (ids ?? "").Split(','))
            {
                int value;
                if (int.TryParse(part, out value))
                {
                    idList.Add(value.ToString());
                }
            }
            string strSql = "DELETE FROM " + CMSConfig.prefixDB + "_rec_RecomContent WHERE RecomId in(" + string.Join(",", idList) + ")";
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(strSql);
            EnumSubmitResult result = EnumSubmitResult.Fail;
            try
            {
                // OK only means the statement ran; the number of deleted rows is not checked.
                db.ExecuteNonQuery(cmd);
                result = EnumSubmitResult.OK;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// 根据条件ID获取满足条件的前N条记录,orderby指排序字段并加上asc desc
        /// </summary> 
        public List<RecomContentInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            string strSql = "SELECT ";
            // A topn of zero or less leaves out TOP, so every matching row is returned.
            if (topn > 0)
            {
                strSql += " TOP " + topn;
            }
            // condition is appended directly after WHERE 1=1, so it must start with a space and a
            // conjunction such as " AND IsAudit=1"; a null condition adds nothing.
            strSql = strSql + " * FROM " + CMSConfig.prefixDB + "_rec_RecomContent WHERE 1=1";
            if (condition != "")
            {
                strSql += condition;
            }
            // An empty orderby falls back to the highest RecomId first; any other text is used
            // verbatim and must include its direction.
            if (orderby != "")
            {
                strSql = strSql + " ORDER BY " + orderby;
            }
            else
            {
                strSql += " ORDER BY RecomId DESC";
            }
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(strSql);

            List<RecomContentInfo> infoList = new List<RecomContentInfo>();
            RecomContentInfo info = null;
            try
            {
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        info = new RecomContentInfo();
                        ModelHelper.LoadInfoData(info, reader);
                        infoList.Add(info);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return infoList;
        }

        /// <summary>
        /// 根据条件分页获取记录
        /// </summary> 
        /// <param name="pageNumber">当前页</param>
        /// <param name="pageSize">页大小</param>
        /// <param name="condition">条件，可空</param>
        /// <param name="orderby">排序，可空。排序情况：'ID asc,CreateTime desc'</param>
        /// <param name="recordCount">符合条件的总数。接收返回值用的</param>
        /// <returns>返回实体集</returns>
        public List<RecomContentInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            string spName = CMSConfig.prefixDB + "_DataBasePager";
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetStoredProcCommand(spName);
            List<RecomContentInfo> infoList = new List<RecomContentInfo>();
            RecomContentInfo info = null;
            // The procedure receives the table name and builds the paged query itself; this method
            // only maps the returned rows.
            db.AddInParameter(cmd, "@TableName", DbType.String, CMSConfig.prefixDB + "_rec_RecomContent");
            db.AddInParameter(cmd, "@ShowColumns", DbType.String, "*");
            db.AddInParameter(cmd, "@pageNumber", DbType.Int32, pageNumber);
            db.AddInParameter(cmd, "@pageSize", DbType.Int32, pageSize);
            db.AddInParameter(cmd, "@condition", DbType.String, condition);
            db.AddInParameter(cmd, "@orderby", DbType.String, orderby);
            db.AddOutParameter(cmd, "@recordCount", DbType.Int32, 0);
            try
            {
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        info = new RecomContentInfo();
                        ModelHelper.LoadInfoData(info, reader);
                        infoList.Add(info);
                    }
                }
                // The total count is read after the reader is disposed, because output parameters
                // are filled only once the reader is closed.
                recordCount = int.Parse(cmd.Parameters["@RecordCount"].Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return infoList;
        }
    }
}
