/*
 * Manages content-model definitions kept in the table CMSConfig.prefixDB plus "_model_Model", and
 * for each new model a companion SQL Server table named by its TableName. Save creates that table,
 * with an identity key column and a column description, before it writes the definition through a
 * prefixed stored procedure. DeleteInfoById drops the table before it removes the definition row.
 * Reads, paging and bulk deletes each open their own SqlDatabase and map rows with
 * ModelHelper.LoadInfoData. QuoteName and QuoteLiteral escape TableName before it goes into
 * generated DDL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;

using Qualatec.CMS.Config;
using Qualatec.Base;
using Qualatec.CMS.Model;
using Qualatec.CMS.DALFactory;
namespace Qualatec.CMS.DALSQLServer
{
    /// <summary>
    /// 数据库访问类:ModelDAL
    /// </summary>
    public class ModelDAL:IModelDAL
    {
        /// <summary>
        /// 保存记录
        /// </summary>
        /// <param name="info">Qualatec.CMS.Model.ModelInfo</param>
        public EnumSubmitResult Save(ModelInfo info)
        {
            // Result starts as Fail, and only an existing model or a successful table creation
            // lets the definition row be written.
            EnumSubmitResult Result = EnumSubmitResult.Fail;
            //第一步：创建与扩展模型表名相同的表名
            string SQLText = "";
            //判断该模型是否已经建立过
            bool IsNewModel = info.ModelId <= 0 ? true : false;
            // A ModelId above zero marks an existing model. No DDL runs for it, and only the
            // definition row is rewritten.
            if (!IsNewModel)
            {
                Result = EnumSubmitResult.Success;
            }
            else
            {
                //如果是新建扩展模型，则创建与扩展模型表名相同的表
                SQLText = @" CREATE TABLE {0}(  {1}{2}        int         IDENTITY(1,1), {1}CONSTRAINT {3} PRIMARY KEY NONCLUSTERED ({2}) {1}) {1} {1}if exists (select * from ::fn_listextendedproperty('MS_Description', 'schema', '" + DBConfig.BaseDBOwner + @"', 'table', '{4}', 'column', '{5}')) {1}BEGIN {1}    exec sys.sp_dropextendedproperty 'MS_Description', 'schema',  '" + DBConfig.BaseDBOwner + @"', 'table', '{4}', 'column', '{5}' {1}END {1}    exec sys.sp_addextendedproperty  'MS_Description', '信息标识', 'schema', '" + DBConfig.BaseDBOwner + @"', 'table', '{4}', 'column', '{5}' {1}";

                //注意这里要采用string.Format方法进行格式化,并且这只能用一个string.Format方法进行格式化
                SQLText = string.Format(SQLText, QuoteName(info.TableName), Environment.NewLine, QuoteName(info.TableName + "id"), QuoteName("PK" + info.TableName), QuoteLiteral(info.TableName), QuoteLiteral(info.TableName + "id"));

                // The template fills {0} with the bracketed table name, {1} with newlines, {2}
                // with the bracketed key column TableName+"id" and {3} with the bracketed
                // constraint "PK"+TableName. {4} and {5} take the table and column as escaped
                // literals for the extended-property calls. TableName news gives CREATE TABLE
                // [news]([newsid] int IDENTITY(1,1), CONSTRAINT [PKnews] PRIMARY KEY NONCLUSTERED
                // ([newsid])), and then it drops and re-adds the MS_Description on newsid in the
                // BaseDBOwner schema.
                SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
                System.Data.Common.DbCommand dbCommand = database.GetSqlStringCommand(SQLText);

                // Any error from the DDL, such as a table of that name already existing, is
                // swallowed. Result stays Fail, the save procedure is skipped, and Fail is
                // returned without an exception.
                try
                {
                    database.ExecuteNonQuery(dbCommand);
                    Result = EnumSubmitResult.Success;
                }
                catch
                {
                }

            }
            // Reached for existing models and for new ones whose table was just created.
            if (Result == EnumSubmitResult.Success)
            {
                string SaveProcName = CMSConfig.prefixDB + "_Model_Save";

                SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
                System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand(SaveProcName);
                //输入参数
                database.AddInParameter(dbCommand, "@Name", DbType.String, info.Name);
                database.AddInParameter(dbCommand, "@TableName", DbType.String, info.TableName);
                database.AddInParameter(dbCommand, "@Description", DbType.String, info.Description);
                database.AddInParameter(dbCommand, "@AddTime", DbType.DateTime, info.AddTime);
                database.AddInParameter(dbCommand, "@AddUserId", DbType.Int32, info.AddUserId);
                database.AddInParameter(dbCommand, "@UpdateTime", DbType.DateTime, info.UpdateTime);
                database.AddInParameter(dbCommand, "@UpdateUserId", DbType.Int32, info.UpdateUserId);

                //输出参数 
                database.AddParameter(dbCommand, "@ModelId", DbType.Int32, ParameterDirection.InputOutput, null, DataRowVersion.Default, info.ModelId);
                try
                {
                    database.ExecuteNonQuery(dbCommand);
                    // @ModelId goes in with the current id and comes back with the value the
                    // procedure set, which is stored into info. Unlike the table step, errors here
                    // are rethrown.
                    info.ModelId = (Int32)database.GetParameterValue(dbCommand, "@ModelId");
                    Result = EnumSubmitResult.Success;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message, ex);
                }
            }
            return Result;
        }
        /// <summary>
        /// 根据ID得到一个对象实体:ModelInfo
        /// </summary>
        /// <param name="id">唯一标识</param>
        /// <returns></returns>
        public ModelInfo GetInfoById(int id)
        {
            // The int id keeps the WHERE clause numeric; on no match, the method returns null.
            string SQLText = "SELECT * FROM " + CMSConfig.prefixDB + "_model_Model WHERE ModelId=" + id;

            SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
            System.Data.Common.DbCommand dbCommand = database.GetSqlStringCommand(SQLText);

            ModelInfo info = null;

            try
            {
                using (IDataReader dr = database.ExecuteReader(dbCommand))
                {
                    if (dr.Read())
                    {
                        info = new ModelInfo();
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
        /// 根据ID删除对象实体
        /// </summary>
        /// <param name="id">唯一标识</param>
        /// <returns></returns>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            // Fail holds when the id matches no model or the DROP fails. In both cases the
            // definition row is left in place, because its delete runs only after a successful
            // drop.
            EnumSubmitResult Result = EnumSubmitResult.Fail;

            //删除数据库表中的对于模型对应的表
            string SQLText = @" IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[" + DBConfig.BaseDBOwner + @"].{2}') AND type in (N'U')) {1} DROP TABLE [" + DBConfig.BaseDBOwner + @"].{0} ";

            //获取将要删除模型的对象
            ModelInfo ModelObj = GetInfoById(id);
            if (ModelObj != null)
            {
                // {0} is the bracketed table name for DROP TABLE, and {2} is the same bracketed
                // name escaped as a literal inside OBJECT_ID, both qualified by BaseDBOwner. Table
                // news gives OBJECT_ID(N'[<owner>].[news]') and DROP TABLE [<owner>].[news].
                SQLText = string.Format(SQLText, QuoteName(ModelObj.TableName), Environment.NewLine, QuoteLiteral(QuoteName(ModelObj.TableName)));
                //执行删除数据库表中的对于模型对应的表
                SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
                System.Data.Common.DbCommand dbCommand = database.GetSqlStringCommand(SQLText);

                try
                {
                    // The IF EXISTS guard counts a table that is already gone as success, so the
                    // definition row is still deleted.
                    database.ExecuteNonQuery(dbCommand);
                    Result = EnumSubmitResult.Success;
                }
                catch
                {
                    Result = EnumSubmitResult.Fail;
                }
            }

            //开始删除模型
            if (Result == EnumSubmitResult.Success)
                Result = DeleteInfoByIds(id.ToString());

            return Result;
        }
        /// <summary>
        /// 根据ID删除对象实体
        /// </summary>
        /// <param name="ids">唯一标识</param>
        /// <returns></returns>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            List<string> idList = new List<string>();
            // Keeps only pieces that parse as ints, so "4,a, 9" deletes models 4 and 9. The model
            // tables are not dropped on this path.
            foreach (string item in (ids ?? "").Split(','))
            {
                int value;
                if (int.TryParse(item.Trim(), out value))
                    idList.Add(value.ToString());
            }
            // An empty id list leaves IN() empty, which the server rejects, so the execute below
            // throws.
            string SQLText = "DELETE FROM " + CMSConfig.prefixDB + "_model_Model WHERE ModelId in(" + string.Join(",", idList) + ")";

            SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
            System.Data.Common.DbCommand dbCommand = database.GetSqlStringCommand(SQLText);
            EnumSubmitResult Result = EnumSubmitResult.Fail;
            try
            {
                database.ExecuteNonQuery(dbCommand);
                Result = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return Result;
        }
        /// <summary>
        /// 根据条件得到List<ModelInfo>泛型集合
        /// </summary>
        /// <returns></returns>
        public List<ModelInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            string SQLText = "SELECT ";
            // A topn of zero or less leaves out TOP.
            if (topn > 0)
            {
                SQLText += " TOP " + topn;
            }
            // condition is appended right after WHERE 1=1, so it must start with its own " AND
            // ...".
            SQLText += " * FROM " + CMSConfig.prefixDB + "_model_Model WHERE 1=1";
            if (condition != "")
            {
                SQLText += condition;
            }
            // An empty orderby sorts by ModelId, highest first.
            if (orderby != "")
            {
                SQLText += " ORDER BY " + orderby;
            }
            else
            {
                SQLText += " ORDER BY ModelId DESC";
            }
            SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
            System.Data.Common.DbCommand dbCommand = database.GetSqlStringCommand(SQLText);

            List<ModelInfo> li = new List<ModelInfo>();
            ModelInfo info = null;

            try
            {
                using (IDataReader dr = database.ExecuteReader(dbCommand))
                {
                    while (dr.Read())
                    {
                        info = new ModelInfo();
                        ModelHelper.LoadInfoData(info, dr);
                        li.Add(info);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return li;
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        /// <returns></returns>
        public List<ModelInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // The same pager procedure the other data classes use, pointed at the model table.
            string SaveProcName = CMSConfig.prefixDB + "_DataBasePager";

            SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand(SaveProcName);

            List<ModelInfo> li = new List<ModelInfo>();
            ModelInfo info = null;

            //输入参数
            database.AddInParameter(dbCommand, "@TableName", DbType.String, CMSConfig.prefixDB + "_model_Model");
            database.AddInParameter(dbCommand, "@ShowColumns", DbType.String, "*");
            database.AddInParameter(dbCommand, "@pageNumber", DbType.Int32, pageNumber);
            database.AddInParameter(dbCommand, "@pageSize", DbType.Int32, pageSize);
            database.AddInParameter(dbCommand, "@condition", DbType.String, condition);
            database.AddInParameter(dbCommand, "@orderby", DbType.String, orderby);

            //输出参数  
            //注意：OUPUT类型参数，把值与方向一起传入接口，确保设定默认值 ，否则执行将出错
            database.AddOutParameter(dbCommand, "@recordCount", DbType.Int32, 0);


            try
            {
                using (IDataReader dr = database.ExecuteReader(dbCommand))
                {
                    while (dr.Read())
                    {
                        info = new ModelInfo();
                        ModelHelper.LoadInfoData(info, dr);
                        li.Add(info);
                    }
                }
                // Read after the reader is closed, since output parameter values arrive only once
                // the result set has been consumed.
                recordCount = int.Parse(dbCommand.Parameters["@RecordCount"].Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return li;
        }

        #region 自定义方法
        /// <summary>
        /// 获取当前最大Id用于随机生成表明
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            int modelId = 0;
            // ISNULL turns MAX over an empty table into 0. The alias ModelId lets the single value
            // load into a ModelInfo through ModelHelper.LoadInfoData and be read back from its
            // ModelId.
            string SQLText = "SELECT ISNULL( Max(ModelId),0)   AS 'ModelId'  FROM " + CMSConfig.prefixDB + "_model_Model ";

            SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
            System.Data.Common.DbCommand dbCommand = database.GetSqlStringCommand(SQLText);

            ModelInfo info = null;

            try
            {
                using (IDataReader dr = database.ExecuteReader(dbCommand))
                {
                    if (dr.Read())
                    {
                        info = new ModelInfo();
                        ModelHelper.LoadInfoData(info, dr);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            // info stays null only when no row came back, and then 0 is returned.
            if (info != null)
            {
                modelId = info.ModelId;
            }

            return modelId;
        }

        private static string QuoteName(string name)
        {
            // Brackets an identifier and doubles any closing bracket inside it; a]b becomes
            // [a]]b]. A null name becomes [].
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }

        private static string QuoteLiteral(string value)
        {
            // Doubles single quotes without adding outer quotes, because the SQL templates already
            // put the value between quotes; O'Neil becomes O''Neil.
            return (value ?? "").Replace("'", "''");
        }
        #endregion
    }
}
