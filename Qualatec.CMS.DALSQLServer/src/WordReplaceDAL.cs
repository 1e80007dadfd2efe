/*
 * Saves, loads, deletes and lists rows of the CMSConfig.prefixDB + "_sys_WordReplace" table, each
 * holding a WordReplaceName, OldValue, NewValue, Nodeids string and Type. Each call opens its own
 * SqlDatabase on DBConfig.CMSConnection, so calls share no state. Save writes through a stored
 * procedure and returns the resulting WordReplaceId inside the entity. GetListByCondition builds
 * its SELECT text from caller fragments, while GetListByPager hands the same table to the shared
 * _DataBasePager procedure. Deleting by one id goes through the comma-list delete, and failures
 * inside each try block come back as a plain Exception wrapping the original.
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
    /// 内容替换数据层
    /// </summary>
    public class WordReplaceDAL : IWordReplaceDAL
    {
        /// <summary>
        /// 保存内容替换
        /// </summary>
        /// <param name="info">内容替换数据实体</param>
        /// <returns>操作是否成功</returns>
        public EnumSubmitResult Save(WordReplaceInfo info)
        {
            //创建存储过程命令
            string spName = CMSConfig.prefixDB + "_WordReplace_Save";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetStoredProcCommand(spName);
            //输入参数
            db.AddInParameter(cmd, "@WordReplaceName", DbType.String, info.WordReplaceName);
            db.AddInParameter(cmd, "@OldValue", DbType.String, info.OldValue);
            db.AddInParameter(cmd, "@NewValue", DbType.String, info.NewValue);
            // Nodeids travels as a single string parameter, not as a list.
            db.AddInParameter(cmd, "@Nodeids", DbType.String, info.Nodeids);
            db.AddInParameter(cmd, "@AddTime", DbType.DateTime, info.AddTime);
            db.AddInParameter(cmd, "@AddUserId", DbType.Int32, info.AddUserId);
            db.AddInParameter(cmd, "@Type", DbType.Int32, info.Type);
            // WordReplaceId is InputOutput: the entity's current value goes in, and whatever the
            // procedure leaves there is copied back into info after execution.
            db.AddParameter(cmd, "@WordReplaceId", DbType.Int32,ParameterDirection.InputOutput, null, DataRowVersion.Default, info.WordReplaceId);
            EnumSubmitResult submitResult = EnumSubmitResult.Fail;
            try
            {
                db.ExecuteNonQuery(cmd);
                // The cast unboxes directly, so the parameter must hold an int once the procedure
                // has run.
                info.WordReplaceId =(int) db.GetParameterValue(cmd, "@WordReplaceId");
                submitResult = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            // Reaching this line means the try block completed, so Success is the only value ever
            // returned; failures surface as exceptions instead.
            return submitResult;
        }
        /// <summary>
        /// 根据ID获取数据实体
        /// </summary>
        /// <param name="id">记录ID</param>
        /// <returns>数据实体</returns>
        public WordReplaceInfo GetInfoById(int id)
        {
 	        string sql = "SELECT * FROM " + CMSConfig.prefixDB + "_sys_WordReplace WHERE WordReplaceId=" + id;
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(sql);
            WordReplaceInfo info = null;
            try
            {
                using (IDataReader dr = db.ExecuteReader(cmd))
                {
                    // When no row matches, info stays null, and that null is what the caller
                    // receives.
                    if (dr.Read())
                    {
                        info = new WordReplaceInfo();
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
            // Reuses the list delete; for example, id 5 becomes the one-element list "5".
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
            // Parts that are blank, or that are not an Int32 after trimming, are skipped; "1,
            // 2,abc" deletes ids 1 and 2.
            foreach (string part in (ids ?? "").Split(','))
            {
                int parsedId;
                if (int.TryParse(part.Trim(), out parsedId))
                {
                    idList.Add(parsedId.ToString());
                }
            }
            // The IN list holds only reformatted integers. If none were kept the list is empty,
            // and any error the server returns for "in()" is rethrown from the catch below.
            string sql = "DELETE FROM " + CMSConfig.prefixDB + "_sys_WordReplace WHERE WordReplaceId in(" + string.Join(",", idList) + ")";          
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
        public List<WordReplaceInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            string sql = "SELECT ";
            if (topn > 0)
            {
                sql += " TOP " + topn;
            }
            sql += " * FROM " + CMSConfig.prefixDB + "_sys_WordReplace WHERE 1=1";
            // The fragment has to supply its own leading space and AND, because it is appended
            // directly after "WHERE 1=1".
            if (condition != "")
            {
                sql += condition;
            }
            if (orderby != "")
            {
                sql += " ORDER BY " + orderby;
            }
            else
            {
                // With no orderby given, rows come back by descending WordReplaceId.
                sql += " ORDER BY WordReplaceId DESC";
            }
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(sql);
            List<WordReplaceInfo> ls = new List<WordReplaceInfo>();
            WordReplaceInfo info = null;
            try
            {
                using (IDataReader dr = db.ExecuteReader(cmd))
                {
                    while (dr.Read())
                    {
                        info = new WordReplaceInfo();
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
        public List<WordReplaceInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            string spName = CMSConfig.prefixDB + "_DataBasePager";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetStoredProcCommand(spName);
            List<WordReplaceInfo> ls = new List<WordReplaceInfo>();
            WordReplaceInfo info = null;
            db.AddInParameter(cmd, "@TableName", DbType.String, CMSConfig.prefixDB + "_sys_WordReplace");
            // "*" returns every column of the table, and ModelHelper.LoadInfoData maps them onto
            // each WordReplaceInfo.
            db.AddInParameter(cmd, "@ShowColumns", DbType.String, "*");
            db.AddInParameter(cmd, "@pageNumber", DbType.Int32, pageNumber);
            db.AddInParameter(cmd, "@pageSize", DbType.Int32, pageSize);
            db.AddInParameter(cmd, "@condition", DbType.String, condition);
            db.AddInParameter(cmd, "@orderby", DbType.String, orderby);
            db.AddOutParameter(cmd, "@recordCount", DbType.Int32, 0);
            try
            {
                using (IDataReader dr = db.ExecuteReader(cmd))
                {
                    while (dr.Read())
                    {
                        info = new WordReplaceInfo();
                        ModelHelper.LoadInfoData(info, dr);
                        ls.Add(info);
                    }
                }
                // This is read after the reader's using block ends, since output parameters of a
                // reader command are filled only once the reader closes. int.Parse works on the
                // text form of the value, so the procedure must leave a number there.
                recordCount = int.Parse(cmd.Parameters["@RecordCount"].Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ls;
        }
    }
}
