/*
 * Maps NodeGroupInfo objects to and from the prefixed _node_NodeGroup table using Enterprise
 * Library's SqlDatabase. Save sends every field to a prefixed save procedure and writes the key it
 * returns back into the object. Lookup by id, filtered listing and deletion use SQL text built
 * here, while paged listing delegates to the shared _DataBasePager procedure. Each result row is
 * loaded into a fresh NodeGroupInfo by ModelHelper.LoadInfoData. There is no shared state, because
 * every method creates its own SqlDatabase from DBConfig.CMSConnection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Qualatec.Base;
using Qualatec.CMS.DALFactory;
using Qualatec.CMS.Model;
using Qualatec.CMS.Config;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace Qualatec.CMS.DALSQLServer
{
    /// <summary>
    /// 表NodeGroup的SqlServer数据层实现
    /// </summary>
    public class NodeGroupDAL : INodeGroupDAL
    {
        /// <summary>
        /// 保存全部信息的更新、添加（调用事先定义好的存储过程）
        /// </summary>
        public EnumSubmitResult Save(NodeGroupInfo info)
        {
            // The prefix from CMSConfig selects which database objects are used; the same prefix
            // is applied to the table names below.
            string SP_Name = CMSConfig.prefixDB + "_NodeGroup_Save";
            SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = database.GetStoredProcCommand(SP_Name);
            database.AddInParameter(dbCommand, "@KeyWord", DbType.String, info.KeyWord);
            database.AddInParameter(dbCommand, "@Name", DbType.String, info.Name);
            // Nodeids is passed through as a single string, unchanged.
            database.AddInParameter(dbCommand, "@Nodeids", DbType.String, info.Nodeids);
            database.AddInParameter(dbCommand, "@AddTime", DbType.DateTime, info.AddTime);
            database.AddInParameter(dbCommand, "@AddUserId", DbType.Int32, info.AddUserId);
            
            // NodeGroupId travels both ways: the current value is the input, and the procedure's
            // written-back value is read after execution.
            database.AddParameter(dbCommand, "@NodeGroupId", DbType.Int32, ParameterDirection.InputOutput, null, DataRowVersion.Default, info.NodeGroupId);

            // The catch always rethrows, so Fail is never actually returned; callers get Ok or an
            // exception.
            EnumSubmitResult executeResult = EnumSubmitResult.Fail;

            try
            {
                database.ExecuteNonQuery(dbCommand);
                // This makes the caller's object hold the key the procedure reports, which matters
                // after an insert; a null output value would make this cast throw.
                info.NodeGroupId = (Int32)database.GetParameterValue(dbCommand, "@NodeGroupId");
                executeResult = EnumSubmitResult.Ok;
            }
            catch (Exception ex)
            {
                // The rethrown Exception keeps the message, and the original exception is kept as
                // its inner exception.
                throw new Exception(ex.Message, ex);
            }
            return executeResult;
        }

        /// <summary>
        /// 通过primarykey获取一条数据（未经过存储过程）
        /// </summary>
        public NodeGroupInfo GetInfoById(int id)
        {
            string strSql;
            SqlDatabase database;
            DbCommand dbCommand;
            NodeGroupInfo info;
            IDataReader idr;

            // The int id is concatenated into the text, so it contributes only a number to the
            // WHERE clause.
            strSql = "SELECT * FROM " + CMSConfig.prefixDB + "_node_NodeGroup WHERE NodeGroupId=" + id;
            database = new SqlDatabase(DBConfig.CMSConnection);
            dbCommand = database.GetSqlStringCommand(strSql);
            info = null;
            try
            {
                using (idr = database.ExecuteReader(dbCommand))
                {
                    // At most one row is read; if none exists, the method returns null rather than
                    // an empty object.
                    if (idr.Read())
                    {
                        info = new NodeGroupInfo();
                        ModelHelper.LoadInfoData(info, idr);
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
        /// 通过primarykey删除一条数据
        /// </summary>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            // Reuses the list delete with a one-element list.
            return DeleteInfoByIds(id.ToString());
        }
        /// <summary>
        /// 通过primarykey列表删除多条数据，ids是由逗号分隔的序列
        /// </summary>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            string strSql;
            SqlDatabase database;
            DbCommand dbCommand;
            EnumSubmitResult executeResult;
            List<string> safeIds;
            int value;

            safeIds = new List<string>();
            // A null ids string is treated as empty; parts that do not parse as int are dropped,
            // so "7,,abc, 9" becomes "7,9" in the IN clause.
            foreach (string part in (ids ?? "").Split(','))
            {
                if (int.TryParse(part.Trim(), out value))
                {
                    safeIds.Add(value.ToString());
                }
            }

            // Only the re-serialised integers reach the statement text.
            strSql = "DELETE FROM " + CMSConfig.prefixDB + "_node_NodeGroup WHERE NodeGroupId in(" + string.Join(",", safeIds.ToArray()) + ")";
            database = new SqlDatabase(DBConfig.CMSConnection);
            dbCommand = database.GetSqlStringCommand(strSql);
            executeResult = EnumSubmitResult.Fail;

            try
            {
                database.ExecuteNonQuery(dbCommand);
                executeResult = EnumSubmitResult.Ok;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return executeResult;
        }

        /// <summary>
        /// 获取满足条件的结果集（condition是类似："AND id=0 AND name='admin'"的条件语句）（未经过存储过程）
        /// </summary>
        public List<NodeGroupInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            string strSql;
            SqlDatabase database;
            DbCommand dbCommand;
            List<NodeGroupInfo> infoList;
            NodeGroupInfo info;
            IDataReader idr;

            strSql = "SELECT ";
            // Nonpositive topn means no row limit; topn 5 produces "SELECT  TOP 5 * FROM ...".
            if (topn > 0)
            {
                strSql += " TOP " + topn;
            }
            strSql += " * FROM " + CMSConfig.prefixDB + "_node_NodeGroup WHERE 1=1";
            // The condition text is glued directly onto "WHERE 1=1", so it has to start with a
            // space and AND, for example " AND KeyWord='k'"; null counts as non-empty here and
            // adds nothing.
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
                // Without an orderby, the newest NodeGroupId comes first.
                strSql += " ORDER BY NodeGroupId DESC";
            }

            database = new SqlDatabase(DBConfig.CMSConnection);
            dbCommand = database.GetSqlStringCommand(strSql);
            infoList = new List<NodeGroupInfo>();
            info = null;
            try
            {
                using (idr = database.ExecuteReader(dbCommand))
                {
                    while (idr.Read())
                    {
                        info = new NodeGroupInfo();
                        ModelHelper.LoadInfoData(info, idr);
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
        /// 获取分页记录。
        /// </summary>
        public List<NodeGroupInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            string SP_Name = CMSConfig.prefixDB + "_DataBasePager";
            SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = database.GetStoredProcCommand(SP_Name);
            List<NodeGroupInfo> infoList = new List<NodeGroupInfo>();
            NodeGroupInfo info = null;

            // Everything the pager procedure needs is passed as a parameter, including the
            // prefixed table name and "*" as the column list; the count comes back through
            // @recordCount.
            database.AddInParameter(dbCommand, "@TableName", DbType.String, CMSConfig.prefixDB + "_node_NodeGroup");
            database.AddInParameter(dbCommand, "@ShowColumns", DbType.String, "*");
            database.AddInParameter(dbCommand, "@pageNumber", DbType.Int32, pageNumber);
            database.AddInParameter(dbCommand, "@pageSize", DbType.Int32, pageSize);
            database.AddInParameter(dbCommand, "@condition", DbType.String, condition);
            database.AddInParameter(dbCommand, "@orderby", DbType.String, orderby);
            database.AddOutParameter(dbCommand, "@recordCount", DbType.Int32, 0);

            try
            {
                // The using block closes the reader before the output parameter is read, because
                // ADO.NET populates output parameters of a SqlCommand only once its reader is
                // closed.
                using (IDataReader idr = database.ExecuteReader(dbCommand))
                {
                    while (idr.Read())
                    {
                        info = new NodeGroupInfo();
                        ModelHelper.LoadInfoData(info, idr);
                        infoList.Add(info);
                    }
                }

                // The parameter value is an object, and it is converted to int by parsing its
                // string form.
                recordCount = int.Parse(dbCommand.Parameters["@RecordCount"].Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return infoList;
        }
    }
}
