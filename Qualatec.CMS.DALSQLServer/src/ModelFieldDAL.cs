/*
 * Keeps the rows of the _model_ModelField metadata table in step with the real columns of each
 * model's content table in SQL Server. Save and DeleteInfoById first change the model's table,
 * which they find through ModelDAL by ModelId: they add, rename, retype or drop the column and its
 * DF_<table>_<field> default constraint, and only after that touch the metadata row. The read
 * methods build SELECT text, run it through Enterprise Library's SqlDatabase, and fill each row
 * with ModelHelper.LoadInfoData. The class has no fields, and each database call creates its own
 * SqlDatabase from DBConfig.CMSConnection.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Qualatec.Base;
using Qualatec.CMS.DALFactory;
using Qualatec.CMS.Model;
using Qualatec.CMS.Config;
using Qualatec.Base.Common;
namespace Qualatec.CMS.DALSQLServer
{
    /// <summary>
    /// The SQL Server data access class for model fields behind IModelFieldDAL. Table names are
    /// built from CMSConfig.prefixDB, and the schema owner comes from DBConfig.BaseDBOwner.
    /// </summary>
    public class ModelFieldDAL : IModelFieldDAL
    {
        #region  ICMSBasicProvider 成员

        /// <summary>
        /// Returns success only when both the column change and the metadata save succeed. A
        /// ModelFieldId above zero selects the update path, and anything else selects the add path.
        /// Column change errors are swallowed and give fail, while errors from the metadata
        /// procedure are rethrown.
        /// </summary>
        public EnumSubmitResult Save(Qualatec.CMS.Model.ModelFieldInfo info)
        {
            // Stays fail if the column statements throw, because their catch blocks are empty, and
            // then the metadata save is skipped.
            EnumSubmitResult result = EnumSubmitResult.fail;
            if (info.ModelFieldId > 0)//如果有字段Id,则认为是更新
            {
                // The model supplies TableName for every statement below; if this lookup gives
                // null, reading TableName throws.
                ModelInfo modelInfo = new ModelDAL().GetInfoById(info.ModelId);
                // GetInfoById returns null when no row has this id, and the comparison below would
                // then throw a NullReferenceException.
                ModelFieldInfo oldInfo = this.GetInfoById(info.ModelFieldId);
                // Only these four properties shape the physical column. A change limited to Name,
                // DisplayOrder or the flags skips the column statements and goes straight to the
                // stored procedure.
                if (info.FieldName == oldInfo.FieldName && info.FieldTypeStr == oldInfo.FieldTypeStr && info.FieldLength == oldInfo.FieldLength && info.DefaultValue == oldInfo.DefaultValue)
                {//如果表单项目内容同数据库表字段内容则不必做字段修改
                    result = EnumSubmitResult.success;
                }
                else
                {//如果表单项目内容未同数据库表字段内容则做字段修改
                    // Despite its name, this string gathers the whole batch of statements,
                    // separated by newlines and sent as one command.
                    string oldDefaultValue = "";
                    string table = QuoteName(modelInfo.TableName);
                    // The old default constraint is dropped before any rename or type change,
                    // since SQL Server will not alter a column that a default constraint depends
                    // on. Its name is rebuilt from the old field name, so it must match the DF_
                    // pattern used when it was created.
                    if (oldInfo.DefaultValue != "")
                    {
                        // The raw table and field names are joined first and then bracketed as a
                        // single identifier; for example, table News and field Author give
                        // [DF_News_Author].
                        oldDefaultValue += string.Format("alter table " + DBConfig.BaseDBOwner + ".{0} drop constraint  {1} ", table, QuoteName("DF_" + modelInfo.TableName + "_" + oldInfo.FieldName)) + System.Environment.NewLine;
                    }
                    if (oldInfo.FieldName != info.FieldName)
                    {
                        // sp_rename takes the object name as a string literal, so the bracketed
                        // names are also passed through QuoteLiteral. The new name goes
                        // unbracketed because it is taken as the literal new column name. For
                        // example, renaming Title to Heading on News gives EXEC sp_rename
                        // N'<owner>.[News].[Title]', N'Heading', 'COLUMN'.
                        oldDefaultValue += "EXEC sp_rename N'" + DBConfig.BaseDBOwner + "." + QuoteLiteral(table) + "." + QuoteLiteral(QuoteName(oldInfo.FieldName)) + "', N'" + QuoteLiteral(info.FieldName) + "', 'COLUMN' " + System.Environment.NewLine;
                    }
                    // This statement already uses the new field name, so it depends on the rename
                    // above running first in the same batch. The type is bracketed by QuoteName,
                    // for example [nvarchar], and is followed by whatever GetLengthLimit returns
                    // for the type and length.
                    if (oldInfo.FieldTypeStr != info.FieldTypeStr || oldInfo.FieldLength != info.FieldLength)
                    {
                        oldDefaultValue += string.Format("alter table " + DBConfig.BaseDBOwner + ".{0} alter column {1}  {2}  {3} {4}", table, QuoteName(info.FieldName), QuoteName(info.FieldTypeStr), TableFieldConfig.GetLengthLimit(info.FieldTypeStr, info.FieldLength), System.Environment.NewLine);
                    }
                    // An empty result means the field has no default, so no constraint is added
                    // again. Because the old one was dropped above, clearing the default leaves
                    // the column without one.
                    string newDefaultValue = TableFieldConfig.PutDeafultValue(info.FieldTypeStr, info.DefaultValue);
                    if (newDefaultValue != "")
                    {
                        // Placeholder {3} is the newline. The constraint is recreated under the
                        // new field name, which keeps the DF_<table>_<field> pattern that later
                        // updates and DeleteInfoById rebuild.
                        oldDefaultValue += string.Format(" ALTER TABLE " + DBConfig.BaseDBOwner + ".{0} ADD CONSTRAINT {3} {1} DEFAULT {2} FOR {4}  ", table, QuoteName("DF_" + modelInfo.TableName + "_" + info.FieldName), newDefaultValue, System.Environment.NewLine, QuoteName(info.FieldName));
                    }
                    // All gathered statements run as one command, so a single failure anywhere
                    // makes the whole step report fail.
                    SqlDatabase sqlDatabase = new SqlDatabase(DBConfig.CMSConnection);
                    DbCommand dbCommand = sqlDatabase.GetSqlStringCommand(oldDefaultValue);
                    try
                    {
                        sqlDatabase.ExecuteNonQuery(dbCommand);
                        result = EnumSubmitResult.success;
                    }
                    catch { }
                }

            }
            else
            {
                // Add path: the column is appended to the model's table as NULL, so existing rows
                // need no value for it.
                ModelInfo modelInfo = new ModelDAL().GetInfoById(info.ModelId);
                string table = QuoteName(modelInfo.TableName);
                // Placeholders: {0} table, {1} newline, {2} field, {3} bracketed type, {4} length
                // suffix from GetLengthLimit, {5} the NULL keyword.
                string strSql = "ALTER TABLE "+DBConfig.BaseDBOwner+".{0} ADD {1}{2} {3}{4} {5}";
                strSql = string.Format(strSql, table, System.Environment.NewLine, QuoteName(info.FieldName), QuoteName(info.FieldTypeStr), TableFieldConfig.GetLengthLimit(info.FieldTypeStr, info.FieldLength), "NULL");
                // A non-empty default adds a named constraint in the same batch, using the
                // DF_<table>_<field> name that Save and DeleteInfoById later look for.
                string defaultValue = TableFieldConfig.PutDeafultValue(info.FieldTypeStr, info.DefaultValue);
                if (defaultValue != "")
                {
                    strSql += System.Environment.NewLine;
                    strSql += string.Format(" ALTER TABLE " + DBConfig.BaseDBOwner + ".{0} ADD CONSTRAINT " + System.Environment.NewLine + " {1} DEFAULT {2} FOR {3}  ", table, QuoteName("DF_" + modelInfo.TableName + "_" + info.FieldName), defaultValue, QuoteName(info.FieldName));
                }
                SqlDatabase sqlDatabase = new SqlDatabase(DBConfig.CMSConnection);
                DbCommand dbCommand = sqlDatabase.GetSqlStringCommand(strSql);
                // If the add fails, the result stays fail and no metadata row is written, so the
                // metadata never lists a column that was not created.
                try
                {
                    sqlDatabase.ExecuteNonQuery(dbCommand);
                    result = EnumSubmitResult.success;
                }
                catch { }
            }
            // The metadata is saved only after the physical column matches it.
            if (result == EnumSubmitResult.success)
            {
                // Every property of info goes to the prefixed _ModelField_Save procedure.
                // @ModelFieldId is both sent and read back.
                string commandString = CMSConfig.prefixDB+"_ModelField_Save";
                SqlDatabase sqlDatabase = new SqlDatabase(DBConfig.CMSConnection);
                DbCommand dbCommand = sqlDatabase.GetStoredProcCommand(commandString);
                sqlDatabase.AddInParameter(dbCommand, "@FormInputTypeId", DbType.Int32, info.FormInputTypeId);
                sqlDatabase.AddInParameter(dbCommand, "@FormInputLimitTypeId", DbType.Int32, info.FormInputLimitTypeId);
                sqlDatabase.AddInParameter(dbCommand, "@FormInputValueTypeId", DbType.Int32, info.FormInputValueTypeId);
                sqlDatabase.AddInParameter(dbCommand, "@ModelId", DbType.Int32, info.ModelId);
                sqlDatabase.AddInParameter(dbCommand, "@Name", DbType.String, info.Name);
                sqlDatabase.AddInParameter(dbCommand, "@FieldName", DbType.String, info.FieldName);
                sqlDatabase.AddInParameter(dbCommand, "@FieldTypeStr", DbType.String, info.FieldTypeStr);
                sqlDatabase.AddInParameter(dbCommand, "@FieldLength", DbType.Int32, info.FieldLength);
                sqlDatabase.AddInParameter(dbCommand, "@DefaultValue", DbType.String, info.DefaultValue);
                sqlDatabase.AddInParameter(dbCommand, "@DisplayOrder", DbType.Int32, info.DisplayOrder);
                sqlDatabase.AddInParameter(dbCommand, "@IsContribute", DbType.Boolean, info.IsContribute);
                sqlDatabase.AddInParameter(dbCommand, "@IsSearch", DbType.Boolean, info.IsSearch);
                sqlDatabase.AddInParameter(dbCommand, "@IsCollect", DbType.Boolean, info.IsCollect);
                sqlDatabase.AddInParameter(dbCommand, "@IsEdit", DbType.Boolean, info.IsEdit);
                sqlDatabase.AddInParameter(dbCommand, "@IsTitleField", DbType.Boolean, info.IsTitleField);
                sqlDatabase.AddInParameter(dbCommand, "@IsMainField", DbType.Boolean, info.IsMainField);
                sqlDatabase.AddInParameter(dbCommand, "@FieldListDisplay", DbType.Boolean, info.FieldListDisplay);
                sqlDatabase.AddInParameter(dbCommand, "@FieldInputPicker", DbType.String, info.FieldInputPicker);
                // This is an InputOutput parameter: the value the procedure leaves here is copied
                // onto info, so the caller's object carries that id after the call.
                sqlDatabase.AddParameter(dbCommand, "@ModelFieldId", DbType.Int32, ParameterDirection.InputOutput, null, DataRowVersion.Default, info.ModelFieldId);
                // Reset so that the result now reflects only the metadata save. Unlike the column
                // step, an exception here is rethrown wrapped, not swallowed.
                result = EnumSubmitResult.fail;
                try
                {
                    sqlDatabase.ExecuteNonQuery(dbCommand);
                    // The cast throws if the procedure leaves the parameter as DBNull, and that
                    // exception is rethrown below.
                    info.ModelFieldId = (int)sqlDatabase.GetParameterValue(dbCommand, "@ModelFieldId");
                    result = EnumSubmitResult.success;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message, ex);
                }
            }
            return result;
        }

        /// <summary>
        /// 按Id获取信息实体
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns></returns>
        public ModelFieldInfo GetInfoById(int id)
        {
            // id is an int, so only its digits reach the SQL text. The method returns null when no
            // row matches.
            string strSql = "SELECT * FROM " + CMSConfig.prefixDB + "_model_ModelField WHERE ModelFieldId=" + id;
            SqlDatabase sqlDatabase = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = sqlDatabase.GetSqlStringCommand(strSql);
            ModelFieldInfo info = null;
            try
            {
                using (IDataReader reader = sqlDatabase.ExecuteReader(dbCommand))
                {
                    // Only the first row is read; ModelFieldId is expected to pick out a single
                    // row.
                    if (reader.Read())
                    {
                        info = new ModelFieldInfo();
                        ModelHelper.LoadInfoData(info, reader);
                    }
                }
            }
            catch (Exception ex)
            {
                // The new exception keeps the original message and sets the original as its
                // InnerException; the other methods wrap errors the same way.
                throw new Exception(ex.Message, ex);
            }
            return info;
        }

        /// <summary>
        /// 删除指定Id的一条记录
        /// </summary>
        /// <param name="id">Id</param>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            // An unknown id gives null here, so the next line throws instead of returning fail.
            ModelFieldInfo info = GetInfoById(id);
            ModelInfo modelInfo = new ModelDAL().GetInfoById(info.ModelId);
            EnumSubmitResult result = EnumSubmitResult.fail;
            string strSql = "";
            // The default constraint must be dropped before the column, since SQL Server will not
            // drop a column that a default constraint depends on. A failed constraint drop is
            // ignored, and the column drop is still tried.
            if (info.DefaultValue != "")
            {
                strSql += string.Format("ALTER TABLE " + DBConfig.BaseDBOwner + ".{0} drop constraint  {1} ", QuoteName(modelInfo.TableName), QuoteName("DF_" + modelInfo.TableName + "_" + info.FieldName)) + System.Environment.NewLine + "  ";
            }
            SqlDatabase sqlDatabase = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = null;
            // strSql is non-empty only when the field had a default, so fields without one skip
            // this round trip.
            if (!TypeHelper.IsEmpty(strSql))
            {
                dbCommand = sqlDatabase.GetSqlStringCommand(strSql);
                try
                {
                    sqlDatabase.ExecuteNonQuery(dbCommand);
                }
                catch { }
            }
            // Placeholder {1} is the table and {0} is the column, both bracketed.
            strSql = string.Format("  ALTER TABLE {1} DROP COLUMN {0}", QuoteName(info.FieldName), QuoteName(modelInfo.TableName));
            dbCommand = sqlDatabase.GetSqlStringCommand(strSql);
            try
            {
                sqlDatabase.ExecuteNonQuery(dbCommand);
                result = EnumSubmitResult.success;
            }
            catch { }
            // The metadata row is removed only after the column drop succeeded. If the drop fails,
            // the row stays and fail is returned.
            if (result == EnumSubmitResult.success)
                return DeleteInfoByIds(id.ToString());
            else
                return EnumSubmitResult.fail;


        }

        /// <summary>
        /// 删除指定Id的字符串的记录
        /// </summary>
        /// <param name="ids">Id</param>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            // Accepts only a comma-separated list of optionally negative integers with optional
            // spaces, such as " 3, -4 ,5". Null, empty or anything else returns fail without
            // touching the database, and only text that matches is placed in the IN list.
            if (ids == null || !Regex.IsMatch(ids, @"^\s*-?\d+(\s*,\s*-?\d+)*\s*$"))
            {
                return EnumSubmitResult.fail;
            }
            // All listed ids are deleted in one statement, and success is returned even if no row
            // matched.
            string strSql = "DELETE FROM " + CMSConfig.prefixDB + "_model_ModelField WHERE ModelFieldId in(" + ids + ")";
            SqlDatabase sqlDatabase = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = sqlDatabase.GetSqlStringCommand(strSql);
            EnumSubmitResult result = EnumSubmitResult.fail;
            try
            {
                sqlDatabase.ExecuteNonQuery(dbCommand);
                result = EnumSubmitResult.success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// 根据以topn:表示取出的数量,condition:条件表达式bysql语句,orderby用于排序语句
        /// </summary>
        /// <param name="topn">Select top topn * </param>
        /// <param name="condition">  条件表达式</param>
        /// <param name="orderby">排序</param>
        public List<ModelFieldInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            // A topn of zero or below leaves out TOP and returns all matching rows.
            string strSql = "SELECT ";
            if (topn > 0)
            {
                strSql += " TOP " + topn;
            }
            // WHERE 1=1 lets condition be appended as is, so it must begin with a space and AND,
            // for example " AND IsSearch=1". No separator is added here.
            strSql += " * FROM " + CMSConfig.prefixDB + "_model_ModelField WHERE 1=1";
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
                // With no orderby given, the newest field ids come first.
                strSql += " ORDER BY ModelFieldId DESC";
            }
            SqlDatabase sqlDatabase = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = sqlDatabase.GetSqlStringCommand(strSql);
            List<ModelFieldInfo> infoList = new List<ModelFieldInfo>();
            ModelFieldInfo info = null;
            try
            {
                using (IDataReader reader = sqlDatabase.ExecuteReader(dbCommand))
                {
                    while (reader.Read())
                    {
                        info = new ModelFieldInfo();
                        ModelHelper.LoadInfoData(info, reader);
                        infoList.Add(info);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return infoList;
        }

        /// <summary>
        /// 分页获取数据列表:该方法backAspNetPager前台专用
        /// </summary>
        public List<ModelFieldInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // Paging is done by the shared prefixed _DataBasePager procedure, given the table name
            // and column list. How condition and orderby must be written depends on that
            // procedure.
            string commandString = CMSConfig.prefixDB + "_DataBasePager";
            SqlDatabase sqlDatabase = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = sqlDatabase.GetStoredProcCommand(commandString);
            List<ModelFieldInfo> infoList = new List<ModelFieldInfo>();
            ModelFieldInfo info = null;
            sqlDatabase.AddInParameter(dbCommand, "@TableName", DbType.String, CMSConfig.prefixDB + "_model_ModelField");
            sqlDatabase.AddInParameter(dbCommand, "@ShowColumns", DbType.String, "*");
            sqlDatabase.AddInParameter(dbCommand, "@pageNumber", DbType.Int32, pageNumber);
            sqlDatabase.AddInParameter(dbCommand, "@pageSize", DbType.Int32, pageSize);
            sqlDatabase.AddInParameter(dbCommand, "@condition", DbType.String, condition);
            sqlDatabase.AddInParameter(dbCommand, "@orderby", DbType.String, orderby);
            sqlDatabase.AddOutParameter(dbCommand, "@recordCount", DbType.Int32, 0);
            try
            {
                using (IDataReader reader = sqlDatabase.ExecuteReader(dbCommand))
                {
                    while (reader.Read())
                    {
                        info = new ModelFieldInfo();
                        ModelHelper.LoadInfoData(info, reader);
                        infoList.Add(info);
                    }
                }
                // Read after the reader is disposed, because ADO.NET fills output parameters only
                // once the reader is closed.
                recordCount = int.Parse(dbCommand.Parameters["@RecordCount"].Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return infoList;
        }

        /// <summary>
        /// A left join adds each field's TableName from the model table, so a field whose model row
        /// is missing gets a null TableName. Here condition must use the a. and b. aliases, and
        /// WHERE 1=1 is added only when a condition is given.
        /// </summary>
        private List<ModelFieldInfoWithTableName> GetWithTableNameListByCondition(int topn, string condition, string orderby)
        {
            string strSql = "SELECT ";
            if (topn > 0)
            {
                strSql += " TOP " + topn;
            }
            //添加联表查询
            strSql += " a.* ,b.TableName FROM " + CMSConfig.prefixDB + "_model_ModelField as a left join " + CMSConfig.prefixDB + "_model_Model as b on a.ModelId=b.ModelId ";
            if (condition != "")
            {
                strSql += " Where 1=1 " + condition;
            }
            if (orderby != "")
            {
                strSql += " ORDER BY " + orderby;
            }
            else
            {
                strSql += " ORDER BY ModelFieldId DESC";
            }
            SqlDatabase sqlDatabase = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = sqlDatabase.GetSqlStringCommand(strSql);
            List<ModelFieldInfoWithTableName> infoList = new List<ModelFieldInfoWithTableName>();
            ModelFieldInfoWithTableName info = null;
            try
            {
                using (IDataReader reader = sqlDatabase.ExecuteReader(dbCommand))
                {
                    while (reader.Read())
                    {
                        info = new ModelFieldInfoWithTableName();
                        ModelHelper.LoadInfoData(info, reader);
                        infoList.Add(info);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return infoList;
        }

        public List<ModelFieldInfoWithTableName> GetWithTableNameListByModelId(int ModelId)
        {
            // For example, ModelId 7 gives " AND a.ModelId=7", ordered by display order and then
            // by field id.
            string condition = " AND a.ModelId=" + ModelId;
            string orderby = " a.DisplayOrder , a.ModelFieldId  asc";
            return GetWithTableNameListByCondition(0, condition, orderby);
        }

        public List<ModelFieldInfoWithTableName> GetWithTableNameListByNodeId(int NodeId)
        {
            // The subquery finds the node's model. If the node does not exist, it yields NULL, the
            // comparison matches nothing, and the list is empty.
            string condition = " AND a.ModelId= (SELECT ModelId FROM  " + CMSConfig.prefixDB + "_node_Node WHERE NodeId=" + NodeId + ")";
            string orderby = " a.DisplayOrder asc";
            return GetWithTableNameListByCondition(0, condition, orderby);
        }

        public List<ModelFieldInfo> GetTableFieldListDisplayListByNodeId(int NodeId)
        {
            // Keeps only fields flagged for list display in the node's model, ordered by display
            // order; an unknown node gives an empty list.
            string condition = " AND FieldListDisplay=1  AND ModelId= (SELECT ModelId FROM  " + CMSConfig.prefixDB + "_node_Node WHERE NodeId=" + NodeId + ")";
            string orderby = "  DisplayOrder asc";
            return GetListByCondition(0, condition, orderby);
        }

        /// <summary>
        /// 获取表的标题字段列名一般为Title
        /// </summary>
        /// <returns>列名</returns>
        public ModelFieldInfo GetTableTitleFieldByNodeId(int NodeId)
        {
            // Returns the first title-flagged field of the node's model, or null. UpdateTitleFiled
            // leaves exactly one flagged per model, but if several are flagged, which one comes
            // first is unspecified because there is no ORDER BY.
            string strSql = "SELECT * FROM " + CMSConfig.prefixDB + "_model_ModelField WHERE  IsTitleField=1  AND ModelId= (SELECT ModelId FROM  " + CMSConfig.prefixDB + "_node_Node WHERE NodeId=" + NodeId + ")";
            SqlDatabase sqlDatabase = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = sqlDatabase.GetSqlStringCommand(strSql);
            ModelFieldInfo info = null;
            try
            {
                using (IDataReader reader = sqlDatabase.ExecuteReader(dbCommand))
                {
                    if (reader.Read())
                    {
                        info = new ModelFieldInfo();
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

        /// <summary>
        /// 搜索是获取表的标题字段列名一般为Title
        /// </summary>
        /// <returns>列名</returns>
        public ModelFieldInfo GetTableTitleFieldByModelId(int ModelId)
        {
            // Same lookup as GetTableTitleFieldByNodeId, but by model id directly with no node
            // subquery; it returns null when nothing is flagged.
            string strSql = "SELECT * FROM " + CMSConfig.prefixDB + "_model_ModelField WHERE  IsTitleField=1  AND ModelId= " + ModelId;
            SqlDatabase sqlDatabase = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = sqlDatabase.GetSqlStringCommand(strSql);
            ModelFieldInfo info = null;
            try
            {
                using (IDataReader reader = sqlDatabase.ExecuteReader(dbCommand))
                {
                    if (reader.Read())
                    {
                        info = new ModelFieldInfo();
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

        /// <summary>
        /// 获取表的主字段
        /// </summary>
        /// <returns>字段信息</returns>
        public ModelFieldInfo GetTableMainFieldByNodeId(int NodeId)
        {
            // Returns the first main-flagged field of the node's model, or null, with the same
            // rules as the title lookup above.
            string strSql = "SELECT * FROM " + CMSConfig.prefixDB + "_model_ModelField WHERE  IsMainField=1  AND ModelId= (SELECT ModelId FROM  " + CMSConfig.prefixDB + "_node_Node WHERE NodeId=" + NodeId + ")";
            SqlDatabase sqlDatabase = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = sqlDatabase.GetSqlStringCommand(strSql);
            ModelFieldInfo info = null;
            try
            {
                using (IDataReader reader = sqlDatabase.ExecuteReader(dbCommand))
                {
                    if (reader.Read())
                    {
                        info = new ModelFieldInfo();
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

        /// <summary>
        /// 按模型获取表的主字段
        /// </summary>
        /// <returns>字段信息</returns>
        public ModelFieldInfo GetTableMainFieldByModelId(int ModelId)
        {
            // Same as GetTableMainFieldByNodeId, but keyed on the model id directly.
            string strSql = "SELECT * FROM " + CMSConfig.prefixDB + "_model_ModelField WHERE  IsMainField=1  AND ModelId= " + ModelId;
            SqlDatabase sqlDatabase = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = sqlDatabase.GetSqlStringCommand(strSql);
            ModelFieldInfo info = null;
            try
            {
                using (IDataReader reader = sqlDatabase.ExecuteReader(dbCommand))
                {
                    if (reader.Read())
                    {
                        info = new ModelFieldInfo();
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


        /// <summary>
        /// 更新表的标题字段
        /// </summary>
        public EnumSubmitResult UpdateTitleFiled(int id)
        {
            // Two statements in one batch: the first clears the title flag on every field of the
            // same model, found through the target's ModelId, and the second sets it on the chosen
            // field. SQL Server converts the 'true' and 'false' strings to bit. An unknown id
            // matches nothing in either statement and still returns success.
            string strSql = string.Format(
                "  UPDATE [{0}_model_ModelField]   SET  IsTitleField= 'false' " +
                "  WHERE ModelId=(select ModelId from [{0}_model_ModelField] where ModelFieldId={1}) " +
                "  update [{0}_model_ModelField] SET  IsTitleField= 'true' where ModelFieldId={1}"
            , CMSConfig.prefixDB, id);
            SqlDatabase sqlDatabase = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = sqlDatabase.GetSqlStringCommand(strSql);
            EnumSubmitResult result = EnumSubmitResult.fail;
            try
            {
                sqlDatabase.ExecuteNonQuery(dbCommand);
                result = EnumSubmitResult.success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// 更新表的主题字段
        /// </summary>
        public EnumSubmitResult UpdateMainField(int id)
        {
            // Same clear-then-set pattern as UpdateTitleFiled, applied to IsMainField, so a model
            // keeps at most one main field after this call.
            string strSql = string.Format(
                "  UPDATE [{0}_model_ModelField]   SET  IsMainField= 'false' " +
                "  WHERE ModelId=(select ModelId from [{0}_model_ModelField] where ModelFieldId={1}) " +
                "  update [{0}_model_ModelField] SET  IsMainField= 'true' where ModelFieldId={1}"
            , CMSConfig.prefixDB, id);
            SqlDatabase sqlDatabase = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = sqlDatabase.GetSqlStringCommand(strSql);
            EnumSubmitResult result = EnumSubmitResult.fail;
            try
            {
                sqlDatabase.ExecuteNonQuery(dbCommand);
                result = EnumSubmitResult.success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }



        //修改表的显示搜索等
        ///更新表的WhatEveryType字段
        public EnumSubmitResult UpdateField(int id, string type)
        {
            // type names the column to toggle; it is bracketed and any ] is doubled. The CASE
            // flips the value: true becomes false, and any other value, NULL included, becomes
            // true. For example, IsSearch=1 becomes 0. An unknown column makes SQL Server throw,
            // and the error is rethrown wrapped.
            string column = "[" + (type ?? "").Replace("]", "]]") + "]";
            string strSql = string.Format(
                "  update [{0}_model_ModelField]    set {1}=  (case when {1}='true' then 'false' else 'true' end)   where ModelFieldId={2}"
            , CMSConfig.prefixDB, column, id);
            SqlDatabase sqlDatabase = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = sqlDatabase.GetSqlStringCommand(strSql);
            EnumSubmitResult result = EnumSubmitResult.fail;
            try
            {
                sqlDatabase.ExecuteNonQuery(dbCommand);
                result = EnumSubmitResult.success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        //按照nodeId 查询 需要的搜索条件
        public List<ModelFieldInfo> GetTableSearchFieldListByNodeId(int NodeId)
        {
            // Fields flagged IsSearch in the node's model, in display order.
            string condition = " AND IsSearch=1  AND ModelId= (SELECT ModelId FROM  " + CMSConfig.prefixDB + "_node_Node WHERE NodeId=" + NodeId + ")";
            string orderby = "  DisplayOrder asc";
            return GetListByCondition(0, condition, orderby);
        }

        /// <summary>
        /// Wraps a name in SQL Server brackets and doubles any ] so it stays one identifier; for
        /// example, a]b becomes [a]]b], and null becomes [].
        /// </summary>
        private static string QuoteName(string name)
        {
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Doubles single quotes so the text can sit inside an N'...' literal; for example, O'Neil
        /// becomes O''Neil, and null becomes an empty string.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            return (value ?? "").Replace("'", "''");
        }
        #endregion
    }
}
