/*
 * Stores and reads PSN records in the prefixed _sys_PSN table, and rewrites published URLs when a
 * PSN's Url changes, all through the Enterprise Library SqlDatabase wrapper on
 * DBConfig.CMSConnection. The save, lookup, delete and list methods follow one pattern. Each uses
 * a stored procedure or composed SQL text and a fresh SqlDatabase per call, maps rows with
 * ModelHelper.LoadInfoData, and rethrows any failure as a new Exception wrapping the original.
 * UpdateUrl instead touches node, content and additional publishing tables in one batch, passing
 * the old and new Url as parameters while the PSN key is written into the text.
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
	public class PSNDAL : IPSNDAL
	{
	    /// <summary>
		/// 新增数据
		/// </summary>
		public EnumSubmitResult Save(PSNInfo info)
		{
			string cmdText = CMSConfig.prefixDB + "_PSN_Save";
			SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
			DbCommand dbCommand = db.GetStoredProcCommand(cmdText);
						db.AddInParameter(dbCommand, "@Name",  DbType.String,  info.Name) ;
			db.AddInParameter(dbCommand, "@Type",  DbType.Int32,  info.Type) ;
			db.AddInParameter(dbCommand, "@Url",  DbType.String,  info.Url) ;
			db.AddInParameter(dbCommand, "@Root",  DbType.String,  info.Root) ;
			db.AddInParameter(dbCommand, "@Description",  DbType.String,  info.Description) ;
			db.AddInParameter(dbCommand, "@AddTime",  DbType.DateTime,  info.AddTime) ;
			db.AddInParameter(dbCommand, "@Xml",  DbType.String,  info.Xml) ;
			db.AddInParameter(dbCommand, "@TimeZoneId",  DbType.Int32,  info.TimeZoneId) ;
						// InputOutput key: the current psnid is sent in, and the value the
						// procedure leaves in @psnid is copied back to info.psnid after a
						// successful call.
						db.AddParameter(dbCommand, "@psnid",  DbType.Int32, ParameterDirection.InputOutput, null, DataRowVersion.Default, info.psnid);
						
			// Lost is never returned: success sets OK and any failure is rethrown from the catch.
			EnumSubmitResult result = EnumSubmitResult.Lost;
			try
			{
				db.ExecuteNonQuery(dbCommand);
				info.psnid = (int)db.GetParameterValue(dbCommand, "@psnid");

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
		public PSNInfo GetInfoById(int id)
		{
			// Returns null when no row has this psnid; otherwise only the first row read is loaded
			// into the new entity.
			string cmdText = "SELECT * FROM " + CMSConfig.prefixDB + "_sys_PSN WHERE psnid=" + id;
			SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
			DbCommand dbCommand = db.GetSqlStringCommand(cmdText);

			PSNInfo info = null;
			try
			{
				using (IDataReader dataReader = db.ExecuteReader(dbCommand))
				{
					
					if(dataReader.Read())
					{
						info = new PSNInfo();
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
		    // A single id is handed on as a one-element list, so both delete paths share the same
		    // filtering and SQL.
		    return DeleteInfoByIds(id.ToString());
		}
		/// <summary>
		/// 根据IDS删除数据
		/// </summary>
		public EnumSubmitResult DeleteInfoByIds(string ids)
		{
			List<string> idList = new List<string>();
			// A null ids counts as empty; only parts that parse as int survive, re-emitted from
			// the parsed value, so " 4,abc, 9" becomes "4,9" before it is placed inside in(...).
			foreach (string part in (ids ?? "").Split(','))
			{
				int value;
				if (int.TryParse(part.Trim(), out value))
				{
					idList.Add(value.ToString());
				}
			}
			string cmdText = "DELETE FROM " + CMSConfig.prefixDB + "_sys_PSN WHERE psnid in(" + string.Join(",", idList) + ")";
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
        public List<PSNInfo> GetListByCondition(int topn, string condition, string orderby)
		{
			string cmdText = "SELECT ";
			// A topn of zero or less drops TOP and returns all matches.
			if(topn >0)
			{
				cmdText += " TOP " + topn;
			}
			
            cmdText += " * FROM " + CMSConfig.prefixDB + "_sys_PSN WHERE 1=1";
			// The condition text follows "WHERE 1=1" directly and needs its own leading space and
			// AND; a null condition passes the check and adds nothing.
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
				// With no orderby given, the highest psnid comes first.
				cmdText += " ORDER BY psnid DESC";
			}
			SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
			DbCommand dbCommand = db.GetSqlStringCommand(cmdText);

			List<PSNInfo> infoList = new List<PSNInfo>();
			PSNInfo info = null;
			try
			{
				using (IDataReader dataReader = db.ExecuteReader(dbCommand))
				{
					while(dataReader.Read())
					{
						info = new PSNInfo();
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
        public List<PSNInfo> GetListByPager(int pageNumber, int  pageSize, string condition, string orderby, out int recordCount)
		{
			string cmdText = CMSConfig.prefixDB + "_DataBasePager";
			SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
			DbCommand dbCommand = db.GetStoredProcCommand(cmdText);
			List<PSNInfo> infoList = new List<PSNInfo>(); 
            PSNInfo info = null;
			
			// Same paging procedure as the other lists, pointed at the prefixed _sys_PSN table
			// with all columns.
			db.AddInParameter(dbCommand, "@TableName", DbType.String, CMSConfig.prefixDB + "_sys_PSN");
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
                        info = new PSNInfo();
						ModelHelper.LoadInfoData(info, dataReader);
						infoList.Add(info);
					}
				}
				// Fetched after the reader is disposed, since output parameters are only populated
				// once the reader has been closed.
				recordCount = int.Parse(dbCommand.Parameters["@RecordCount"].Value.ToString());
			}
			catch(System.Exception e)
			{
				throw new Exception(e.Message, e);
			}
			return infoList;
		}
        /// <summary>
        /// 更新节点PSN URL
        /// </summary>
        public EnumSubmitResult UpdateUrl(PSNInfo oOldPSNInfo, PSNInfo oNewPSNInfo)
        {
            string cmdText = "";
            string prefix = CMSConfig.prefixDB;
            // The batch first collects, in a table variable, the ids of nodes with
            // ContentPubTypeId 1 whose HtmlUrl starts with this PSN's token. For psnid 7 the
            // pattern is '{PSN-URL:7}%', and the closing brace keeps it from matching
            // '{PSN-URL:70}'. The batch then replaces @old with @new inside URL in four places:
            // those nodes; their content rows with empty SelfURL; their additional publishing rows
            // with empty SelfPSNURL; and any content or additional publishing row whose own
            // SelfURL or SelfPSNURL starts with the same token.
            cmdText = @"
            declare @NodeId table(id int); 
            INSERT INTO @NodeId 
                        SELECT NodeId
	                        FROM " + prefix + @"_node_Node 
		                        WHERE ContentPubTypeId=1 
		                        AND HtmlUrl like'{PSN-URL:" + oNewPSNInfo.psnid + @"}%'; 
            UPDATE " + prefix + @"_node_Node SET URL=replace(URL,@old,@new) 
					                            WHERE NodeId in (SELECT ID FROM @NodeId) 
            UPDATE " + prefix + @"_content_Content SET URL=replace(URL,@old,@new) 
						                            WHERE  NodeId in (SELECT ID FROM @NodeId) 
						                            AND SelfURL='' 
            UPDATE " + prefix + @"_content_Content SET URL=replace(URL,@old,@new) 
					                            WHERE  SelfURL like'{PSN-URL:" + oNewPSNInfo.psnid + @"}%'; 
            UPDATE  " + prefix + @"_node_NodeAddionalPub SET URL=replace(URL,@old,@new) 
						WHERE NodeId in (SELECT ID FROM @NodeId) 
						AND SelfPSNURL='' 
            UPDATE  " + prefix + @"_node_NodeAddionalPub SET URL=replace(URL,@old,@new) 
					WHERE  SelfPSNURL like'{PSN-URL:" + oNewPSNInfo.psnid + @"}%';     
            ";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetSqlStringCommand(cmdText);
            // T-SQL REPLACE swaps every occurrence of the old Url, so with old "/site" and new
            // "/web" a URL "/site/news/1.html" becomes "/web/news/1.html"; a null Url on either
            // side is sent as an empty string.
            db.AddInParameter(dbCommand, "@old", DbType.String, oOldPSNInfo.Url ?? "");
            db.AddInParameter(dbCommand, "@new", DbType.String, oNewPSNInfo.Url ?? "");

            EnumSubmitResult result = EnumSubmitResult.Lost;
            try
            {
                db.ExecuteNonQuery(dbCommand);
                // OK means the whole batch ran without error; the number of rows it changed is not
                // returned.
                result = EnumSubmitResult.OK;
            }
            catch (System.Exception e)
            {
                throw new Exception(e.Message, e);
            }
            return result;
        }
	}
}
