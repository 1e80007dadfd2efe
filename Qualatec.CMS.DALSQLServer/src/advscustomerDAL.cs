/*
 * Stores, fetches and removes rows of the prefixed _advs_advscustomers table as AdvscustomerInfo
 * models through the Enterprise Library SqlDatabase wrapper on DBConfig.CMSConnection. No state
 * lives between calls: every method builds a fresh database object and command, and table and
 * procedure names all begin with CMSConfig.prefixDB. Saving uses a table-specific procedure,
 * paging uses the shared _DataBasePager procedure, and the other methods send SQL text.
 * ModelHelper.LoadInfoData maps reader rows onto models, and each failure is rethrown as a new
 * Exception keeping the message and wrapping the original.
 */
#region
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Qualatec.Base;
using Qualatec.CMS.Config;
using Qualatec.CMS.DALFactory;
using Qualatec.CMS.Model;
#endregion


namespace Qualatec.CMS.DALSQLServer
{
   /// <summary>
   /// Implements IAdvscustomerDAL for customer records keyed by CustomersID, the column used for
   /// lookup, deletion and default ordering.
   /// </summary>
   public class advscustomerDAL : IAdvscustomerDAL
    {
       /// <summary>
       /// 保存一个实体
       /// </summary>
        public EnumSubmitResult Save(AdvscustomerInfo info)
        {
            string SQL_STRING = CMSConfig.prefixDB + "_advscustomer_Save";
            var db = new SqlDatabase(DBConfig.CMSConnection);
            var cmd = db.GetStoredProcCommand(SQL_STRING) as System.Data.SqlClient.SqlCommand;
            // The seven contact fields go in as plain strings; the procedure name is the prefix
            // plus _advscustomer_Save.
            db.AddInParameter(cmd, "@CustomerName", DbType.String, info.CustomerName);
            db.AddInParameter(cmd, "@Contact", DbType.String, info.Contact);
            db.AddInParameter(cmd, "@Tel", DbType.String, info.Tel);
            db.AddInParameter(cmd, "@Fax", DbType.String, info.Fax);
            db.AddInParameter(cmd, "@QQ", DbType.String, info.QQ);
            db.AddInParameter(cmd, "@Mail", DbType.String, info.Mail);
            db.AddInParameter(cmd, "@Address", DbType.String, info.Address);
            // CustomersID is both input and output: the model's value is sent, and the value the
            // procedure leaves there is written back into info.CustomersID.
            db.AddParameter(cmd, "@CustomersID", DbType.Int32, ParameterDirection.InputOutput, null, DataRowVersion.Default, info.CustomersID);
            EnumSubmitResult result = EnumSubmitResult.Error;
            try
            {
                db.ExecuteNonQuery(cmd);
                // Reading the key back relies on an integer in the parameter; a DBNull makes the
                // cast throw, and the catch rethrows it.
                info.CustomersID = (int)db.GetParameterValue(cmd, "@CustomersID");
                result = EnumSubmitResult.Ok;
            }
            catch (Exception e)
            {
                // Because this rethrows, the Error value set above is never returned; a caller
                // gets Ok or an exception.
                throw new Exception(e.Message, e);
            }
            return result;
        }
       
       /// <summary>
       /// 根据Model的id属性得到一个实体
       /// </summary>
        public AdvscustomerInfo GetInfoById(int id)
        {
            // Since id is an int, the text can hold only digits and a minus sign; id 42 gives
            // ...WHERE CustomersID=42.
            string sql = "SELECT * FROM " + CMSConfig.prefixDB + "_advs_advscustomers WHERE CustomersID=" + id;
            var db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(sql);
            AdvscustomerInfo info = null;
            try
            {
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    // Only one row is taken; with no match the method returns null.
                    if (reader.Read())
                    {
                        info = new AdvscustomerInfo();
                        ModelHelper.LoadInfoData(info, reader);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            return info;
        }
        
       /// <summary>
       /// 根据id删除单个实体
       /// </summary>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            // Delegates to the multi-id version with the id written as text.
            return DeleteInfoByIds(id.ToString());
        }
        
       /// <summary>
       /// 根据id字符串删除多个实体
       /// </summary>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            // Parts are split on commas, trimmed and kept only when int.TryParse succeeds, then
            // rewritten from the parsed number; "8,,9 ,a" yields 8,9 and a null string yields
            // nothing.
            var idList = new System.Collections.Generic.List<string>();
            foreach (string part in (ids ?? "").Split(','))
            {
                int value;
                if (int.TryParse(part.Trim(), out value))
                {
                    idList.Add(value.ToString());
                }
            }
            // With nothing parsed, the statement ends in in(), which SQL Server rejects, so the
            // call throws.
            string sql = "DELETE FROM " + CMSConfig.prefixDB + "_advs_advscustomers WHERE CustomersID in(" + string.Join(",", idList) + ")";
            var db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(sql);
            EnumSubmitResult result = EnumSubmitResult.Error;
            try
            {
                db.ExecuteNonQuery(cmd);
                result = EnumSubmitResult.Ok;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            return result;
        }
       
       /// <summary>
       /// 根据条件获取实体列表
       /// </summary>
        public System.Collections.Generic.List<AdvscustomerInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            string sql = "SELECT ";
            // Any topn above zero adds TOP n; zero or a negative value returns all matching rows.
            if(topn>0)
            {
                sql +=" TOP " + topn;
            }
            sql += " * FROM " + CMSConfig.prefixDB + "_advs_advscustomers WHERE 1=1";
            // The condition is glued onto WHERE 1=1 without a space, so callers must supply a
            // leading space and AND, e.g. " AND CustomerName='x'".
            if (condition != "")
            {
                sql += condition;
            }
            // An empty orderby defaults to CustomersID DESC, highest key first.
            if (orderby != "")
            {
                sql += " ORDER BY " + orderby;
            }
            else
            {
                sql += " ORDER BY CustomersID DESC";
            }
            var db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(sql);
            System.Collections.Generic.List<AdvscustomerInfo> list = new System.Collections.Generic.List<AdvscustomerInfo>();
            AdvscustomerInfo info = null;
            try
            {
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        info = new AdvscustomerInfo();
                        ModelHelper.LoadInfoData(info, reader);
                        list.Add(info);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            return list;
        }
        
       /// <summary>
       /// 按分页获取列表
       /// </summary>
		public System.Collections.Generic.List<AdvscustomerInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // The shared paging procedure gets the table name, "*" as the column list, the page
            // number and size, and the raw condition and order text; the total row count comes
            // back in @recordCount.
            string SQL_STRING = CMSConfig.prefixDB + "_DataBasePager";
            var db = new SqlDatabase(DBConfig.CMSConnection);
            var cmd = db.GetStoredProcCommand(SQL_STRING) as System.Data.SqlClient.SqlCommand;
            System.Collections.Generic.List<AdvscustomerInfo> list = new System.Collections.Generic.List<AdvscustomerInfo>();
            AdvscustomerInfo info = null;
            db.AddInParameter(cmd, "@TableName", DbType.String, CMSConfig.prefixDB + "_advs_advscustomers");
            db.AddInParameter(cmd, "@ShowColumns", DbType.String, "*");
            db.AddInParameter(cmd, "@pageNumber", DbType.Int32, pageNumber);
            db.AddInParameter(cmd, "@pageSize", DbType.Int32, pageSize);
            db.AddInParameter(cmd, "@condition", DbType.String, condition);
            db.AddInParameter(cmd, "@orderby", DbType.String, orderby);
            db.AddOutParameter(cmd, "@recordCount", DbType.Int32, 0);
            try
            {
                // The using block must end before the count is read, since ADO.NET fills output
                // parameters only after the reader is closed.
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        info = new AdvscustomerInfo();
                        ModelHelper.LoadInfoData(info, reader);
                        list.Add(info);
                    }
                }
                //输出参数
                recordCount = int.Parse(cmd.Parameters["@RecordCount"].Value.ToString());
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            return list;
        }
	}
}
