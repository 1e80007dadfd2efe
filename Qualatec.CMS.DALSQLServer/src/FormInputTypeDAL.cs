/*
 * Reads and writes form input type records in SQL Server through the Enterprise Library
 * SqlDatabase wrapper, with table and procedure names built from CMSConfig.prefixDB. Each method
 * opens its own SqlDatabase on DBConfig.CMSConnection and shares no state with the others. Save
 * calls a stored procedure and writes the returned key back into the entity. The reads either
 * build SELECT text or call the shared paging procedure, and map rows with
 * ModelHelper.LoadInfoData. DeleteInfoById forwards to DeleteInfoByIds, and every database error
 * is rethrown as a new Exception carrying the same message, with the original as inner exception.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Qualatec.Base;
using Qualatec.Base.Common;
using Qualatec.CMS.Config;
using Qualatec.CMS.DALFactory;
using Qualatec.CMS.Model;
using Qualatec.CMS.ComSqlDAL;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace Qualatec.CMS.DALSQLServer
{
	public class FormInputTypeDAL : IFormInputTypeDAL
	{
	    /// <summary>
		/// 新增数据
		/// </summary>
		public EnumSubmitResult Save(FormInputTypeInfo info)
		{
			string cmdText = CMSConfig.prefixDB + "_FormInputType_Save";
			SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
			DbCommand dbCommand = db.GetStoredProcCommand(cmdText);
						db.AddInParameter(dbCommand, "@Name",  DbType.String,  info.Name) ;
			db.AddInParameter(dbCommand, "@FormItem",  DbType.String,  info.FormItem) ;
			db.AddInParameter(dbCommand, "@Description",  DbType.String,  info.Description) ;
			db.AddInParameter(dbCommand, "@AddTime",  DbType.DateTime,  info.AddTime) ;
			db.AddInParameter(dbCommand, "@AddUserId",  DbType.Int32,  info.AddUserId) ;
			
						// The key is passed in and read back, so whatever value the procedure
						// leaves in @FormInputTypeId replaces info.FormInputTypeId once execution
						// succeeds.
						db.AddParameter(dbCommand, "@FormInputTypeId",  DbType.Int32, ParameterDirection.InputOutput, null, DataRowVersion.Default, info.FormInputTypeId);
						
			// Lost is only a starting value: the try either sets OK or the catch throws, so
			// callers get OK or an exception.
			EnumSubmitResult result = EnumSubmitResult.Lost;
			try
			{
				db.ExecuteNonQuery(dbCommand);
				info.FormInputTypeId = (int)db.GetParameterValue(dbCommand, "@FormInputTypeId");

				result = EnumSubmitResult.OK;
			}
			catch(System.Exception e)
			{
				throw new Exception(e.Message, e);
			}
			return result;
		}
		
		/// <summary>
		/// 根据ID获得数据实体类
		/// </summary>
		public FormInputTypeInfo GetInfoById(int id)
		{
			// The int id goes into the text as plain digits; with no matching row the method
			// returns null, and if several rows match only the first one read is loaded.
			string cmdText = "SELECT * FROM " + CMSConfig.prefixDB + "_model_FormInputType WHERE FormInputTypeId=" + id;
			SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
			DbCommand dbCommand = db.GetSqlStringCommand(cmdText);

			FormInputTypeInfo info = null;
			try
			{
				using (IDataReader dataReader = db.ExecuteReader(dbCommand))
				{
					
					if(dataReader.Read())
					{
						info = new FormInputTypeInfo();
						ModelHelper.LoadInfoData(info, dataReader);						
					}
				}
			}
			catch(System.Exception e)
			{
				throw new Exception(e.Message, e);
			}
			return info;

		}

		/// <summary>
		/// 根据ID删除数据
		/// </summary>
		public EnumSubmitResult DeleteInfoById(int id)
		{
		    return DeleteInfoByIds(id.ToString());
		}
		/// <summary>
		/// 根据IDS删除数据
		/// </summary>
		public EnumSubmitResult DeleteInfoByIds(string ids)
		{
			List<string> idList = new List<string>();
			// A null ids is treated as empty; each part is trimmed and kept only if it parses as
			// int, then rewritten from the parsed value, so "3, x ,05" becomes "3,5".
			foreach (string part in (ids ?? "").Split(','))
			{
				int value;
				if (int.TryParse(part.Trim(), out value))
				{
					idList.Add(value.ToString());
				}
			}
			string cmdText = "DELETE FROM " + CMSConfig.prefixDB + "_model_FormInputType WHERE FormInputTypeId in(" + string.Join(",", idList) + ")";
			SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
			DbCommand dbCommand = db.GetSqlStringCommand(cmdText);

			EnumSubmitResult result = EnumSubmitResult.Lost;
			try
			{
				db.ExecuteNonQuery(dbCommand);
				result = EnumSubmitResult.OK;
			}
			catch(System.Exception e)
			{
				throw new Exception(e.Message, e);
			}
			return result;
		}
		
		/// <summary>
		/// 根据条件得到数据列表
		/// </summary>
        public List<FormInputTypeInfo> GetListByCondition(int topn, string condition, string orderby)
		{
			string cmdText = "SELECT ";
			// A topn of zero or less leaves out TOP, so every matching row comes back.
			if(topn >0)
			{
				cmdText += " TOP " + topn;
			}
			
            cmdText += " * FROM " + CMSConfig.prefixDB + "_model_FormInputType WHERE 1=1";
			// The condition is appended right after "WHERE 1=1" with no separator, so it must
			// bring its own leading space and connector, e.g. " AND Name='x'"; a null condition
			// passes this check but appends nothing.
			if(condition !="")
			{
				cmdText += condition;
			}
			if(orderby !="")
			{
				cmdText += " ORDER BY " + orderby;
			}
			else
			{
				// Without an explicit order, rows come back by descending FormInputTypeId, highest
				// key first.
				cmdText += " ORDER BY FormInputTypeId DESC";
			}
			SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
			DbCommand dbCommand = db.GetSqlStringCommand(cmdText);

			List<FormInputTypeInfo> infoList = new List<FormInputTypeInfo>();
			FormInputTypeInfo info = null;
			try
			{
				using (IDataReader dataReader = db.ExecuteReader(dbCommand))
				{
					while(dataReader.Read())
					{
						info = new FormInputTypeInfo();
						ModelHelper.LoadInfoData(info, dataReader);
						infoList.Add(info);
					}
				}
			}
			catch(System.Exception e)
			{
				throw new Exception(e.Message, e);
			}
			return infoList;
		}
		/// <summary>
		/// 根据分页获得数据列表
		/// </summary>
        public List<FormInputTypeInfo> GetListByPager(int pageNumber, int  pageSize, string condition, string orderby, out int recordCount)
		{
			string cmdText = CMSConfig.prefixDB + "_DataBasePager";
			SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
			DbCommand dbCommand = db.GetStoredProcCommand(cmdText);
			List<FormInputTypeInfo> infoList = new List<FormInputTypeInfo>(); 
            FormInputTypeInfo info = null;
			
			// The paging procedure receives table, columns, page number, page size, filter and
			// sort as parameters, returns the page's rows and reports the total in an output
			// parameter.
			db.AddInParameter(dbCommand, "@TableName", DbType.String, CMSConfig.prefixDB + "_model_FormInputType");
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
					while(dataReader.Read())
					{
                        info = new FormInputTypeInfo();
						ModelHelper.LoadInfoData(info, dataReader);
						infoList.Add(info);
					}
				}
				// Read only after the using block has closed the reader, because output parameter
				// values are filled once the data reader is closed.
				recordCount = int.Parse(dbCommand.Parameters["@RecordCount"].Value.ToString());
			}
			catch(System.Exception e)
			{
				throw new Exception(e.Message, e);
			}
			return infoList;
		}
	}
}
