/*
 * Reads, deletes, saves and pages FormInputLimitType records in SQL Server through Enterprise
 * Library's SqlDatabase. Save runs a stored procedure and copies the id it returns back into the
 * caller's object. The read and delete methods build SQL text against the table named from
 * CMSConfig.prefixDB, and paging goes through a shared pager procedure. Each method opens its own
 * SqlDatabase from DBConfig.CMSConnection, so no state is shared between calls. Every row read is
 * mapped by ModelHelper.LoadInfoData, and every failure is rethrown with the original message and
 * inner exception.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Qualatec.CMS.DALFactory;
using Qualatec.CMS.Model;
using Qualatec.CMS.Config;
using System.Data.SqlClient;
using Qualatec.Base;

namespace Qualatec.CMS.DALSQLServer
{
    /// <summary>
    /// FormInputLimitType数据访问类
    /// </summary>
    public class FormInputLimitTypeDAL : IFormInputLimitTypeDAL
    {
        /// <summary>
        /// 添加或者修改FormInputLimitType模型
        /// </summary>
        public EnumSubmitResult Save(FormInputLimitTypeInfo info)
        {
            // The procedure name is prefix plus suffix, so a prefix of "cms" gives
            // "cms_FormInputLimitType_Save".
            string procName = CMSConfig.prefixDB + "_FormInputLimitType_Save";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetStoredProcCommand(procName);
            #region 参数
			   
            db.AddInParameter(dbCommand, "@Name", DbType.String, info.Name);
            db.AddInParameter(dbCommand, "@RegStr", DbType.String, info.RegStr);
            db.AddInParameter(dbCommand, "@KeyWord", DbType.String, info.KeyWord);
            // The id is sent in and read back out; its value after execution is copied into info,
            // so the caller's object carries whatever id the procedure reports.
            db.AddParameter(dbCommand, "@FormInputLimitTypeId", DbType.Int32, ParameterDirection.InputOutput, null, DataRowVersion.Default, info.FormInputLimitTypeId);             
            #endregion
            // Any failure below is rethrown, so Save in practice either returns Success or throws;
            // Error is never returned.
            EnumSubmitResult result = EnumSubmitResult.Error;
            try
            {
                db.ExecuteNonQuery(dbCommand);
                // If the procedure leaves this parameter as DBNull the cast throws, and the catch
                // below rewraps that exception.
                info.FormInputLimitTypeId = (int)db.GetParameterValue(dbCommand, "@FormInputLimitTypeId");
                result = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return result;
        }
              
        /// <summary>
        /// 根据Id获取FormInputLimitType实例模型
        /// </summary>
        public FormInputLimitTypeInfo GetInfoById(int id)
        {
            string perfixName = CMSConfig.prefixDB;
            // The id is an int, so the appended text can only be digits with an optional minus
            // sign.
            string sql = "SELECT * FROM " + perfixName + "_model_FormInputLimitType WHERE FormInputLimitTypeId="+id;
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetSqlStringCommand(sql);
            FormInputLimitTypeInfo info = null;
            try
            {
                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {
                    // Only the first row is read; if no row matches, info stays null and null is
                    // returned.
                    if (reader.Read())
                    {
                        info = new FormInputLimitTypeInfo();
                        ModelHelper.LoadInfoData(info,reader);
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
        /// 根据Id删除FormInputLimitType实例模型
        /// </summary>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            // A single id goes through the batch path, so both methods share the same parsing and
            // statement.
            return DeleteInfoByIds(id.ToString());
        }

        /// <summary>
        /// 根据Id批量删除FormInputLimitType实例模型
        /// </summary>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            List<string> idList = new List<string>();
            // Null is treated as empty, parts are trimmed, and anything that is not an integer is
            // dropped, so "3, x,5" yields the ids 3 and 5.
            foreach (string part in (ids ?? "").Split(','))
            {
                int value;
                if (int.TryParse(part.Trim(), out value))
                {
                    idList.Add(value.ToString());
                }
            }
            string perfixName = CMSConfig.prefixDB;
            // With no valid ids the statement ends in "in()", which SQL Server rejects, and the
            // resulting exception is rethrown below.
            string sql = "DELETE FROM " + perfixName + "_model_FormInputLimitType WHERE FormInputLimitTypeId in("+string.Join(",", idList)+")";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetSqlStringCommand(sql);
            EnumSubmitResult result = EnumSubmitResult.Error;
            try
            {
                db.ExecuteNonQuery(dbCommand);
                result = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }
        /// <summary>
        /// 根据条件返回FormInputLimitType实例模型列表
        /// </summary>
        public List<FormInputLimitTypeInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            string sql = "SELECT ";
            // A topn of zero or less means no row limit; topn 10 gives "SELECT  TOP 10 * FROM
            // ...".
            if (topn > 0)
            {
                sql += " TOP " + topn + "";
            }
            // "WHERE 1=1" lets the condition be appended as is, so a caller's condition must start
            // with its own connector, such as " AND Name='a'".
            sql += " * FROM " + CMSConfig.prefixDB + "_model_FormInputLimitType WHERE 1=1";
            if (condition != "")
            {
                sql += condition;
            }
            // An empty orderby falls back to descending id, newest rows first.
            if (orderby != "")
            {
                sql += " ORDER BY " + orderby;
            }
            else
            {
                sql += " ORDER BY FormInputLimitTypeId DESC";
            }
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetSqlStringCommand(sql);
            List<FormInputLimitTypeInfo> list = new List<FormInputLimitTypeInfo>();
            FormInputLimitTypeInfo info = null;
            try
            {
                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {
                    // Each row gets a fresh instance, so list entries never share an object.
                    while (reader.Read())
                    {
                        info = new FormInputLimitTypeInfo();
                        ModelHelper.LoadInfoData(info,reader);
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
        /// 取分页数据
        /// </summary>
        public List<FormInputLimitTypeInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // The pager procedure is generic; the table, the columns, the page and the filter are
            // all passed as parameters.
            string procName = CMSConfig.prefixDB + "_DataBasePager";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetStoredProcCommand(procName);
            List<FormInputLimitTypeInfo> list = new List<FormInputLimitTypeInfo>();
            FormInputLimitTypeInfo info = null;

            #region 参数
            db.AddInParameter(dbCommand, "@TableName", DbType.String,CMSConfig.prefixDB + "_model_FormInputLimitType");
            db.AddInParameter(dbCommand, "@ShowColumns", DbType.String, "*");
            db.AddInParameter(dbCommand, "@pageNumber", DbType.Int32, pageNumber);
            db.AddInParameter(dbCommand, "@pageSize", DbType.Int32, pageSize);
            db.AddInParameter(dbCommand, "@condition", DbType.String,condition);
            db.AddInParameter(dbCommand, "@orderby", DbType.String,orderby);
            // The procedure fills this with the total number of matching rows, not just the count
            // on the current page.
            db.AddOutParameter(dbCommand, "@recordCount", DbType.Int32, 0);

            #endregion
            try
            {
                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {
                    while (reader.Read())
                    {
                        info = new FormInputLimitTypeInfo();
                        ModelHelper.LoadInfoData(info,reader);
                        list.Add(info);
                    }
                }
                // This is read only after the using block has closed the reader, because SQL
                // Server output parameter values become available only once the reader is closed.
                recordCount = int.Parse(dbCommand.Parameters["@RecordCount"].Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return list;

        }
    }
}
