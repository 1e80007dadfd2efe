/*
 * Reads and writes the prefixed NodeContentSort table on SQL Server through the Enterprise Library
 * data block. Saving goes through a stored procedure. Reads and deletes by id use inline SQL.
 * There is a filtered top-N list and a paged list that goes through a shared pager procedure.
 * Every method builds its own SqlDatabase from DBConfig.CMSConnection, so no state carries over
 * between calls, and ModelHelper.LoadInfoData maps each row onto a new NodeContentSortInfo. Each
 * catch wraps the error in a new Exception with the same message and rethrows it, so a caller gets
 * either a result or an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Qualatec.CMS.Config;
using Qualatec.CMS.DALFactory;
using Qualatec.CMS.Model;
using Qualatec.Base;

namespace Qualatec.CMS.DALSQLServer
{
    /// <summary>
    /// DeleteInfoById is routed through DeleteInfoByIds, so single and batch deletes share one
    /// id-filtering path.
    /// </summary>
    public class NodeContentSortDAL : INodeContentSortDAL
    {
        ///<summary>
        ///保存
        ///</summary>
        ///<param name="info">对象</param>
        public EnumSubmitResult Save(NodeContentSortInfo info)
        {
            // The procedure name is the configured prefix followed by _NodeContentSort_Save; the
            // table names below carry the same prefix.
            string cmdText = CMSConfig.prefixDB + "_NodeContentSort_Save";

            Database db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetStoredProcCommand(cmdText);
            db.AddInParameter(dbCommand, "@NodeId", DbType.Int32, info.NodeId);
            db.AddInParameter(dbCommand, "@KeyWord", DbType.String, info.KeyWord);
            db.AddInParameter(dbCommand, "@Name", DbType.String, info.Name);
            db.AddInParameter(dbCommand, "@Description", DbType.String, info.Description);
            db.AddInParameter(dbCommand, "@AddTime", DbType.DateTime, info.AddTime);
            db.AddInParameter(dbCommand, "@AddUserId", DbType.Int32, info.AddUserId);
            // NodeContentSortId is passed both ways: the current id goes in, and whatever value
            // the procedure leaves in the parameter is read back after execution.
            db.AddParameter(dbCommand, "@NodeContentSortId", DbType.Int32, ParameterDirection.InputOutput, null, DataRowVersion.Default, info.NodeContentSortId);
            // Error is only the starting value: the try either sets OK or the catch rethrows, so
            // this method never actually returns Error.
            EnumSubmitResult result = EnumSubmitResult.Error;
            try
            {
                db.ExecuteNonQuery(dbCommand);
                // The output value is copied onto the caller's info object, so after Save the same
                // instance carries the id the procedure reported.
                info.NodeContentSortId = (int)db.GetParameterValue(dbCommand, "@NodeContentSortId");
                result = EnumSubmitResult.OK;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        ///<summary>
        ///获取某一个对象
        ///</summary>
        ///<param name="id">编号</param>
        public NodeContentSortInfo GetInfoById(int id)
        {
            // The id is an int, so only its digits are concatenated into the WHERE clause.
            string strSql = "SELECT * FROM " + CMSConfig.prefixDB + "_node_NodeContentSort WHERE NodeContentSortId=" + id;
            Database db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetSqlStringCommand(strSql);
            NodeContentSortInfo info = null;
            try
            {
                using (IDataReader dataReader = db.ExecuteReader(dbCommand))
                {
                    // Only the first row is read; when no row matches, info stays null and null is
                    // returned.
                    if (dataReader.Read())
                    {
                        info = new NodeContentSortInfo();
                        ModelHelper.LoadInfoData(info, dataReader);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return info;
        }
        ///<summary>
        ///删除某一个对象
        ///</summary>
        ///<param name="id">编号</param>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            // The single id becomes a one-element list such as "5" and is handled by the batch
            // path.
            return DeleteInfoByIds(id.ToString());
        }
        ///<summary>
        ///删除多个对象
        ///</summary>
        ///<param name="ids">编号</param>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            List<string> idList = new List<string>();
            // A null ids is treated as empty. Each comma-separated piece is trimmed and kept only
            // if it parses as an Int32, then written back in canonical form, so " 3, x ,007"
            // becomes "3,7".
            foreach (string part in (ids ?? "").Split(','))
            {
                int value;
                if (int.TryParse(part.Trim(), out value))
                {
                    idList.Add(value.ToString());
                }
            }
            ids = string.Join(",", idList);
            // Only the re-emitted integers from the loop above reach the IN list.
            string strSql = "DELETE FROM " + CMSConfig.prefixDB + "_node_NodeContentSort WHERE NodeContentSortId in(" + ids + ")";
            Database db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetSqlStringCommand(strSql);
            EnumSubmitResult result = EnumSubmitResult.Error;
            try
            {
                db.ExecuteNonQuery(dbCommand);
                result = EnumSubmitResult.OK;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }
        ///<summary>
        ///获取列表页
        ///</summary>
        ///<param name="topn">条数</param>
        ///<param name="condition">条件</param>
        ///<param name="orderby">排序</param>
        public List<NodeContentSortInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            string strSql = "SELECT ";
            // A topn of zero or less leaves out TOP and returns every matching row; topn 10 gives
            // "SELECT  TOP 10 * FROM ...".
            if (topn > 0)
            {
                strSql += " TOP " + topn;
            }
            // WHERE 1=1 lets condition be appended as is, so a caller must supply its own leading
            // space and AND, for example " AND NodeId=4".
            strSql += " * FROM " + CMSConfig.prefixDB + "_node_NodeContentSort WHERE 1=1";
            if (condition != "")
            {
                strSql += condition;
            }
            if (orderby != "")
            {
                strSql += " ORDER BY " + orderby;
            }
            else
            {
                // With no orderby supplied, rows come back newest id first.
                strSql += " ORDER BY NodeContentSortId DESC";
            }

            Database db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetSqlStringCommand(strSql);
            List<NodeContentSortInfo> entitys = new List<NodeContentSortInfo>();
            NodeContentSortInfo info = null;
            try
            {
                using (IDataReader dataReader = db.ExecuteReader(dbCommand))
                {
                    while (dataReader.Read())
                    {
                        info = new NodeContentSortInfo();
                        ModelHelper.LoadInfoData(info, dataReader);
                        entitys.Add(info);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return entitys;
        }
        ///<summary>
        ///获取列表页
        ///</summary>
        ///<param name="pageNumber">当前页码</param>
        ///<param name="pageSize">每页大小</param>
        ///<param name="recordCount">总数</param>
        ///<param name="condition">条件</param>
        ///<param name="orderby">排序</param>
        public List<NodeContentSortInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // The shared pager procedure receives the table name, column list, page, page size,
            // condition and orderby, and does the row selection and counting itself.
            string cmdText = CMSConfig.prefixDB + "_DataBasePager";
            Database db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetStoredProcCommand(cmdText);
            List<NodeContentSortInfo> infos = new List<NodeContentSortInfo>();
            NodeContentSortInfo info = null;

            db.AddInParameter(dbCommand, "@TableName", DbType.String, CMSConfig.prefixDB + "_node_NodeContentSort");
            db.AddInParameter(dbCommand, "@ShowColumns", DbType.String, "*");
            db.AddInParameter(dbCommand, "@pageNumber", DbType.Int32, pageNumber);
            db.AddInParameter(dbCommand, "@pageSize", DbType.Int32, pageSize);
            db.AddInParameter(dbCommand, "@condition", DbType.String, condition);
            db.AddInParameter(dbCommand, "@orderby", DbType.String, orderby);
            db.AddOutParameter(dbCommand, "@recordCount", DbType.Int32, 0);

            try
            {
                using (IDataReader dataReader = db.ExecuteReader(dbCommand))
                {
                    while (dataReader.Read())
                    {
                        info = new NodeContentSortInfo();
                        ModelHelper.LoadInfoData(info, dataReader);
                        infos.Add(info);
                    }
                }
                // The total is read only after the reader has been disposed, because SqlClient
                // fills output parameters once the data reader is closed.
                recordCount = int.Parse(dbCommand.Parameters["@RecordCount"].Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return infos;
        }
    }
}
