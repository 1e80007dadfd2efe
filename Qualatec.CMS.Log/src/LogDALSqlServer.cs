/*
 * Stores and reads operator log rows in the prefixed _oper_log table through one ICommonDAL
 * instance. Saving and paging go through stored procedures with typed parameters. Deletion and
 * top-n listing build SQL text directly, and deletion first reduces its input to a list of parsed
 * integers. The paged listing passes the table, columns, condition and order to a pager procedure
 * and returns the total through an out argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Qualatec.Base;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.ComSqlDAL;
using Qualatec.CMS.Config;
using Qualatec.CMS.UserManage;
using Qualatec.CMS.Plugin;

namespace Qualatec.CMS.Log
{
    /// <summary>
    /// 操作日志数据库操作类
    /// </summary>
    public class LogDALSqlServer
    {
        /// <summary>
        /// Created for each LogDALSqlServer object, and LogManage creates a new LogDALSqlServer for
        /// each call.
        /// </summary>
        private ICommonDAL mICommonDAL = ICommonDALAccess.GetInstance();
        #region save、update、delete、getlist 相关


        /// <summary>
        /// 保存当前用户操作日志
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="UserName"></param>
        /// <param name="IP"></param>
        /// <param name="Action"></param>
        /// <param name="ActionURL"></param>
        /// <param name="AddTime"></param>
        /// <returns></returns>
        public EnumSubmitResult SaveLog(int UserID, string UserName, string IP, string Action, string ActionURL, DateTime AddTime)
        {
            string storedProcName = CMSConfig.prefixDB + "_oper_log_Save";
            SqlDatabase database = mICommonDAL.GetSqlDatabase();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);

            database.AddInParameter(dbCommand, "@UserID", DbType.Int32, UserID);
            database.AddInParameter(dbCommand, "@UserName", DbType.String, UserName);
            database.AddInParameter(dbCommand, "@IP", DbType.String, IP);
            database.AddInParameter(dbCommand, "@Action", DbType.String, Action);
            database.AddInParameter(dbCommand, "@ActionURL", DbType.String, ActionURL);
            database.AddInParameter(dbCommand, "@AddTime", DbType.DateTime, AddTime);
            database.AddParameter(dbCommand, "@LogID", DbType.Int32, ParameterDirection.InputOutput, null, DataRowVersion.Default, 0);

            return mICommonDAL.ExeByCommandSqlDatabase(database, dbCommand);
        }



        /// <summary>
        /// 删除日志
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            // Converts the single id to text so it goes through the same list deletion.
            return DeleteInfoByIds(id.ToString());
        }

        /// <summary>
        /// 删除日志
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            List<string> safeIds = new List<string>();
            // Splits on commas and keeps only the pieces that parse as int after trimming,
            // re-rendered as text; for example, " 5, x,7" yields 5,7. A null ids is treated as
            // empty.
            foreach (string part in (ids ?? string.Empty).Split(','))
            {
                int value;
                if (int.TryParse(part.Trim(), out value))
                {
                    safeIds.Add(value.ToString());
                }
            }
            string strSQL = "DELETE FROM " + CMSConfig.prefixDB + "_oper_log WHERE [LogID] in(" + string.Join(",", safeIds) + ")";
            return mICommonDAL.ExeSQLQuery(strSQL);
        }



        /// <summary>
        /// 基础查询数据，获取列表.
        /// </summary>
        /// <param name="topn">获取前n条,0=所有</param>
        /// <param name="condition">查询条件</param>
        /// <param name="orderby">排序字段 与 DESC ASC</param>
        /// <returns></returns>
        public DataSet GetListByCondition(int topn, string condition, string orderby)
        {
            string sql_topn = "SELECT ";
            // A topn of 0 or less adds no TOP, so all matching rows are returned.
            if (topn > 0)
            {
                sql_topn += " TOP " + topn;
            }
            sql_topn += " * FROM " + CMSConfig.prefixDB + "_oper_log WHERE 1=1";
            // condition is appended right after WHERE 1=1 with no separator, so it must begin with
            // a space and AND, as in " AND UserID=3".
            if (condition != "")
            {
                sql_topn += condition;
            }

            if (orderby != "")
            {
                sql_topn += " ORDER BY " + orderby;
            }
            else
            {
                // With an empty orderby, the highest log ids come first.
                sql_topn += " ORDER BY LogID DESC";
            }

            return mICommonDAL.GetDataSet(sql_topn);

        }

        /// <summary>
        /// 基础查询数据，以分页的方式获取列表.
        /// </summary>
        /// <param name="pageNumber">页码</param>
        /// <param name="pageSize">每页条数</param>
        /// <param name="condition">查询条件</param>
        /// <param name="orderby">排序方式</param>
        /// <param name="recordCount">out 获取记录总数</param>
        /// <returns></returns>
        public DataSet GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            string storedProcName = CMSConfig.prefixDB + "_DataBasePager";
            SqlDatabase database = mICommonDAL.GetSqlDatabase();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);

            // The pager procedure receives the table name and column list as parameter values
            // rather than being tied to this table.
            database.AddInParameter(dbCommand, "@TableName", DbType.String, CMSConfig.prefixDB + "_oper_log");
            database.AddInParameter(dbCommand, "@ShowColumns", DbType.String, "*");
            database.AddInParameter(dbCommand, "@pageNumber", DbType.Int32, pageNumber);
            database.AddInParameter(dbCommand, "@pageSize", DbType.Int32, pageSize);
            database.AddInParameter(dbCommand, "@condition", DbType.String, condition);
            database.AddInParameter(dbCommand, "@orderby", DbType.String, orderby);
            // @recordCount is the output parameter that carries the total row count.
            database.AddOutParameter(dbCommand, "@recordCount", DbType.Int32, 0);

            recordCount = 0;
            // recordCount is set to 0 before the call and then filled through GetDataSet's out
            // argument.
            DataSet ds = mICommonDAL.GetDataSet(database, dbCommand, out recordCount);
            return ds;
        }

        #endregion
    }
}
