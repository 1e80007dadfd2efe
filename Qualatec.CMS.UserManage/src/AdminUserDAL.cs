/*
 * Reads and writes admin user rows for the CMS. Each method opens its own SqlDatabase on
 * DBConfig.CMSConnection and builds table and procedure names from CMSConfig.prefixDB. Save goes
 * through a stored procedure and copies back the id left in @UserBaseId, while the lookups and
 * deletes build SQL text directly. Every reader-based method fills AdminUserInfo objects through
 * ModelHelper.LoadInfoData. Database errors are wrapped in a new Exception that carries the
 * original as InnerException and are rethrown, so callers see an exception rather than a Fail
 * result.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;
using System.Data;
using Qualatec.Base;
using Qualatec.CMS.Config;

namespace Qualatec.CMS.UserManage
{
    /// <summary>
    /// 管理员用户数据访问实现类
    /// </summary>
    public class AdminUserDAL
    {
        /// <summary>
        /// 保存管理员用户信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public EnumSubmitResult Save(AdminUserInfo info)
        {
            // The procedure name is the configured prefix plus _AdminUser_Save, so a prefix of cms
            // calls cms_AdminUser_Save.
            string sqlCmd = CMSConfig.prefixDB + "_AdminUser_Save";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            //异常捕获暂时让调用者捕获
            DbCommand dbCmd = db.GetStoredProcCommand(sqlCmd);
            db.AddInParameter(dbCmd, "@LogName", DbType.String, info.LogName);
            db.AddInParameter(dbCmd, "@LogPWD", DbType.String, info.LogPWD);
            db.AddInParameter(dbCmd, "@Name", DbType.String, info.Name);
            db.AddInParameter(dbCmd, "@Sex", DbType.Boolean, info.Sex);
            db.AddInParameter(dbCmd, "@LastLogTime", DbType.DateTime, info.LastLogTime);
            db.AddInParameter(dbCmd, "@AddTime", DbType.DateTime, info.AddTime);
            db.AddInParameter(dbCmd, "@PubCount", DbType.Int32, info.PubCount);
            db.AddInParameter(dbCmd, "@PermissionIds", DbType.String, info.PermissionIds);
            db.AddInParameter(dbCmd, "@NodeIds", DbType.String, info.NodeIds);
// @UserBaseId is InputOutput: the current id goes in, and after execution the value the procedure
// leaves there is read back into info.UserBaseId. This is how a new row's id reaches the caller
// through the same object.
db.AddParameter(dbCmd, "@UserBaseId", DbType.Int32, ParameterDirection.InputOutput, null, DataRowVersion.Default, info.UserBaseId);
            // Fail is never actually returned here: any failure leaves through the rethrow in the
            // catch, and a completed call returns Success.
            EnumSubmitResult returnCode = EnumSubmitResult.Fail;
            try
            {
                db.ExecuteNonQuery(dbCmd);
                info.UserBaseId = (int)db.GetParameterValue(dbCmd,"@UserBaseId");

                returnCode = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return returnCode;
        }

        /// <summary>
        /// 获取管理员用户信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public AdminUserInfo GetInfoById(int id)
        {
            // id is an int, so the concatenated WHERE clause holds only a number; when no row
            // matches, info stays null and null is returned.
            string sqlCmd = "SELECT * FROM " + CMSConfig.prefixDB + "_user_AdminUsers WHERE UserBaseId=" + id;
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            //异常捕获暂时让调用者捕获
            DbCommand dbCmd = db.GetSqlStringCommand(sqlCmd);
            AdminUserInfo info = null;
            try
            {
                using (IDataReader dr = db.ExecuteReader(dbCmd))
                {
                    // Only the first row is loaded, even if more than one matches.
                    if (dr.Read())
                    {
                        info = new AdminUserInfo();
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
        /// 删除管理员用户信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            // Delegates to the batch delete with a one-item list, so id 5 becomes "5" and passes
            // the same format check.
            return DeleteInfoByIds(id.ToString());
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        /// <param name="ids">用,号做分隔符，最后一个不用加分隔符</param>
        /// <returns></returns>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            // Accepts only comma-separated integers, each optionally negative and padded with
            // whitespace, such as " 3, -1,12 ". Null, empty, "3,,4" or "3,a" return Fail before
            // any SQL is built, so the IN list below contains only numbers.
            if (ids == null || !System.Text.RegularExpressions.Regex.IsMatch(ids, @"^\s*-?\d+\s*(,\s*-?\d+\s*)*$"))
            {
                return EnumSubmitResult.Fail;
            }
            // ids is placed verbatim inside IN(...), so "3,7" deletes rows 3 and 7; ids that match
            // no row still report Success.
            string sqlCmd = "DELETE FROM " + CMSConfig.prefixDB + "_user_AdminUsers WHERE UserBaseId in(" + ids + ")";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            //异常捕获暂时让调用者捕获
            DbCommand dbCmd = db.GetSqlStringCommand(sqlCmd);
            EnumSubmitResult returnCode = EnumSubmitResult.Fail;
            try
            {
                db.ExecuteNonQuery(dbCmd);
                returnCode = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return returnCode;
        }

        /// <summary>
        /// 根据条件获取管理员用户列表
        /// </summary>
        /// <param name="topn">前N个，如果是0者为全部</param>
        /// <param name="condition">自定义查询条件</param>
        /// <param name="orderby">自定义排序方法，如果为空则按默认排序</param>
        /// <returns></returns>
        public List<AdminUserInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            string sqlCmd = "SELECT ";

            // A topn of 0 or below leaves out TOP and returns every matching row; topn 5 yields
            // "SELECT  TOP 5 * FROM ...".
            if (topn > 0)
            {
                sqlCmd = sqlCmd + " TOP " + topn;
            }

            // WHERE 1=1 lets condition be appended raw, so condition must start with its own
            // connector, as in " and [LogName]='x'"; an empty string adds nothing.
            sqlCmd = sqlCmd + " * FROM " +CMSConfig.prefixDB +  "_user_AdminUsers WHERE 1=1";
            
			if (condition != "") 
			{
				sqlCmd += condition;
			}
            
			// Only an empty string selects the default order, newest UserBaseId first; any other
			// orderby is placed after ORDER BY exactly as given.
			if (orderby != "") 
			{
				sqlCmd = sqlCmd + " ORDER BY " + orderby;
			}
			else
			{
				sqlCmd += " ORDER BY UserBaseId DESC";
			}

			SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
			//异常捕获暂时让调用者捕获
			DbCommand dbCmd = db.GetSqlStringCommand(sqlCmd);
			List<AdminUserInfo> list = new List<AdminUserInfo>();
			AdminUserInfo info = null;
			try
			{
				using (IDataReader dr = db.ExecuteReader(dbCmd))
				{
					while (dr.Read())
					{
						info = new AdminUserInfo();
						ModelHelper.LoadInfoData(info, dr);
						list.Add(info);
					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message, ex);
			}
			return list;
		}

        /// <summary>
        /// 通过分页存储过程获取分页后的数据
        /// </summary>
        /// <param name="pageNumber">页索引，从0开始</param>
        /// <param name="pageSize">页尺寸</param>
        /// <param name="condition">查询条件</param>
        /// <param name="orderby">自定义排序</param>
        /// <param name="recordCount">返回总记录数</param>
        /// <returns></returns>
        public List<AdminUserInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // Paging is delegated to the shared pager procedure, which receives the table name,
            // column list, page, size, condition and order as parameters rather than as SQL text.
            string sqlCmd = CMSConfig.prefixDB + "_DataBasePager";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCmd = db.GetStoredProcCommand(sqlCmd);
            List<AdminUserInfo> list = new List<AdminUserInfo>();
            AdminUserInfo info = null;
            db.AddInParameter(dbCmd, "@TableName", DbType.String, CMSConfig.prefixDB + "_user_AdminUsers");
            db.AddInParameter(dbCmd, "@ShowColumns", DbType.String, "*");
            db.AddInParameter(dbCmd, "@pageNumber", DbType.Int32, pageNumber);
            db.AddInParameter(dbCmd, "@pageSize", DbType.Int32, pageSize);
            db.AddInParameter(dbCmd, "@condition", DbType.String, condition);
            db.AddInParameter(dbCmd, "@orderby", DbType.String, orderby);
            // @recordCount is an output parameter that receives the total number of matching rows
            // across all pages.
            db.AddOutParameter(dbCmd, "@recordCount", DbType.Int32, 0);
            try
            {
                using (IDataReader dr = db.ExecuteReader(dbCmd))
                {
                    while (dr.Read())
                    {
                        info = new AdminUserInfo();
                        ModelHelper.LoadInfoData(info, dr);
                        list.Add(info);
                    }
                }
                // The output value is read only after the using block has disposed the reader,
                // because SQL Server fills output parameters once the result set is closed.
                recordCount = int.Parse(dbCmd.Parameters["@RecordCount"].Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return list;

        }


        /// <summary>
        /// 根据条件获取发布总数最多的列表
        /// </summary>
        /// <param name="topn">前N个，如果是0者为全部</param>
        /// <param name="condition">自定义查询条件</param>
        /// <param name="orderby">自定义排序方法，如果为空则按默认排序</param>
        /// <returns></returns>
        public List<object> GetListByConditionForRealPubCount(int topn, string condition, string orderby)
        {
            string sqlCmd = "SELECT ";

            // TOP applies to the outer query over the derived table, so it counts users after the
            // join below has computed PubCount.
            if (topn > 0)
            {
                sqlCmd = sqlCmd + " TOP " + topn;
            }

            // The derived table left-joins each admin user to a per-AddUserId count of content
            // rows. The CASE turns the NULL for users with no content into 0, so a user with three
            // content rows gets PubCount 3 and a user with none gets 0. PermissionIds and NodeIds
            // are not among the selected columns.
            sqlCmd += @" *  From 
                               (
                                SELECT 
                                [UserBaseId]
                                      ,[LogName]
                                      ,[LogPWD]
                                      ,[Name]
                                      ,[Sex]
                                      ,[LastLogTime]
                                      ,[AddTime]
                                      ,( case when tableTemp.[PubCount] IS null then 0 else tableTemp.[PubCount] end) as [PubCount]
                                  FROM {0}_user_AdminUsers                                  
                                  left outer join 
                                  (SELECT  COUNT(0) as [PubCount], AddUserId
                                  FROM {0}_content_Content
                                  group by AddUserId) tableTemp on tableTemp.AddUserId = {0}_user_AdminUsers.UserBaseId
                                ) tableUserBase WHERE 1=1
                        ";
            // {0} is filled in before condition and orderby are appended, so braces in those
            // strings are never read as format placeholders.
            sqlCmd = string.Format(sqlCmd,CMSConfig.prefixDB);
            // condition filters the derived table, so it can test the computed PubCount as well as
            // the user columns.
            if (condition != "")
            {
                sqlCmd += condition;
            }

            // With topn, an orderby of "PubCount DESC" returns the users with the most content
            // first.
            if (orderby != "")
            {
                sqlCmd = sqlCmd + " ORDER BY " + orderby;
            }
            else
            {
                sqlCmd += " ORDER BY UserBaseId DESC";
            }

            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            //异常捕获暂时让调用者捕获
            DbCommand dbCmd = db.GetSqlStringCommand(sqlCmd);
            // Rows are loaded as AdminUserInfo but returned in a List<object>, and PubCount holds
            // the computed count rather than the stored column.
            List<object> list = new List<object>();
            AdminUserInfo info = null;
            try
            {
                using (IDataReader dr = db.ExecuteReader(dbCmd))
                {
                    while (dr.Read())
                    {
                        info = new AdminUserInfo();
                        ModelHelper.LoadInfoData(info, dr);
                        list.Add(info);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return list;
        }

    }
}
