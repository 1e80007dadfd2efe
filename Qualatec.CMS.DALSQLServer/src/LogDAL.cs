/*
 * Reads and writes log records in the SQL Server table named by CMSConfig.prefixDB plus
 * "_sys_Log", and implements ILogDAL. Each method builds its own Enterprise Library SqlDatabase
 * from DBConfig.CMSConnection, so calls share no connection or state. Saving and paging go through
 * stored procedures whose names also carry the prefix, while lookups, lists and deletes run SQL
 * text built in code. ModelHelper.LoadInfoData maps each result row onto a LogInfo. Database
 * errors are rethrown as a new Exception that keeps the original as InnerException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;

using Qualatec.CMS.Config;
using Qualatec.Base;
using Qualatec.CMS.Model;
using Qualatec.CMS.DALFactory;
namespace Qualatec.CMS.DALSQLServer
{
    /// <summary>
    /// 数据库访问类:LogDAL
    /// </summary>
    public class LogDAL:ILogDAL
    {
        /// <summary>
        /// 保存记录
        /// </summary>
        /// <param name="info">Qualatec.CMS.Model.LogInfo</param>
        public EnumSubmitResult Save(LogInfo info)
        {
            // The procedure name uses the same configured prefix as the tables, so a database with
            // another prefix needs procedures named to match.
            string SaveProcName = CMSConfig.prefixDB + "_Log_Save";

            SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand(SaveProcName);
            //输入参数
            database.AddInParameter(dbCommand, "@Type", DbType.Int32, info.Type);
            database.AddInParameter(dbCommand, "@Detail", DbType.String, info.Detail);
            database.AddInParameter(dbCommand, "@AddTime", DbType.DateTime, info.AddTime);
            database.AddInParameter(dbCommand, "@AddUserId", DbType.Int32, info.AddUserId);

            //输出参数 
            database.AddParameter(dbCommand, "@LogId", DbType.Int32, ParameterDirection.InputOutput, null, DataRowVersion.Default, info.LogId);
            EnumSubmitResult Result = EnumSubmitResult.Fail;
            try
            {
                database.ExecuteNonQuery(dbCommand);
                // @LogId is sent in both directions with the current LogId and read back after
                // execution, so the caller's LogInfo ends up holding whatever id the procedure
                // wrote to it.
                info.LogId = (Int32)database.GetParameterValue(dbCommand, "@LogId");
                Result = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                // Any failure, including the cast of @LogId, is rethrown carrying the original
                // message and inner exception, so on error this method throws rather than
                // returning Fail.
                throw new Exception(ex.Message, ex);
            }

            return Result;
        }
        /// <summary>
        /// 根据ID得到一个对象实体:LogInfo
        /// </summary>
        /// <param name="id">唯一标识</param>
        /// <returns></returns>
        public LogInfo GetInfoById(int id)
        {
            // The id is an int, so the WHERE clause holds only digits; id 5 gives SELECT * FROM
            // <prefix>_sys_Log WHERE LogId=5.
            string SQLText = "SELECT * FROM " + CMSConfig.prefixDB + "_sys_Log WHERE LogId=" + id;

            SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
            System.Data.Common.DbCommand dbCommand = database.GetSqlStringCommand(SQLText);

            LogInfo info = null;

            try
            {
                using (IDataReader dr = database.ExecuteReader(dbCommand))
                {
                    // Only the first row is read; if no row matches, info stays null and the
                    // method returns null.
                    if (dr.Read())
                    {
                        info = new LogInfo();
                        ModelHelper.LoadInfoData(info, dr);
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
        /// 根据ID删除对象实体
        /// </summary>
        /// <param name="id">唯一标识</param>
        /// <returns></returns>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            // Passes the single id to the list form, so single and batch deletes run the same
            // statement.
            return DeleteInfoByIds(id.ToString());
        }
        /// <summary>
        /// 根据ID删除对象实体
        /// </summary>
        /// <param name="ids">唯一标识</param>
        /// <returns></returns>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            List<string> idList = new List<string>();
            // A null ids is treated as empty. Each comma-separated piece is trimmed and kept only
            // if it parses as an int, and is written back from the parsed value; " 3, x ,07"
            // yields 3 and 7, giving IN(3,7).
            foreach (string item in (ids ?? "").Split(','))
            {
                int value;
                if (int.TryParse(item.Trim(), out value))
                    idList.Add(value.ToString());
            }
            // If no piece parses, the IN list is empty, the server rejects the statement, and the
            // execute below throws.
            string SQLText = "DELETE FROM " + CMSConfig.prefixDB + "_sys_Log WHERE LogId in(" + string.Join(",", idList) + ")";

            SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
            System.Data.Common.DbCommand dbCommand = database.GetSqlStringCommand(SQLText);
            EnumSubmitResult Result = EnumSubmitResult.Fail;
            try
            {
                database.ExecuteNonQuery(dbCommand);
                Result = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return Result;
        }
        /// <summary>
        /// 根据条件得到List<LogInfo>泛型集合
        /// </summary>
        /// <returns></returns>
        public List<LogInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            string SQLText = "SELECT ";
            // A topn of zero or less leaves out TOP and returns every matching row.
            if (topn > 0)
            {
                SQLText += " TOP " + topn;
            }
            // WHERE 1=1 lets condition be appended as it stands, so a caller's condition must
            // begin with its own connector, such as " AND Type=1".
            SQLText += " * FROM " + CMSConfig.prefixDB + "_sys_Log WHERE 1=1";
            if (condition != "")
            {
                SQLText += condition;
            }
            // An empty orderby falls back to newest first by LogId.
            if (orderby != "")
            {
                SQLText += " ORDER BY " + orderby;
            }
            else
            {
                SQLText += " ORDER BY LogId DESC";
            }
            SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
            System.Data.Common.DbCommand dbCommand = database.GetSqlStringCommand(SQLText);

            List<LogInfo> li = new List<LogInfo>();
            LogInfo info = null;

            try
            {
                using (IDataReader dr = database.ExecuteReader(dbCommand))
                {
                    while (dr.Read())
                    {
                        info = new LogInfo();
                        ModelHelper.LoadInfoData(info, dr);
                        li.Add(info);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return li;
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        /// <returns></returns>
        public List<LogInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // A shared pager procedure does the paging. It receives the table name, column list,
            // page number, page size, filter and sort as parameters and applies condition and
            // orderby itself.
            string SaveProcName = CMSConfig.prefixDB + "_DataBasePager";

            SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand(SaveProcName);

            List<LogInfo> li = new List<LogInfo>();
            LogInfo info = null;

            //输入参数
            database.AddInParameter(dbCommand, "@TableName", DbType.String, CMSConfig.prefixDB + "_sys_Log");
            database.AddInParameter(dbCommand, "@ShowColumns", DbType.String, "*");
            database.AddInParameter(dbCommand, "@pageNumber", DbType.Int32, pageNumber);
            database.AddInParameter(dbCommand, "@pageSize", DbType.Int32, pageSize);
            database.AddInParameter(dbCommand, "@condition", DbType.String, condition);
            database.AddInParameter(dbCommand, "@orderby", DbType.String, orderby);

            //输出参数  
            //注意：OUPUT类型参数，把值与方向一起传入接口，确保设定默认值 ，否则执行将出错
            database.AddOutParameter(dbCommand, "@recordCount", DbType.Int32, 0);


            try
            {
                using (IDataReader dr = database.ExecuteReader(dbCommand))
                {
                    while (dr.Read())
                    {
                        info = new LogInfo();
                        ModelHelper.LoadInfoData(info, dr);
                        li.Add(info);
                    }
                }
                // The count is read only after the reader's using block has closed it, because
                // ADO.NET fills a stored procedure's output parameters once its result set is
                // closed.
                recordCount = int.Parse(dbCommand.Parameters["@RecordCount"].Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return li;
        }
    }
}
