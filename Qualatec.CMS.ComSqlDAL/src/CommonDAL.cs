/*
 * Runs SQL against the CMS database through Enterprise Library's SqlDatabase, built from
 * DBConfig.CMSConnection, and returns DataSets, model lists or an EnumSubmitResult. Methods taking
 * a SQL string build their own SqlDatabase and command. The overloads taking a SqlDatabase and
 * DbCommand let a caller get a database from GetSqlDatabase, build a parameterised command, and
 * pass both back. Each method calls CloseConnection after the call succeeds. Every catch rethrows
 * a new Exception with the same message and the original as its inner exception, so callers only
 * ever see the outer Exception type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Qualatec.CMS.Config;
using Qualatec.Base;

namespace Qualatec.CMS.ComSqlDAL
{
    public class CommonDAL : ICommonDAL
    {
          #region ICommonDAL 成员
        /// <summary>
        /// 根据条件和分页要求执行查询存储过程
        /// </summary>
        /// <param name="strTableName">工作表名称（视图等）</param>
        /// <param name="strShowColumns">要显示的字段 ，例如"id,uid,username"</param>
        /// <param name="pageNumber">当前页</param>
        /// <param name="pageSize">每页数量</param>
        /// <param name="condition">条件</param>
        /// <param name="orderby">排序</param>
        /// <param name="recordCount">总数量</param>
        /// <returns></returns>
        public DataSet GetListByPager(string strTableName, string strShowColumns, int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            DataSet dsRet = new DataSet();
            // The procedure name is the configured prefix plus a fixed suffix; a prefix of "cms"
            // gives "cms_DataBasePager".
            string __sp__ = CMSConfig.prefixDB + "_DataBasePager";
            SqlDatabase dbSql = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = dbSql.GetStoredProcCommand(__sp__);
            dbSql.AddInParameter(cmd, "@TableName", DbType.String, strTableName);
            dbSql.AddInParameter(cmd, "@ShowColumns", DbType.String, strShowColumns);
            dbSql.AddInParameter(cmd, "@pageNumber", DbType.Int32, pageNumber);
            dbSql.AddInParameter(cmd, "@pageSize", DbType.Int32, pageSize);
            dbSql.AddInParameter(cmd, "@condition", DbType.String, condition);
            dbSql.AddInParameter(cmd, "@orderby", DbType.String, orderby);
            // The total row count comes back through this output parameter rather than in the
            // DataSet.
            dbSql.AddOutParameter(cmd, "@recordCount", DbType.Int32, 0);
            try
            {
                using (dsRet = dbSql.ExecuteDataSet(cmd)) { }
                // The output value is read only after execution has finished. A null value becomes
                // an empty string here, and int.Parse then throws a FormatException, which the
                // catch below wraps.
                recordCount = int.Parse(cmd.Parameters["@RecordCount"].Value.ToString());
                CloseConnection(cmd);
            }
            catch (Exception ex)
            {
                // Because the method throws here, the out parameter needs no value on this path.
                throw new Exception(ex.Message, ex);
            }

            return dsRet;
        }


        /// <summary>
        /// 执行数据库更新操作 
        /// </summary>
        /// <param name="strSqlString">sql语句</param>
        /// <returns></returns>
        public EnumSubmitResult ExeSQLQuery(string strSqlString)
        {
            SqlDatabase dbSql = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = dbSql.GetSqlStringCommand(strSqlString);
            // Starts as Failed and becomes Success only once ExecuteNonQuery returns. Any error is
            // rethrown, so the caller receives Success or an exception.
            EnumSubmitResult enumResult = EnumSubmitResult.Failed;
            try
            {
                dbSql.ExecuteNonQuery(cmd);
                enumResult = EnumSubmitResult.Success;
                CloseConnection(cmd);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return enumResult;
        }

        /// <summary>
        /// 根据条件获取数据模型
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="strSelectQuery"></param>
        /// <returns></returns>
        public List<T> GetListByCondition<T>(string strSelectQuery)
        {
            // The query text runs exactly as given, with no parameters added.
            SqlDatabase dbSql = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = dbSql.GetSqlStringCommand(strSelectQuery);
            List<T> lstRetModel = new List<T>();
            T model = default(T);
            try
            {
                using (IDataReader dr = dbSql.ExecuteReader(cmd))
                {
                    while (dr.Read())
                    {
                        // T needs a public parameterless constructor; otherwise creation throws
                        // and the catch wraps the error.
                        model = Activator.CreateInstance<T>();
                        // Each new instance is handed to ModelHelper.LoadInfoData while the reader
                        // is positioned on the current row.
                        ModelHelper.LoadInfoData(model, dr);
                        lstRetModel.Add(model);
                    }
                }
                // Runs after the reader's using block has disposed it; a query with no rows yields
                // an empty list, not null.
                CloseConnection(cmd);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return lstRetModel;
        }
        public DataSet GetDataSet(string strSelectQuery)
        {
            DataSet ds = new DataSet();
            SqlDatabase dbSql = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = null; 
            cmd = dbSql.GetSqlStringCommand(strSelectQuery);
            try
            {
                using (ds = dbSql.ExecuteDataSet(cmd)) { }
                CloseConnection(cmd); 
                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// The caller owns the database and command, so parameters can be added before this call.
        /// </summary>
        public DataSet GetDataSet(SqlDatabase oSqlDatabase, DbCommand oDbCommand)
        {
            DataSet ds = null;
            try
            {
                using (ds = oSqlDatabase.ExecuteDataSet(oDbCommand)) { }
                CloseConnection(oDbCommand);
                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        public DataSet GetDataSet(SqlDatabase oSqlDatabase, DbCommand oDbCommand,out int recordCount)
        {
            DataSet ds = null;
            recordCount = 0;
            try
            {
                using (ds = oSqlDatabase.ExecuteDataSet(oDbCommand))
                {
                    // If the result has no tables, recordCount keeps the 0 set above.
                    if (ds.Tables.Count > 0)
                    {
                        // The count is read from the first column of the first row of the first
                        // table, so the command must put the total there.
                        recordCount = Convert.ToInt32(ds.Tables[0].Rows[0][0]);
                    }
                }
                CloseConnection(oDbCommand);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            // Negative counts are clamped to zero; -1 becomes 0.
            recordCount = recordCount > 0 ? recordCount : 0;
            return ds;
        }

        /// <summary>
        /// Returns a new instance on every call, for use with the overloads that take a
        /// SqlDatabase.
        /// </summary>
        public SqlDatabase GetSqlDatabase()
        {
            return new SqlDatabase(DBConfig.CMSConnection);
        }

        /// <summary>
        /// Works like ExeSQLQuery but runs a caller-built command, so it returns Success or throws.
        /// </summary>
        public EnumSubmitResult ExeByCommandSqlDatabase(SqlDatabase oSqlDatabase, DbCommand oDbCommand)
        {
            EnumSubmitResult enumResult = EnumSubmitResult.Failed;
            try
            {
                oSqlDatabase.ExecuteNonQuery(oDbCommand);
                enumResult = EnumSubmitResult.Success;
                CloseConnection(oDbCommand);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return enumResult;
        }

        public void CloseConnection(DbCommand oDbCommand)
        {
            // A null command or a command without a connection is ignored; otherwise only that
            // command's connection is closed.
            if (oDbCommand != null)
                if (oDbCommand.Connection != null)
                    oDbCommand.Connection.Close();
        }
        #endregion
    }
}
