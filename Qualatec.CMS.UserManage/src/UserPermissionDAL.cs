/*
 * Reads and writes permission rows in the table named by CMSConfig.prefixDB plus
 * "_user_UserPermission". Save and paging use stored procedures, while lookup, listing and
 * deletion build SQL text. Each method opens its own SqlDatabase on DBConfig.CMSConnection, and
 * read rows are filled through ModelHelper.LoadInfoData. Any database error is rethrown as a new
 * Exception with the same message and the original as inner exception, so callers see either a
 * result or an exception.
 */
using System;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data;
using System.Data.SqlClient;

using Qualatec.Base;
using Qualatec.Base.Common;
using Qualatec.CMS.Config;

namespace Qualatec.CMS.UserManage
{
    public class UserPermissionDAL
    {

		public EnumSubmitResult Save(UserPermissionInfo info)
		{
			// With prefixDB "cms" this calls "cms_UserPermission_Save".
			string strSPName = CMSConfig.prefixDB+"_UserPermission_Save";
			SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
			DbCommand dbCommand = db.GetStoredProcCommand(strSPName);
			db.AddInParameter(dbCommand, "@ParentId", DbType.Int32, info.ParentId);
			db.AddInParameter(dbCommand, "@KeyWord", DbType.String, info.KeyWord);
			db.AddInParameter(dbCommand, "@Description", DbType.String, info.Description);
			// The id is sent in and read back out, which lets the procedure hand a row id back
			// into info.
			db.AddParameter(dbCommand, "@UserRightCodeId", DbType.Int32,ParameterDirection.InputOutput, null, DataRowVersion.Default, info.UserRightCodeId);

			EnumSubmitResult result = EnumSubmitResult.Failure;
			try
			{
				db.ExecuteNonQuery(dbCommand);
				// If the procedure leaves the parameter DBNull, this int cast throws, and the
				// catch below rewraps that error.
				info.UserRightCodeId = (int)db.GetParameterValue(dbCommand, "@UserRightCodeId");
				result = EnumSubmitResult.Success;
			}
			catch (Exception ex)
			{
				// Because every failure throws here, Save only ever returns Success.
				throw new Exception(ex.Message, ex);
			}
			return result;
		}

		public UserPermissionInfo GetInfoById(int id)
		{
			// The id is an int, so only a numeric literal enters the SQL text.
			string strSql = "SELECT * FROM " + CMSConfig.prefixDB+"_user_UserPermission WHERE UserRightCodeId=" + id;
			SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
			DbCommand dbCommand = db.GetSqlStringCommand(strSql);
			UserPermissionInfo info = null;
			try
			{
				using (IDataReader reader = db.ExecuteReader(dbCommand))
				{
					// Only the first matching row is read; with no match the method returns null.
					if (reader.Read())
					{
                        info = new UserPermissionInfo();
						ModelHelper.LoadInfoData(info, reader);
					}
				}
    
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message, ex);
			}
			return info;
		}

        public EnumSubmitResult DeleteInfoById(int id)
        {
            return DeleteInfoByIds(id.ToString());
        }

		public EnumSubmitResult DeleteInfoByIds(string ids)
		{
			// Null counts as empty, and entries that do not parse are dropped, so " 3, x,5"
			// becomes "3,5"; if nothing parses, the statement ends in "in()", which SQL Server
			// rejects, so the call throws.
			string[] arrIds = (ids ?? "").Split(',');
			System.Collections.Generic.List<string> lstIds = new System.Collections.Generic.List<string>();
			foreach (string strId in arrIds)
			{
				int intId;
				if (int.TryParse(strId.Trim(), out intId))
					lstIds.Add(intId.ToString());
			}
			ids = string.Join(",", lstIds.ToArray());
			string strSql = "DELETE FROM " + CMSConfig.prefixDB+"_user_UserPermission WHERE UserRightCodeId in(" + ids + ")";
			SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
			DbCommand dbCommand = db.GetSqlStringCommand(strSql);
			EnumSubmitResult result = EnumSubmitResult.Failure;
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

		public System.Collections.Generic.List<UserPermissionInfo> GetListByCondition(int topn, string condition, string orderby)
		{
			string strSql = "SELECT ";
			// A topn of 0 or less adds no TOP clause and returns every matching row.
			if (topn > 0)
			{
				strSql += " TOP " + topn;
			}
            // "WHERE 1=1" lets condition be appended unchanged, so it must start with a connector,
            // such as " AND ParentId=0"; null appends nothing.
            strSql += " * FROM " + CMSConfig.prefixDB + "_user_UserPermission WHERE 1=1";
			if (condition != "")
			{
				strSql += condition;
			}
			// Only an empty string picks the default order; a null orderby leaves a bare " ORDER
			// BY ".
			if (orderby != "")
			{
				strSql += " ORDER BY " + orderby;
			}
			else
			{
				// By default the highest UserRightCodeId comes first.
				strSql += " ORDER BY UserRightCodeId DESC";
			}
			SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
			DbCommand dbCommand = db.GetSqlStringCommand(strSql);
			System.Collections.Generic.List<UserPermissionInfo> list = new System.Collections.Generic.List<UserPermissionInfo>();
			UserPermissionInfo tmpInfo = null;
			try
			{
				using (IDataReader reader = db.ExecuteReader(dbCommand))
				{
					while (reader.Read())
					{
                        tmpInfo = new UserPermissionInfo();
						ModelHelper.LoadInfoData(tmpInfo, reader);
						list.Add(tmpInfo);
					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message, ex);
			}
			return list;
		}

        public System.Collections.Generic.List<UserPermissionInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            string strSpName = CMSConfig.prefixDB+"_DataBasePager";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetStoredProcCommand(strSpName);
            System.Collections.Generic.List<UserPermissionInfo> list = new System.Collections.Generic.List<UserPermissionInfo>();
            UserPermissionInfo tmpInfo = null;
            // The shared pager procedure gets the table name and column list as strings; how it
            // applies the page number and the condition is defined inside the procedure.
            db.AddInParameter(dbCommand, "@TableName", DbType.String, CMSConfig.prefixDB + "_user_UserPermission");
            db.AddInParameter(dbCommand, "@ShowColumns", DbType.String, "*");
            db.AddInParameter(dbCommand, "@pageNumber", DbType.Int32, pageNumber);
            db.AddInParameter(dbCommand, "@pageSize", DbType.Int32, pageSize);
            db.AddInParameter(dbCommand, "@condition", DbType.String, condition);
            db.AddInParameter(dbCommand, "@orderby", DbType.String, orderby);
            db.AddOutParameter(dbCommand, "@recordCount", DbType.Int32, 0);

            try
            {
                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {
                    while (reader.Read())
                    {
                        tmpInfo = new UserPermissionInfo();
                        ModelHelper.LoadInfoData(tmpInfo, reader);
                        list.Add(tmpInfo);
                    }
                    
                }
                // Output parameters of a SqlCommand are only filled once the reader is closed, so
                // this read must come after the using block.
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
