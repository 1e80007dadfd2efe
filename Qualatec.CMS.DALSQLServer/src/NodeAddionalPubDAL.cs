/*
 * Stores and queries rows of the CMSConfig.prefixDB + "_node_NodeAddionalPub" table on the SQL
 * Server database named by DBConfig.CMSConnection. Every method builds its own SqlDatabase and
 * command, so calls share no state and none has to come before another. Save runs a stored
 * procedure and copies the key it returns back into the entity. Reads map each row onto a
 * NodeAddionalPubInfo with ModelHelper.LoadInfoData, paging goes through the shared _DataBasePager
 * procedure, and the single-id delete runs through the list delete. Exceptions thrown inside each
 * try block are rethrown as a plain Exception that carries the original as InnerException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Qualatec.CMS.DALFactory;
using Qualatec.CMS.Model;
using Qualatec.CMS.Config;
using Qualatec.Base;

namespace Qualatec.CMS.DALSQLServer
{
    /// <summary>
    /// 节点附属节点发布表数据层
    /// </summary>
    public class NodeAddionalPubDAL : INodeAddionalPubDAL
    {
        /// <summary>
        /// 保存节点附属节点发布表
        /// </summary>
        /// <param name="info">节点附属节点发布表数据实体</param>
        /// <returns>操作是否成功</returns>
        public EnumSubmitResult Save(NodeAddionalPubInfo info)
        {
            //创建存储过程命令
            string spName = CMSConfig.prefixDB + "_NodeAddionalPub_Save";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetStoredProcCommand(spName);
            //输入参数
            db.AddInParameter(cmd, "@NodeId", DbType.Int32, info.NodeId);
            db.AddInParameter(cmd, "@Template", DbType.String, info.Template);
            db.AddInParameter(cmd, "@PubName", DbType.String, info.PubName);
            db.AddInParameter(cmd, "@PageName", DbType.String, info.PageName);
            db.AddInParameter(cmd, "@SelfPSN", DbType.String, info.SelfPSN);
            db.AddInParameter(cmd, "@SelfPSNURL", DbType.String, info.SelfPSNURL);
            db.AddInParameter(cmd, "@Root", DbType.String, info.Root);
            db.AddInParameter(cmd, "@Url", DbType.String, info.Url);
            db.AddInParameter(cmd, "@Intro", DbType.String, info.Intro);
            db.AddInParameter(cmd, "@UpdateTime", DbType.DateTime, info.UpdateTime);
            db.AddInParameter(cmd, "@UpdateUserId", DbType.Int32, info.UpdateUserId);
            db.AddInParameter(cmd, "@AddTime", DbType.DateTime, info.AddTime);
            db.AddInParameter(cmd, "@AddUserId", DbType.Int32, info.AddUserId);
            // The key goes both ways: the entity's current NodeAddionalPubId is sent in, and after
            // execution the value the procedure left in this parameter is copied back into info,
            // so info carries it when Save returns.
            db.AddParameter(cmd, "@NodeAddionalPubId", DbType.Int32,ParameterDirection.InputOutput, null, DataRowVersion.Default, info.NodeAddionalPubId);
            // Fail remains only when the try block throws, and then the exception propagates
            // instead, so whenever Save returns the result is Success.
            EnumSubmitResult submitResult = EnumSubmitResult.Fail;
            try
            {
                db.ExecuteNonQuery(cmd);
                // The value is unboxed straight to int, so the parameter must hold an integer once
                // the procedure finishes.
                info.NodeAddionalPubId =(int) db.GetParameterValue(cmd, "@NodeAddionalPubId");
                submitResult = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                // Only the message and the inner exception are kept, so a caller looking for a
                // specific type such as SqlException has to inspect InnerException.
                throw new Exception(ex.Message, ex);
            }
            return submitResult;
        }
        /// <summary>
        /// 根据ID获取数据实体
        /// </summary>
        /// <param name="id">记录ID</param>
        /// <returns>数据实体</returns>
        public NodeAddionalPubInfo GetInfoById(int id)
        {
 	        // Because id is an int, the concatenated text is only digits with an optional minus
 	        // sign.
 	        string sql = "SELECT * FROM " + CMSConfig.prefixDB + "_node_NodeAddionalPub WHERE NodeAddionalPubId=" + id;
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(sql);
            NodeAddionalPubInfo info = null;
            try
            {
                using (IDataReader dr = db.ExecuteReader(cmd))
                {
                    // Only the first row is read; if no row matches, info stays null and null is
                    // returned.
                    if (dr.Read())
                    {
                        info = new NodeAddionalPubInfo();
                        ModelHelper.LoadInfoData(info,dr);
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
        /// 根据ID删除数据
        /// </summary>
        /// <param name="id">记录ID</param>
        /// <returns>操作是否成功</returns>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            // Single and multiple deletes share one statement builder; for example, 42 becomes the
            // list "42".
            return this.DeleteInfoByIds(id.ToString());
        }
        /// <summary>
        /// 根据多个ID删除数据
        /// </summary>
        /// <param name="ids">记录ID集合</param>
        /// <returns>操作是否成功</returns>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            List<string> idList = new List<string>();
            // A null ids is treated as empty, and each comma-separated part is trimmed and kept
            // only if it parses as an Int32. Example: " 3, 07,x,,9999999999" keeps 3 and 7,
            // because "x", the blank part and the out-of-range number are dropped.
            foreach (string part in (ids ?? "").Split(','))
            {
                int parsedId;
                if (int.TryParse(part.Trim(), out parsedId))
                {
                    // The parsed value is written back rather than the raw text, so "07" enters
                    // the statement as 7 and only formatted integers reach the SQL.
                    idList.Add(parsedId.ToString());
                }
            }
            // If no part was kept, the list is empty and the statement ends in "in()" exactly as
            // built; whatever error the server returns is rethrown by the catch below.
            string sql = "DELETE FROM " + CMSConfig.prefixDB + "_node_NodeAddionalPub WHERE NodeAddionalPubId in(" + string.Join(",", idList) + ")";          
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(sql);
            EnumSubmitResult submitResult = EnumSubmitResult.Fail;
            try
            {
                db.ExecuteNonQuery(cmd);
                submitResult = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return submitResult;
        }
        /// <summary>
        /// 根据自定义条件中获取数据列表
        /// </summary>
        /// <param name="condition">条件</param>
        /// <returns>数据列表</returns>
        public List<NodeAddionalPubInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            string sql = "SELECT ";
            // A topn of zero or below adds no row limit.
            if (topn > 0)
            {
                sql += " TOP " + topn;
            }
            sql += " * FROM " + CMSConfig.prefixDB + "_node_NodeAddionalPub WHERE 1=1";
            // condition is appended right after "WHERE 1=1" with nothing in between, so it must
            // begin with a space and a connective, as in " AND NodeId=3". A null condition passes
            // this test but appends nothing.
            if (condition != "")
            {
                sql += condition;
            }
            // Example: topn 5, condition " AND NodeId=3" and orderby "" give "SELECT  TOP 5 * FROM
            // <prefix>_node_NodeAddionalPub WHERE 1=1 AND NodeId=3 ORDER BY NodeAddionalPubId
            // DESC", which puts the highest keys first.
            if (orderby != "")
            {
                sql += " ORDER BY " + orderby;
            }
            else
            {
                sql += " ORDER BY NodeAddionalPubId DESC";
            }
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(sql);
            List<NodeAddionalPubInfo> ls = new List<NodeAddionalPubInfo>();
            NodeAddionalPubInfo info = null;
            try
            {
                using (IDataReader dr = db.ExecuteReader(cmd))
                {
                    while (dr.Read())
                    {
                        info = new NodeAddionalPubInfo();
                        ModelHelper.LoadInfoData(info, dr);
                        ls.Add(info);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ls;
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        /// <param name="pageNumber">当前页码</param>
        /// <param name="pageSize">页面大小</param>
        /// <param name="condition">条件</param>
        /// <param name="orderby">排序</param>
        /// <param name="recordCount">记录个数</param>
        /// <returns>数据列表</returns>
        public List<NodeAddionalPubInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // Paging is left to a shared stored procedure that takes the table name and column
            // list as parameters. pageNumber, pageSize, condition and orderby pass through
            // unchanged, so that procedure decides what they mean.
            string spName = CMSConfig.prefixDB + "_DataBasePager";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetStoredProcCommand(spName);
            List<NodeAddionalPubInfo> ls = new List<NodeAddionalPubInfo>();
            NodeAddionalPubInfo info = null;
            db.AddInParameter(cmd, "@TableName", DbType.String, CMSConfig.prefixDB + "_node_NodeAddionalPub");
            db.AddInParameter(cmd, "@ShowColumns", DbType.String, "*");
            db.AddInParameter(cmd, "@pageNumber", DbType.Int32, pageNumber);
            db.AddInParameter(cmd, "@pageSize", DbType.Int32, pageSize);
            db.AddInParameter(cmd, "@condition", DbType.String, condition);
            db.AddInParameter(cmd, "@orderby", DbType.String, orderby);
            // The trailing 0 is the parameter size, not an initial value; the procedure fills in
            // the count.
            db.AddOutParameter(cmd, "@recordCount", DbType.Int32, 0);
            try
            {
                using (IDataReader dr = db.ExecuteReader(cmd))
                {
                    while (dr.Read())
                    {
                        info = new NodeAddionalPubInfo();
                        ModelHelper.LoadInfoData(info, dr);
                        ls.Add(info);
                    }
                }
                // The output value is read only after the using block has closed the reader,
                // because ADO.NET fills output parameters of a reader command once the reader is
                // closed.
                recordCount = int.Parse(cmd.Parameters["@RecordCount"].Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ls;
        }
        /// <summary>
        /// 获取最大ID
        /// </summary>
        /// <returns>NodeAddionalPubId</returns>
        public int GetMaxId()
        {
            int ID=0;
            // ISNULL turns the MAX of an empty table into 0. The alias gives the single column the
            // entity's key name, so it loads into info and is read back from NodeAddionalPubId
            // below.
            string sql = "SELECT ISNULL( Max(NodeAddionalPubId),0)   AS 'NodeAddionalPubId'  FROM " + CMSConfig.prefixDB + "_node_NodeAddionalPub ";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(sql);
            NodeAddionalPubInfo info = null;
            try
            {
                using (IDataReader dr = db.ExecuteReader(cmd))
                {
                    if (dr.Read())
                    {
                        info = new NodeAddionalPubInfo();
                        ModelHelper.LoadInfoData(info, dr);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            // An aggregate query with no GROUP BY returns one row, so info is normally set. If it
            // is not, ID keeps its starting value of 0.
            if (info != null)
            {
                ID = info.NodeAddionalPubId;
            }
            return ID;
        }
    }
}
