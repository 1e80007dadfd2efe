/*
 * Reads and writes rows of the {prefix}_advs_advscontent table through Enterprise Library's
 * SqlDatabase. Every method builds a fresh database object from DBConfig.CMSConnection, so calls
 * share no state and can run in any order. Save goes through a stored procedure and writes the
 * AdID the procedure returns back into the passed entity. The lookups and lists turn each reader
 * row into an AdvscontentInfo through ModelHelper.LoadInfoData, DeleteInfoById funnels into
 * DeleteInfoByIds, and paging is handed to the shared _DataBasePager procedure. Each caught
 * exception is rethrown as a new Exception with the same message and the database error as
 * InnerException.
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
    /// 投放内容表 数据访问层
    /// </summary>
    public class AdvscontentDAL : IAdvscontentDAL
    {
        /// <summary>
        /// 保存数据
        /// </summary>
        public EnumSubmitResult Save(AdvscontentInfo info)
        {
            // The procedure name depends on CMSConfig.prefixDB, so a prefix of cms would call
            // cms_advscontent_Save.
            string spName = CMSConfig.prefixDB + "_advscontent_Save";
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);

            DbCommand cmd = db.GetStoredProcCommand(spName);
            db.AddInParameter(cmd, "@CustomersID", DbType.Int32, info.CustomersID);
            db.AddInParameter(cmd, "@Name", DbType.String, info.Name);
            db.AddInParameter(cmd, "@ShowModel", DbType.Int32, info.ShowModel);
            db.AddInParameter(cmd, "@AddTime", DbType.DateTime, info.AddTime);
            db.AddInParameter(cmd, "@AddUserId", DbType.Int32, info.AddUserId);
            db.AddInParameter(cmd, "@UpdateTime", DbType.DateTime, info.UpdateTime);
            db.AddInParameter(cmd, "@UpdateUserId", DbType.Int32, info.UpdateUserId);
            db.AddInParameter(cmd, "@IsValid", DbType.Boolean, info.IsValid);
            db.AddInParameter(cmd, "@MaturityTime", DbType.DateTime, info.MaturityTime);
            db.AddInParameter(cmd, "@Hits", DbType.Int32, info.Hits);
            db.AddInParameter(cmd, "@Detial", DbType.String, info.Detial);
            db.AddInParameter(cmd, "@PageName", DbType.String, info.PageName);
            db.AddInParameter(cmd, "@Redirect", DbType.String, info.Redirect);
            // @AdID is InputOutput: the entity's current AdID goes in, and whatever the procedure
            // leaves in it is copied back into info.AdID after execution.
            db.AddParameter(cmd, "@AdID", DbType.Int32, ParameterDirection.InputOutput, null, DataRowVersion.Default, info.AdID);
            // Fail is only the starting value; a failure is rethrown rather than returned, so this
            // method either returns OK or throws.
            EnumSubmitResult result = EnumSubmitResult.Fail;
            try
            {
                db.ExecuteNonQuery(cmd);
                // The output value can only be read once ExecuteNonQuery has finished; if it comes
                // back as DBNull the cast throws and the catch rewraps it like any other error.
                info.AdID = (int)db.GetParameterValue(cmd, "@AdID");
                result = EnumSubmitResult.OK;
            }
            catch (Exception ex)
            {
                // The new Exception keeps the original message and carries the original exception
                // as InnerException, so callers must look there for the database error type.
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// 根据编号获取实体
        /// </summary>
        public AdvscontentInfo GetInfoById(int id)
        {
            // id is an int, so the concatenation can only insert a numeric literal into the
            // statement.
            string strSql = "SELECT * FROM " + CMSConfig.prefixDB + "_advs_advscontent WHERE AdID=" + id;
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(strSql);

            AdvscontentInfo info = null;
            try
            {
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    // Only the first row is read; when nothing matches, info stays null and that
                    // null is what the caller receives.
                    if (reader.Read())
                    {
                        info = new AdvscontentInfo();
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
        /// 根据页面名称获取实体
        /// </summary>
        public AdvscontentInfo GetInfoByPageName(string pageName)
        {
            string strSql = "SELECT * FROM " + CMSConfig.prefixDB + "_advs_advscontent WHERE PageName=@PageName";
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(strSql);
            // A null page name is sent as an empty string so the parameter always carries a value;
            // the lookup then matches rows whose PageName is ''.
            db.AddInParameter(cmd, "@PageName", DbType.String, pageName ?? "");

            AdvscontentInfo info = null;
            try
            {
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    // If several rows share the page name, only the first one the server returns
                    // is used.
                    if (reader.Read())
                    {
                        info = new AdvscontentInfo();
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
        /// 根据编号删除投放内容表
        /// </summary>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            // Delegating lets single and batch deletes share one SQL path; an id of 12 becomes the
            // list "12".
            return DeleteInfoByIds(id.ToString());
        }

        /// <summary>
        /// 根据套编号批量删除投放内容表
        /// </summary>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            List<string> idList = new List<string>();
            // Each comma-separated piece is parsed as an int and rewritten from the parsed value,
            // so only digits and a minus sign reach the SQL. For "3, x, 007", the pieces "3" and "
            // 007" pass because int.TryParse accepts surrounding spaces, and " x" is dropped,
            // giving in(3,7).
            foreach (string part in (ids ?? "").Split(','))
            {
                int value;
                if (int.TryParse(part, out value))
                {
                    idList.Add(value.ToString());
                }
            }
            string strSql = "DELETE FROM " + CMSConfig.prefixDB + "_advs_advscontent WHERE AdID in(" + string.Join(",", idList) + ")";
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(strSql);
            EnumSubmitResult result = EnumSubmitResult.Fail;
            try
            {
                // OK means only that the statement ran; the number of deleted rows is not checked,
                // so ids that match nothing still give OK.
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
        public List<AdvscontentInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            string strSql = "SELECT ";
            // A topn of zero or less leaves out TOP and returns every matching row; with topn 5
            // the text becomes "SELECT  TOP 5 * FROM ...".
            if (topn > 0)
            {
                strSql += " TOP " + topn;
            }
            // WHERE 1=1 lets condition be appended as is, so it must carry its own leading space
            // and conjunction, e.g. " AND IsValid=1"; the text goes into the statement verbatim.
            strSql = strSql + " * FROM " + CMSConfig.prefixDB + "_advs_advscontent WHERE 1=1";
            // A null condition also passes this test, but appending null to a string adds nothing,
            // so null behaves like "".
            if (condition != "")
            {
                strSql += condition;
            }
            // orderby is inserted verbatim and must include the direction, e.g. "Hits desc"; an
            // empty string falls back to the highest AdID first.
            if (orderby != "")
            {
                strSql = strSql + " ORDER BY " + orderby;
            }
            else
            {
                strSql += " ORDER BY AdID DESC";
            }
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(strSql);

            List<AdvscontentInfo> infoList = new List<AdvscontentInfo>();
            AdvscontentInfo info = null;
            try
            {
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        info = new AdvscontentInfo();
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
        public List<AdvscontentInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            string spName = CMSConfig.prefixDB + "_DataBasePager";
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetStoredProcCommand(spName);
            List<AdvscontentInfo> infoList = new List<AdvscontentInfo>();
            AdvscontentInfo info = null;
            // The table name, column list, condition and ordering are all handed to the paging
            // procedure, which builds and runs the query; this method only maps the returned rows.
            db.AddInParameter(cmd, "@TableName", DbType.String, CMSConfig.prefixDB + "_advs_advscontent");
            db.AddInParameter(cmd, "@ShowColumns", DbType.String, "*");
            db.AddInParameter(cmd, "@pageNumber", DbType.Int32, pageNumber);
            db.AddInParameter(cmd, "@pageSize", DbType.Int32, pageSize);
            db.AddInParameter(cmd, "@condition", DbType.String, condition);
            db.AddInParameter(cmd, "@orderby", DbType.String, orderby);
            // The procedure reports the total number of matching rows through this output
            // parameter, independent of the page size.
            db.AddOutParameter(cmd, "@recordCount", DbType.Int32, 0);
            try
            {
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        info = new AdvscontentInfo();
                        ModelHelper.LoadInfoData(info, reader);
                        infoList.Add(info);
                    }
                }
                // Output parameters are only filled once the reader is closed, so the count is
                // read after the using block has disposed the reader.
                recordCount = int.Parse(cmd.Parameters["@RecordCount"].Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return infoList;
        }

        /// <summary>
        /// 获取最大ID
        /// </summary>
        /// <returns>返回最大的ID</returns>
        public int GetMaxId()
        {
            int intId = 0;
            // ISNULL turns the MAX of an empty table into 0, so the query yields exactly one row;
            // the alias AdID is what lets the value land on the entity's AdID below.
            string strSql = "SELECT ISNULL( Max(AdID),0)   AS 'AdID'  FROM " + CMSConfig.prefixDB + "_advs_advscontent ";

            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(strSql);

            AdvscontentInfo info = null;
            try
            {
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    if (reader.Read())
                    {
                        info = new AdvscontentInfo();
                        // The single value is loaded into a throwaway entity and read back from
                        // its AdID property.
                        ModelHelper.LoadInfoData(info, reader);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            // info is null only when no row was read, in which case the method returns the initial
            // 0.
            if (info != null)
            {
                intId = info.AdID;
            }

            return intId;
        }
    }
}
