/*
 * Handles user rows in the prefixed UserBase table on SQL Server, following the same pattern as
 * the other data-access classes. Saving goes through a stored procedure. Reads and deletes by id
 * use inline SQL. There are top-N and paged lists, and each method opens its own SqlDatabase from
 * DBConfig.CMSConnection. ModelHelper.LoadInfoData fills a UserBaseInfo per row. One extra list
 * query replaces the stored PubCount column with a live count of content rows per user, taken from
 * the prefixed content table. Every catch rethrows a wrapping Exception with the original message,
 * so results are either returned or an exception surfaces.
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
    public class UserBaseDAL : IUserBaseDAL
    {
        ///<summary>
        ///保存
        ///</summary>
        ///<param name="info">对象</param>
        public EnumSubmitResult Save(UserBaseInfo info)
        {
            string cmdText = CMSConfig.prefixDB + "_UserBase_Save";

            Database db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetStoredProcCommand(cmdText);
            db.AddInParameter(dbCommand, "@LogName", DbType.String, info.LogName);
            db.AddInParameter(dbCommand, "@LogPWD", DbType.String, info.LogPWD);
            db.AddInParameter(dbCommand, "@Name", DbType.String, info.Name);
            db.AddInParameter(dbCommand, "@Sex", DbType.Boolean, info.Sex);
            db.AddInParameter(dbCommand, "@LastLogTime", DbType.DateTime, info.LastLogTime);
            db.AddInParameter(dbCommand, "@AddTime", DbType.DateTime, info.AddTime);
            db.AddInParameter(dbCommand, "@PubCount", DbType.Int32, info.PubCount);
            // UserBaseId is sent in and read back after execution, and the returned value is
            // written onto info, so the caller's object holds the id the procedure reported.
            db.AddParameter(dbCommand, "@UserBaseId", DbType.Int32, ParameterDirection.InputOutput, null, DataRowVersion.Default, info.UserBaseId);
            EnumSubmitResult result = EnumSubmitResult.Error;
            try
            {
                db.ExecuteNonQuery(dbCommand);
                // The Error default above is never returned: this assignment is followed by OK,
                // and any failure is rethrown by the catch.
                info.UserBaseId = (int)db.GetParameterValue(dbCommand, "@UserBaseId");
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
        public UserBaseInfo GetInfoById(int id)
        {
            // The int id is concatenated as digits; a missing user yields null rather than an
            // exception.
            string strSql = "SELECT * FROM " + CMSConfig.prefixDB + "_user_UserBase WHERE UserBaseId=" + id;
            Database db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetSqlStringCommand(strSql);
            UserBaseInfo info = null;
            try
            {
                using (IDataReader dataReader = db.ExecuteReader(dbCommand))
                {
                    if (dataReader.Read())
                    {
                        info = new UserBaseInfo();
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
            // Delegates so that a single delete runs through the same integer filtering as a list.
            return DeleteInfoByIds(id.ToString());
        }
        ///<summary>
        ///删除多个对象
        ///</summary>
        ///<param name="ids">编号</param>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            List<string> idList = new List<string>();
            // Pieces that do not parse as Int32 are dropped, and null counts as empty, so "4,abc,
            // 9" ends up as "4,9" in the IN list.
            foreach (string part in (ids ?? "").Split(','))
            {
                int value;
                if (int.TryParse(part.Trim(), out value))
                {
                    idList.Add(value.ToString());
                }
            }
            ids = string.Join(",", idList);
            string strSql = "DELETE FROM " + CMSConfig.prefixDB + "_user_UserBase WHERE UserBaseId in(" + ids + ")";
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
        public List<UserBaseInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            string strSql = "SELECT ";
            if (topn > 0)
            {
                strSql += " TOP " + topn;
            }
            // condition is appended straight after WHERE 1=1, so it must start with a space and
            // AND; null behaves like empty here because concatenating null adds nothing.
            strSql += " * FROM " + CMSConfig.prefixDB + "_user_UserBase WHERE 1=1";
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
                // Without an orderby, users are listed by descending UserBaseId.
                strSql += " ORDER BY UserBaseId DESC";
            }

            Database db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetSqlStringCommand(strSql);
            List<UserBaseInfo> entitys = new List<UserBaseInfo>();
            UserBaseInfo info = null;
            try
            {
                using (IDataReader dataReader = db.ExecuteReader(dbCommand))
                {
                    while (dataReader.Read())
                    {
                        info = new UserBaseInfo();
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
        public List<UserBaseInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            string cmdText = CMSConfig.prefixDB + "_DataBasePager";
            Database db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetStoredProcCommand(cmdText);
            List<UserBaseInfo> infos = new List<UserBaseInfo>();
            UserBaseInfo info = null;

            db.AddInParameter(dbCommand, "@TableName", DbType.String, CMSConfig.prefixDB + "_user_UserBase");
            db.AddInParameter(dbCommand, "@ShowColumns", DbType.String, "*");
            db.AddInParameter(dbCommand, "@pageNumber", DbType.Int32, pageNumber);
            db.AddInParameter(dbCommand, "@pageSize", DbType.Int32, pageSize);
            db.AddInParameter(dbCommand, "@condition", DbType.String, condition);
            db.AddInParameter(dbCommand, "@orderby", DbType.String, orderby);
            // The pager fills @recordCount with the total number of matching rows, not just the
            // count on the current page.
            db.AddOutParameter(dbCommand, "@recordCount", DbType.Int32, 0);

            try
            {
                using (IDataReader dataReader = db.ExecuteReader(dbCommand))
                {
                    while (dataReader.Read())
                    {
                        info = new UserBaseInfo();
                        ModelHelper.LoadInfoData(info, dataReader);
                        infos.Add(info);
                    }
                }
                // Output parameters are only populated once the reader is closed, which is why
                // this read comes after the using block.
                recordCount = int.Parse(dbCommand.Parameters["@RecordCount"].Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return infos;
        }

        ///<summary>
        ///获取包含文章数的用户浏览数据列表页
        ///</summary>
        ///<param name="topn">条数</param>
        ///<param name="condition">条件</param>
        ///<param name="orderby">排序</param>
        public List<UserBaseInfo> GetListByConditionForRealPubCount(int topn, string condition, string orderby)
        {
            string strSql = "SELECT ";
            if (topn > 0)
            {
                strSql += " TOP " + topn;
            }

            // The derived table left-joins each user to the number of content rows whose AddUserId
            // matches. A user with three content rows gets PubCount 3, and a user with none gets a
            // NULL from the join, which the CASE turns into 0. The stored PubCount column is not
            // selected, so the computed count takes its place.
            strSql += @" *  From 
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
                                  FROM {0}_user_UserBase                                  
                                  left outer join 
                                  (SELECT  COUNT(0) as [PubCount], AddUserId
                                  FROM {0}_content_Content
                                  group by AddUserId) tableTemp on tableTemp.AddUserId = {0}_user_UserBase.UserBaseId
                                ) tableUserBase WHERE 1=1
                        ";
           
            // The prefix is substituted into every {0} before condition and orderby are appended,
            // so braces inside those caller strings are never treated as format items.
            strSql = string.Format(strSql, CMSConfig.prefixDB);
            // Because the filter applies to the derived tableUserBase, condition and orderby can
            // refer to the computed PubCount, for example to sort users by how many items they
            // have added.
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
                // The default order is the same as in GetListByCondition: newest user id first.
                strSql += " ORDER BY UserBaseId DESC";
            }

            Database db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetSqlStringCommand(strSql);
            List<UserBaseInfo> entitys = new List<UserBaseInfo>();
            UserBaseInfo info = null;
            try
            {
                using (IDataReader dataReader = db.ExecuteReader(dbCommand))
                {
                    while (dataReader.Read())
                    {
                        info = new UserBaseInfo();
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
    }
}
