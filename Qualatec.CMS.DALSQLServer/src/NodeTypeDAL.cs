/*
 * Stores and loads rows of the prefixed _node_NodeType table on SQL Server through the Enterprise
 * Library SqlDatabase wrapper. Each method opens its own SqlDatabase from DBConfig.CMSConnection
 * and keeps no state between calls. Saving runs a stored procedure that returns the id. Lookups
 * and filtered lists build SQL text, paging uses a shared pager procedure, and every row is turned
 * into a NodeTypeInfo by ModelHelper.LoadInfoData. Errors are rethrown as a plain Exception
 * wrapping the original, so the methods return OK or throw.
 */
using System;
using System.Collections.Generic;
using Qualatec.Base;
using Qualatec.CMS.Config;
using Qualatec.CMS.DALFactory;
using Qualatec.CMS.Model;


using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;
using System.Data;

namespace Qualatec.CMS.DALSQLServer
{
    public class NodeTypeDAL : INodeTypeDAL
    {

		#region 添加或修改

		/// <summary>
		/// Sends Name and KeyWord as inputs and NodeTypeId as an input-output parameter, then
		/// copies the id the procedure leaves behind back onto info.
		/// </summary>
		public EnumSubmitResult Save(NodeTypeInfo info)
		{
			string storedProcName = CMSConfig.prefixDB + "_NodeType_Save";
			SqlDatabase DB = new SqlDatabase(DBConfig.CMSConnection);

			DbCommand dbCommand = DB.GetStoredProcCommand(storedProcName);
			
			DB.AddInParameter(dbCommand, "@Name", DbType.String,info.Name);
			DB.AddInParameter(dbCommand, "@KeyWord", DbType.String,info.KeyWord);
			DB.AddParameter(dbCommand, "@NodeTypeId", DbType.Int32, System.Data.ParameterDirection.InputOutput, null, System.Data.DataRowVersion.Default, info.NodeTypeId);
			
			EnumSubmitResult enumSubmitResult = EnumSubmitResult.Fail;
			
			try
			{
				DB.ExecuteNonQuery(dbCommand);
				// This cast succeeds only if the parameter holds an integer after execution; a
				// DBNull fails here and is rewrapped by the catch.
				info.NodeTypeId = (int)DB.GetParameterValue(dbCommand, "@NodeTypeId");
				
				enumSubmitResult = EnumSubmitResult.OK;
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message, ex);
			}

			return enumSubmitResult;
		}

		#endregion

		#region 取得实体

		/// <summary>
		/// 根据ID查询记录（如果不存在则返回Null）
		/// </summary>
		/// <param name="id">实体id</param>
		/// <returns></returns>
		public NodeTypeInfo GetInfoById(int id)
		{
			// Concatenating an int id yields only digits and an optional sign.
			string strSQL = "SELECT * FROM " + CMSConfig.prefixDB + "_node_NodeType WHERE NodeTypeId="+id;
			SqlDatabase DB = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = DB.GetSqlStringCommand(strSQL);
			NodeTypeInfo info = null;
			try
			{
				using (IDataReader dr = DB.ExecuteReader(dbCommand))
				{
					// Only the first row is used, and null is returned when no row matches.
					if (dr.Read())
					{
						info = new NodeTypeInfo();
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

		#endregion

		#region 删除

		/// <summary>
		/// 删除实体
		/// </summary>
		/// <param name="id">实体ID</param>
		public EnumSubmitResult DeleteInfoById(int id)
		{
			// Wraps the single id as a one-item list for the list delete.
			return DeleteInfoByIds(id.ToString());
		}

		/// <summary>
		/// 删除实体s
		/// </summary>
		/// <param name="ids">要删除的实体ids</param>
		/// <returns></returns>
		public EnumSubmitResult DeleteInfoByIds(string ids)
		{
			// Keeps only comma-separated pieces that parse as integers and rewrites them in normal
			// form; for example "5, 09 ,x" becomes "5,9", and null counts as empty.
			List<string> idList = new List<string>();
			foreach (string part in (ids ?? "").Split(','))
			{
				int parsedId;
				if (int.TryParse(part.Trim(), out parsedId)) { idList.Add(parsedId.ToString()); }
			}
			ids = string.Join(",", idList);

			string strSQL = "DELETE FROM " + CMSConfig.prefixDB + "_node_NodeType WHERE NodeTypeId in(" + ids + ")";
			SqlDatabase DB = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = DB.GetSqlStringCommand(strSQL);
			EnumSubmitResult enumSubmitResult = EnumSubmitResult.Fail;
			
			try
			{
                DB.ExecuteNonQuery(dbCommand);
				enumSubmitResult = EnumSubmitResult.OK;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message, ex);
			}
			return enumSubmitResult;
		}

		#endregion

		#region 通用方法

		public List<NodeTypeInfo> GetListByCondition(int topn, string condition, string orderby)
		{
			string SELECT_SQL = "SELECT ";
			// With topn 0 or negative, no TOP clause is added and all matching rows come back.
			if (topn > 0) { SELECT_SQL += " TOP " + topn; }
			// The fixed WHERE 1=1 means a non-empty condition is glued on directly and must start
			// with something like " AND KeyWord='news'".
			SELECT_SQL += " * FROM " + CMSConfig.prefixDB + "_node_NodeType WHERE 1=1";//不带条件的sql语句以便索引调用
			if (condition != "") { SELECT_SQL += condition; }
			// When orderby is empty, rows come back by descending NodeTypeId.
			if (orderby != "") { SELECT_SQL += " ORDER BY " + orderby; }
			else { SELECT_SQL += " ORDER BY NodeTypeId DESC"; }

			SqlDatabase DB = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = DB.GetSqlStringCommand(SELECT_SQL);
			List<NodeTypeInfo> infoList = new List<NodeTypeInfo>();
			NodeTypeInfo info = null;
			try
			{
                using (IDataReader dr = DB.ExecuteReader(dbCommand))
				{
					while (dr.Read())
					{
						info = new NodeTypeInfo();
						ModelHelper.LoadInfoData(info, dr);
						infoList.Add(info);
					}
				}
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message, ex);
			}

			return infoList;
		}

		#endregion

		#region 分页数据列表方法 GetListByPager(...);

        /// <summary>
        /// Calls the shared _DataBasePager procedure with this table's prefixed name and all
        /// columns; the caller's condition and orderby strings are passed through as they are.
        /// </summary>
        public List<NodeTypeInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
           
            string storedProcName = CMSConfig.prefixDB + "_DataBasePager";
            SqlDatabase DB = new SqlDatabase(DBConfig.CMSConnection);

            DbCommand dbCommand = DB.GetStoredProcCommand(storedProcName);
			var infoList = new List<NodeTypeInfo>();
			NodeTypeInfo info = null;

            DB.AddInParameter(dbCommand, "@TableName", DbType.String, CMSConfig.prefixDB + "_node_NodeType");
            DB.AddInParameter(dbCommand, "@ShowColumns", DbType.String, "*");
            DB.AddInParameter(dbCommand, "@pageNumber", DbType.Int32, pageNumber);
            DB.AddInParameter(dbCommand, "@pageSize", DbType.Int32, pageSize);
            DB.AddInParameter(dbCommand, "@condition", DbType.String, condition);
            DB.AddInParameter(dbCommand, "@orderby", DbType.String, orderby);
            DB.AddOutParameter(dbCommand, "@recordCount", DbType.Int32, 0);
            
			try
			{
                using (IDataReader dr = DB.ExecuteReader(dbCommand))
				{
					while (dr.Read())
					{
						info = new NodeTypeInfo();
						ModelHelper.LoadInfoData(info, dr);
						infoList.Add(info);
					}
				}
                // Read after the reader is disposed, since ADO.NET populates output parameters of
                // a reader command only once the reader has closed.
                recordCount = Int32.Parse(dbCommand.Parameters["@RecordCount"].Value.ToString());
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message, ex);
			}
			return infoList;
		}
        #endregion

    }
}
