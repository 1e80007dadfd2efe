/*
 * Reads, saves and deletes time zone records in a SQL Server table whose name and procedure names
 * carry the CMSConfig.prefixDB prefix, mapping rows onto TimeZoneInfo through
 * ModelHelper.LoadInfoData. Each method builds its own SqlDatabase from DBConfig.CMSConnection, so
 * the class holds no state and its methods can be called in any order. Saving and paging go
 * through stored procedures, while lookup, deletion and unpaged listing build SQL text. Database
 * errors are rethrown as a new Exception that keeps the original message and wraps the original as
 * its inner exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;  
using System.Data.Common;  
using Qualatec.Base;
using Qualatec.Base.Common;
using Qualatec.CMS.DALFactory;
using Qualatec.CMS.Config;  
using Qualatec.CMS.Model;  
using Qualatec.CMS.ComSqlDAL;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
namespace Qualatec.CMS.DALSQLServer
{
    using TimeZoneInfo = Qualatec.CMS.Model.TimeZoneInfo;

    /// <summary>
    /// Implements ITimeZoneDAL for SQL Server; holds no fields, so one instance can be shared.
    /// </summary>
    public class TimeZoneDAL:ITimeZoneDAL
    {
        #region basic method
        /// <summary>
        /// 保存单据[没有就新增,有则更新][编辑时要求必须传入主键值]  
        /// </summary>
        /// <param name="info">传入的数据实体</param>
        /// <returns>无论成功否均返回EnumSubmitResult.result = -1:执行失败; 执行成功则返回主键</returns>
        public EnumSubmitResult Save(TimeZoneInfo info)
        {
            string sqlComm = CMSConfig.prefixDB + "_TimeZone_Save";   //调用存储过程   
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetStoredProcCommand(sqlComm);

            //To apply parameter--instead of using dbCommand.Parameters.Add()   
            db.AddInParameter(dbCommand, "@Name", DbType.String, info.Name);
            db.AddInParameter(dbCommand, "@TimeLag", DbType.Double, info.TimeLag);
            // InputOutput sends the entity's current TimeZoneId to the procedure and lets the
            // procedure send a key back through the same parameter.
            db.AddParameter(dbCommand, "@TimeZoneId", DbType.Int32, ParameterDirection.InputOutput, null, DataRowVersion.Default, info.TimeZoneId);

            EnumSubmitResult result= EnumSubmitResult.Fail;  
            try
            {
                db.ExecuteNonQuery(dbCommand);
                // Writes the key from the procedure back onto the caller's entity, so after a save
                // the same object carries the key. The cast expects the procedure to leave an int
                // in this parameter.
                info.TimeZoneId = (int)db.GetParameterValue(dbCommand, "@TimeZoneId");  //获取返回值  
                result= EnumSubmitResult.OK;
            }
            catch (Exception ex)
            {
                // Any failure leaves this method as an exception, so a value that is returned is
                // always EnumSubmitResult.OK.
                throw new Exception(ex.Message, ex);
            }
            return result;  
        }  
        /// <summary>
        /// 根据编号获取信息
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>信息实体</returns>
        public TimeZoneInfo GetInfoById(int id)
        {
            string sql = "SELECT * FROM " + CMSConfig.prefixDB + "_sys_TimeZone WHERE TimeZoneId="+ id +"";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetSqlStringCommand(sql);
            TimeZoneInfo info = null;
            try
            {
                using (IDataReader dataReader = db.ExecuteReader(dbCommand))
                {  
                    // Only the first row is mapped; if no row matches, info stays null and null is
                    // returned.
                    if (dataReader.Read())
                    {
                        info=new TimeZoneInfo();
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
        
        #region 2个删除信息[1.根据编号id 2.根据条件] 
        /// <summary>
        /// 根据编号删除一条数据
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>返回执行结果</returns>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            // Delegates to the multi-id path with a one-element list, e.g. 7 becomes "7".
            return DeleteInfoByIds(id.ToString());
        }
        /// <summary>
        /// 根据多个编号删除数据
        /// </summary>
        /// <param name="ids">编号集,如 '1,2,3,4'</param>
        /// <returns>返回执行结果</returns>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            List<string> idList = new List<string>();
            // A null ids is treated as empty. Each comma-separated part is trimmed of spaces and
            // then of single quotes before parsing.
            foreach (string part in (ids ?? "").Split(','))
            {
                int value;
                // Parts that are not integers are dropped. For example, "1, '2',x" keeps 1 and 2,
                // and the list becomes "1,2".
                if (int.TryParse(part.Trim().Trim('\''), out value))
                {
                    // Only the re-formatted integers reach the IN list, never the caller's raw
                    // text.
                    idList.Add(value.ToString());
                }
            }
            string sql = "DELETE FROM " + CMSConfig.prefixDB + "_sys_TimeZone WHERE TimeZoneId in(" + string.Join(",", idList) + ")";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetSqlStringCommand(sql);
            EnumSubmitResult result= EnumSubmitResult.Fail;  
            try
            {
                db.ExecuteNonQuery(dbCommand);
                result= EnumSubmitResult.OK;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;  
        }

        #endregion

        #endregion


        #region 4个列表


        #region 4 不带分页获得列表
        /// <summary>
        /// 根据条件获取一个列表
        /// </summary>
        /// <param name="condition">条件,如 "and Name='某某类'"</param>
        /// <param name="topn">要获取的数量</param>
        /// <param name="orderby">需要排序,可选</param>
        /// <returns>实体只读列表</returns>
        public List<TimeZoneInfo> GetListByCondition(int topn,string condition,string orderby)
        {
            string sql = "SELECT ";
            // A topn of zero or less leaves out TOP, so every matching row is returned.
            if(topn>0)
            {
                sql+=" TOP " + topn;
            }
            // "WHERE 1=1" lets condition be appended as-is. The condition must begin with a space
            // and a connector such as " and Name='A'", or it joins onto "1=1".
            sql+= " * FROM "+CMSConfig.prefixDB+"_sys_TimeZone WHERE 1=1";
            if(condition!="")
            {
                sql += condition;
            }
            if (orderby != "")
            {
                sql += " ORDER BY " + orderby;
            }
            else
            {
                // Without an explicit order, the newest ids come first. For example, topn 5 with
                // an empty condition and orderby gives "SELECT  TOP 5 * FROM <prefix>_sys_TimeZone
                // WHERE 1=1 ORDER BY TimeZoneId DESC".
                sql += " ORDER BY TimeZoneId DESC";
            }
            
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetSqlStringCommand(sql);
            List<TimeZoneInfo> list = new List<TimeZoneInfo>();
            // A fresh entity is created for each row, so the list never holds the same object
            // twice.
            TimeZoneInfo info =null;  
            try
            {
                using (IDataReader dataReader = db.ExecuteReader(dbCommand))
                {
                    while (dataReader.Read())
                    {
                        info=new TimeZoneInfo();
                        ModelHelper.LoadInfoData(info, dataReader);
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
        #endregion

        #region 5 带分页获得一个列表  
        /// <summary>
        /// 根据条件获取一个分页列表
        /// </summary>
        /// <param name="pageNumber">要获取的页码</param>
        /// <param name="pageSize">页码容量</param>
        /// <param name="condition">查询条件,如 and Name='某某类'</param>
        /// <param name="orderby">需要排序,可选</param>
        /// <param name="recordCount">返回总记录数量</param>
        /// <returns>实体只读列表</returns>
        public List<TimeZoneInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // The shared paging procedure takes the table name, the columns, the page, the
            // condition and the order as parameters, and reports the total matching count through
            // an output parameter.
            string sqlComm = CMSConfig.prefixDB + "_DataBasePager";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetStoredProcCommand(sqlComm);
            List<TimeZoneInfo> list = new List<TimeZoneInfo>();
            TimeZoneInfo info = null;
            db.AddInParameter(dbCommand, "@TableName", DbType.String, CMSConfig.prefixDB + "_sys_TimeZone");
            db.AddInParameter(dbCommand, "@ShowColumns", DbType.String, "*");

            db.AddInParameter(dbCommand, "@pageNumber", DbType.Int32, pageNumber);
            db.AddInParameter(dbCommand, "@pageSize", DbType.Int32, pageSize);
            db.AddInParameter(dbCommand, "@condition", DbType.String, condition);
            db.AddInParameter(dbCommand, "@orderby", DbType.String, orderby);
            // The output parameter starts at 0, and the procedure fills in the total number of
            // rows that match, not the size of the page.
            db.AddOutParameter(dbCommand, "@recordCount", DbType.Int32, 0);
            try
            {
                using(IDataReader dataReader = db.ExecuteReader(dbCommand)) 
                {
                    while (dataReader.Read())
                    {
                        info=new TimeZoneInfo();
                        ModelHelper.LoadInfoData(info, dataReader);
                        list.Add(info);
                    }
                }
                // Output parameter values are set only once the reader is closed, so the count is
                // read after the using block ends.
                recordCount = int.Parse(dbCommand.Parameters["@RecordCount"].Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return list;
        }    
        #endregion 
        #endregion
    }  
}  
