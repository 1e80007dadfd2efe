/*
 * Reads and writes rows of the prefixed _model_FormInputValue table on SQL Server through the
 * Enterprise Library SqlDatabase wrapper. Each call builds its own SqlDatabase from
 * DBConfig.CMSConnection, so no state is shared between calls. Saves go through a stored procedure
 * that hands the id back. Single and filtered reads build SQL text, while paging and tree reads
 * call stored procedures, and all of them fill entities row by row with ModelHelper.LoadInfoData.
 * Any failure is rethrown as a plain Exception carrying the original message and inner exception,
 * so the methods either return OK or throw, and Fail is never returned.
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
    public class FormInputValueDAL : IFormInputValueDAL
    {

		#region 添加或修改

		public EnumSubmitResult Save(FormInputValueInfo info)
		{
			string storedProcName = CMSConfig.prefixDB + "_FormInputValue_Save";
			SqlDatabase DB = new SqlDatabase(DBConfig.CMSConnection);

			DbCommand dbCommand = DB.GetStoredProcCommand(storedProcName);
			
			DB.AddInParameter(dbCommand, "@FormInputValueTypeId", DbType.Int32,info.FormInputValueTypeId);
			DB.AddInParameter(dbCommand, "@ParentId", DbType.Int32,info.ParentId);
			DB.AddInParameter(dbCommand, "@Name", DbType.String,info.Name);
			DB.AddInParameter(dbCommand, "@Status", DbType.Int32,info.Status);
			DB.AddInParameter(dbCommand, "@DisplayOrder", DbType.Int32,info.DisplayOrder);
			DB.AddParameter(dbCommand, "@FormInputValueId", DbType.Int32, System.Data.ParameterDirection.InputOutput, null, System.Data.DataRowVersion.Default, info.FormInputValueId);
			
			EnumSubmitResult enumSubmitResult = EnumSubmitResult.Fail;
			
			try
			{
				DB.ExecuteNonQuery(dbCommand);
				// The (int) unboxing needs the procedure to leave an integer in the parameter; a
				// DBNull there raises InvalidCastException, which the catch below rewraps.
				info.FormInputValueId = (int)DB.GetParameterValue(dbCommand, "@FormInputValueId");
				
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
		public FormInputValueInfo GetInfoById(int id)
		{
			// Because id is an int, the concatenated text can only be digits with an optional
			// minus sign.
			string strSQL = "SELECT * FROM " + CMSConfig.prefixDB + "_model_FormInputValue WHERE FormInputValueId="+id;
			SqlDatabase DB = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = DB.GetSqlStringCommand(strSQL);
			FormInputValueInfo info = null;
			try
			{
				using (IDataReader dr = DB.ExecuteReader(dbCommand))
				{
					// Only the first row is loaded; when nothing matches, info stays null and null
					// is returned.
					if (dr.Read())
					{
						info = new FormInputValueInfo();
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
			// A single id goes through the list delete, for example 42 becomes the string "42".
			return DeleteInfoByIds(id.ToString());
		}

		/// <summary>
		/// 删除实体s
		/// </summary>
		/// <param name="ids">要删除的实体ids</param>
		/// <returns></returns>
		public EnumSubmitResult DeleteInfoByIds(string ids)
		{
			// Rebuilds the list from pieces that parse as Int32 and drops the rest, so only
			// numbers reach the IN clause; for example " 12, abc ,+7,," becomes "12,7", and a null
			// ids is treated as empty.
			List<string> idList = new List<string>();
			foreach (string part in (ids ?? "").Split(','))
			{
				int parsedId;
				if (int.TryParse(part.Trim(), out parsedId)) { idList.Add(parsedId.ToString()); }
			}
			ids = string.Join(",", idList);

			string strSQL = "DELETE FROM " + CMSConfig.prefixDB + "_model_FormInputValue WHERE FormInputValueId in(" + ids + ")";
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

		public List<FormInputValueInfo> GetListByCondition(int topn, string condition, string orderby)
		{
			string SELECT_SQL = "SELECT ";
			// A topn of zero or below omits TOP and returns every matching row; a topn of 5 gives
			// "SELECT  TOP 5 * FROM ...".
			if (topn > 0) { SELECT_SQL += " TOP " + topn; }
			// WHERE 1=1 lets condition be appended as is, so a non-empty condition must bring its
			// own leading space and operator, such as " AND Status=1".
			SELECT_SQL += " * FROM " + CMSConfig.prefixDB + "_model_FormInputValue WHERE 1=1";//不带条件的sql语句以便索引调用
			if (condition != "") { SELECT_SQL += condition; }
			// An empty orderby falls back to descending FormInputValueId.
			if (orderby != "") { SELECT_SQL += " ORDER BY " + orderby; }
			else { SELECT_SQL += " ORDER BY FormInputValueId DESC"; }

			SqlDatabase DB = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = DB.GetSqlStringCommand(SELECT_SQL);
			List<FormInputValueInfo> infoList = new List<FormInputValueInfo>();
			FormInputValueInfo info = null;
			try
			{
                using (IDataReader dr = DB.ExecuteReader(dbCommand))
				{
					while (dr.Read())
					{
						info = new FormInputValueInfo();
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

        public List<FormInputValueInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
           
            string storedProcName = CMSConfig.prefixDB + "_DataBasePager";
            SqlDatabase DB = new SqlDatabase(DBConfig.CMSConnection);

            DbCommand dbCommand = DB.GetStoredProcCommand(storedProcName);
			var infoList = new List<FormInputValueInfo>();
			FormInputValueInfo info = null;

            DB.AddInParameter(dbCommand, "@TableName", DbType.String, CMSConfig.prefixDB + "_model_FormInputValue");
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
						info = new FormInputValueInfo();
						ModelHelper.LoadInfoData(info, dr);
						infoList.Add(info);
					}
				}
                // The output value is read only after the using block has disposed the reader,
                // because ADO.NET fills the output parameters of a reader command once the reader
                // is closed.
                recordCount = Int32.Parse(dbCommand.Parameters["@RecordCount"].Value.ToString());
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message, ex);
			}
			return infoList;
		}
        #endregion

        #region 自定义分类树控件专用方法
        /// <summary>
        /// Passes the type id, parent id, level and condition to the tree procedure and collects
        /// its rows as FormInputValueInfoWithLevel entities.
        /// </summary>
        public List<FormInputValueInfoWithLevel> GetFormInputValueListTree(int FormInputValueTypeId, int ParentId, int level, string Condition)
        {
            string storedProcName = CMSConfig.prefixDB + "_FormInputValue_GetListTree";
            SqlDatabase DB = new SqlDatabase(DBConfig.CMSConnection);

            DbCommand dbCommand = DB.GetStoredProcCommand(storedProcName);
			List<FormInputValueInfoWithLevel> infoList = new List<FormInputValueInfoWithLevel>();
			FormInputValueInfoWithLevel info = null;

            DB.AddInParameter(dbCommand, "@FormInputValueTypeId", DbType.Int32, FormInputValueTypeId);
            DB.AddInParameter(dbCommand, "@ParentId", DbType.Int32, ParentId);
            DB.AddInParameter(dbCommand, "@level", DbType.Int32, level);
            DB.AddInParameter(dbCommand, "@Condition", DbType.String, Condition);
			try
			{
				using (IDataReader dr = DB.ExecuteReader(dbCommand))
				{
					while (dr.Read())
					{
						info = new FormInputValueInfoWithLevel();
						ModelHelper.LoadInfoData(info, dr);
						infoList.Add(info);
					}
					// The procedure may return several result sets; after the first, each further
					// set is read in turn and appended, giving one flat list in the order the sets
					// arrive.
					while (dr.NextResult())
					{
						while (dr.Read())
						{
							info = new FormInputValueInfoWithLevel();
							ModelHelper.LoadInfoData(info, dr);
							infoList.Add(info);
						}
					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message, ex);
			}
			return infoList;
        }
        #endregion
    }
}
