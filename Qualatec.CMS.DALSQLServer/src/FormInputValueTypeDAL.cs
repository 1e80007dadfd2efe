/*
 * Stores, finds and deletes rows of the table named CMSConfig.prefixDB plus
 * "_model_FormInputValueType" (name, keyword, step, description), using the same pattern as the
 * other data classes here. Every method builds a fresh SqlDatabase on DBConfig.CMSConnection and
 * maps rows into FormInputValueTypeInfo with ModelHelper.LoadInfoData. Save and paging call stored
 * procedures. The rest send SQL text, with id lists cleaned by SafeIdList first. Errors raised
 * while running a command are wrapped in a plain Exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Qualatec.CMS.Model;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Qualatec.CMS.DALFactory;
using Qualatec.CMS.Config;
using Qualatec.Base;

namespace Qualatec.CMS.DALSQLServer
{
    public class FormInputValueTypeDAL : IFormInputValueTypeDAL
    {
        #region  基本方法
        /// <summary>
        /// 保存(添加/更新)
        /// </summary>
        /// <param name="info">保存对象实体</param>
        /// <returns>枚举 保存结果</returns>
        public EnumSubmitResult Save(FormInputValueTypeInfo info)
        {
            string sqlText = CMSConfig.prefixDB + "_FormInputValueType_Save";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetStoredProcCommand(sqlText);
    			
            db.AddInParameter(dbCommand, "@Name", DbType.String, info.Name);
            db.AddInParameter(dbCommand, "@KeyWord", DbType.String, info.KeyWord);
            db.AddInParameter(dbCommand, "@Step", DbType.Int32, info.Step);
            db.AddInParameter(dbCommand, "@Description", DbType.String, info.Description);
            db.AddInParameter(dbCommand, "@AddTime", DbType.DateTime, info.AddTime);
            db.AddInParameter(dbCommand, "@AddUserId", DbType.Int32, info.AddUserId);
            // The id is passed in and read back, so after the call info.FormInputValueTypeId holds
            // whatever id the save procedure left in the parameter.
            db.AddParameter(dbCommand, "@FormInputValueTypeId", DbType.Int32, ParameterDirection.InputOutput, null, DataRowVersion.Default, info.FormInputValueTypeId);
            // The catch rethrows, so the only value ever returned is Success.
            EnumSubmitResult result = EnumSubmitResult.DBError;
            try
            {
                db.ExecuteNonQuery(dbCommand);
                info.FormInputValueTypeId = (int)db.GetParameterValue(dbCommand, "@FormInputValueTypeId");
                result = EnumSubmitResult.Success;
            }
            catch (Exception err)
            {
                throw new Exception(err.Message, err);
            }
            return result;
        }

        /// <summary>
        /// 通过ID获取实体
        /// </summary>
        /// <param name="id">实体ID</param>
        /// <returns>一个实体info</returns>
        public FormInputValueTypeInfo GetInfoById(int id)
        {
            // An int id makes this text numeric only. The method returns null when no row matches
            // and reads at most one row.
            string sqlText = "SELECT * FROM "+CMSConfig.prefixDB+"_model_FormInputValueType WHERE FormInputValueTypeId=" + id;
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetSqlStringCommand(sqlText);
            FormInputValueTypeInfo info = null;
            try
            {
                using (IDataReader dr = db.ExecuteReader(dbCommand))
                {
                    if (dr.Read())
                    {
                        info = new FormInputValueTypeInfo();
                        ModelHelper.LoadInfoData(info, dr);
                    }
                }
            }
            catch (Exception err)
            {
                throw new Exception(err.Message, err);
            }
            return info;
        }

        /// <summary>
        /// 通过ID删除一个实体
        /// </summary>
        /// <param name="id">实体id</param>
        /// <returns>枚举 删除结果</returns>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            // One id goes through the list delete, so both paths share SafeIdList filtering.
            return DeleteInfoByIds(id.ToString());
        }

        /// <summary>
        /// 通过多个ID删除多个实体
        /// </summary>
        /// <param name="ids">格式如:"1,2,5,6"</param>
        /// <returns>枚举 删除结果</returns>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            // Input with no valid integer, such as "" or "a,b", becomes empty. The statement then
            // ends in "in()", which SQL Server rejects with an exception.
            ids = SafeIdList(ids);
            string sqlText = "DELETE FROM "+CMSConfig.prefixDB+"_model_FormInputValueType WHERE FormInputValueTypeId in(" + ids +")";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetSqlStringCommand(sqlText);
            EnumSubmitResult result = EnumSubmitResult.DBError;
            try
            {
                db.ExecuteNonQuery(dbCommand);
                result = EnumSubmitResult.Success;
            }
            catch (Exception err)
            {
                throw new Exception(err.Message, err);
            }
            return result;
        }
        #endregion
		
        #region 自定义方法
        /// <summary>
        /// 通过条件获取实体对象列表
        /// </summary>
        /// <param name="topn">取出的记录数</param>
        ///<param name="condition">条件 查询条件格式如:"and Name like '%小明%'" 注意权限管理，不能取出其他部门的数据，防止破解URL获取非相关数据 </param>
        ///<param name="orderby">排序 如"FieldName desc"</param>
        /// <returns>实体对象列表</returns>
        public List<FormInputValueTypeInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            // Example: topn 0, condition "", orderby "Step asc" builds "SELECT  * FROM
            // {prefix}_model_FormInputValueType WHERE 1=1 ORDER BY Step asc" with no TOP limit.
            string sqlText = "SELECT ";
            if (topn > 0)
            {
                sqlText += " TOP " + topn;
            }
            sqlText += " * FROM " + CMSConfig.prefixDB + "_model_FormInputValueType WHERE 1=1";
            // The condition is added right after "WHERE 1=1" with no space or connector, so it
            // must start with one such as " and ".
            if (condition != "")
            {
                sqlText += condition;
            }
            if (orderby != "")
            {
                sqlText += " ORDER BY " + orderby;
            }
            else
            {
                // Used only when orderby is exactly "". A null orderby leaves " ORDER BY " with
                // nothing after it.
                sqlText += " ORDER BY FormInputValueTypeId DESC";
            }
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetSqlStringCommand(sqlText);
            List<FormInputValueTypeInfo> infoList = new List<FormInputValueTypeInfo>();
            FormInputValueTypeInfo info = null;
            try
            {
                using (IDataReader dr = db.ExecuteReader(dbCommand))
                {
                    while (dr.Read())
                    {
                        info = new FormInputValueTypeInfo();
                        ModelHelper.LoadInfoData(info, dr);
                        infoList.Add(info);
                    }
                }
            }
            catch (Exception err)
            {
                throw new Exception(err.Message, err);
            }
            return infoList;
        }
		
		/// <summary>
        /// 执行实体对象的分页查询
        /// </summary>
        /// <param name="pageNumber">当前的页码</param>
        /// <param name="pageSize">每个PageSize的记录数</param>
        ///<param name="condition">条件 查询条件格式如:"and Name like '%小明%'"</param>
        ///<param name="orderby">排序 如"FieldName desc"</param>
        ///<param name="recordCount">out 总记录数</param>
        /// <returns>实体对象列表</returns>
        public List<FormInputValueTypeInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // Paging is done by the shared procedure. This method only supplies the table name,
            // "*" for columns, and the raw paging, condition and orderby values.
            string sqlText = CMSConfig.prefixDB + "_DataBasePager";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetStoredProcCommand(sqlText);
            List<FormInputValueTypeInfo> infoList = new List<FormInputValueTypeInfo>();
            FormInputValueTypeInfo info = null;
            db.AddInParameter(dbCommand, "@TableName", DbType.String, CMSConfig.prefixDB+ "_model_FormInputValueType");
			db.AddInParameter(dbCommand, "@ShowColumns", DbType.String, "*");
            db.AddInParameter(dbCommand, "@pageNumber", DbType.Int32, pageNumber);
            db.AddInParameter(dbCommand, "@pageSize", DbType.Int32, pageSize);
            db.AddInParameter(dbCommand, "@condition", DbType.String, condition);
            db.AddInParameter(dbCommand, "@orderby", DbType.String, orderby);
            db.AddOutParameter(dbCommand, "@recordCount", DbType.Int32, 0);
            try
            {
                using (IDataReader dr = db.ExecuteReader(dbCommand))
                {
                    while (dr.Read())
                    {
                        info = new FormInputValueTypeInfo();
                        ModelHelper.LoadInfoData(info, dr);
                        infoList.Add(info);
                    }
                }
                // The output count becomes available only after the reader above has been
                // disposed, which is why it is read here.
                recordCount = Int32.Parse(dbCommand.Parameters["@RecordCount"].Value.ToString());
            }
            catch (Exception err)
            {
                throw new Exception(err.Message, err);
            }
            return infoList;
        }
        #endregion

        /// <summary>
        /// Keeps only the comma-separated pieces that parse as int, in their plain form: " 7,abc,
        /// 09" gives "7,9", and null gives "".
        /// </summary>
        private static string SafeIdList(string ids)
        {
            List<string> list = new List<string>();
            foreach (string item in (ids ?? "").Split(','))
            {
                int value;
                if (int.TryParse(item.Trim(), out value))
                {
                    list.Add(value.ToString());
                }
            }
            return string.Join(",", list);
        }
		
    }//Class_end
}
