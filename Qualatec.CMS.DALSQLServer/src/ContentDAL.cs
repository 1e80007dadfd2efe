/*
 * Reads and writes CMS content rows in SQL Server. Every content row points to a row in a
 * per-model extension table through ExtendId and ExtendTableName, and that extension row's key
 * column is named after the table plus "id". Each database method creates its own SqlDatabase on
 * DBConfig.CMSConnection, builds a stored-procedure or text command against prefixDB +
 * "_content_Content", runs it, and rethrows failures wrapped in a new Exception. SaveNewDoc writes
 * the extension row first and then calls Save for the content row, and the destroy methods delete
 * extension rows before content rows. Comma-separated id lists pass through SafeIds, and
 * extension-field values pass through EscapeSqlText or SqlValue, before they are placed into SQL
 * text.
 */
using System;
using System.Collections.Generic; 
using System.Text;
using System.Data;
using System.Globalization;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;
using Qualatec.Base;
using Qualatec.CMS.Config;
using Qualatec.CMS.Model; 
using Qualatec.CMS.ComSqlDAL;
using Qualatec.CMS.DALFactory;
using Qualatec.Base.Common;

namespace Qualatec.CMS.DALSQLServer
{
    /// <summary>
    /// 数据访问类:ContentDAL
    /// </summary>
    public class ContentDAL : IContentDAL
    { 
        /// <summary>
        /// Sends every ContentInfo column to the stored procedure prefixDB + "_Content_Save". It
        /// returns Success or throws, and it leaves info.ContentId holding the id the procedure
        /// reports. SaveNewDoc calls it for both new and updated documents, after the extension row
        /// has been written.
        /// </summary>
        public EnumSubmitResult Save(ContentInfo info)
        {            
            string strSQL = CMSConfig.prefixDB + "_Content_Save";
            // No connection or database object is kept between calls, so each method builds its
            // own SqlDatabase from the configured connection string.
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dc = db.GetStoredProcCommand(strSQL);
             
            db.AddInParameter(dc, "@Status", DbType.Int32, info.Status);
            db.AddInParameter(dc, "@SelfPSN", DbType.String, info.SelfPSN);
            db.AddInParameter(dc, "@SelfURL", DbType.String, info.SelfURL);
            
            db.AddInParameter(dc, "@PubStatus", DbType.Int32, info.PubStatus);
            db.AddInParameter(dc, "@NodeId", DbType.Int32, info.NodeId);
            db.AddInParameter(dc, "@NodeContentSortId", DbType.Int32, info.NodeContentSortId);
            db.AddInParameter(dc, "@ExtendId", DbType.Int32, info.ExtendId);
            db.AddInParameter(dc, "@Name", DbType.String, info.Name);
            db.AddInParameter(dc, "@ExtendTableName", DbType.String, info.ExtendTableName);
            db.AddInParameter(dc, "@Template", DbType.String, info.Template);
            db.AddInParameter(dc, "@HtmlName", DbType.String, info.HtmlName);
            db.AddInParameter(dc, "@Url", DbType.String, info.Url);
            db.AddInParameter(dc, "@ExtraUrl", DbType.String, info.ExtraUrl);
            db.AddInParameter(dc, "@TopWeight", DbType.Int32, info.TopWeight);
            db.AddInParameter(dc, "@DisplayOrder", DbType.Int32, info.DisplayOrder);
            db.AddInParameter(dc, "@Type", DbType.Int32, info.Type);
            db.AddInParameter(dc, "@EliteWeight", DbType.Int32, info.EliteWeight);
            db.AddInParameter(dc, "@PubUserId", DbType.Int32, info.PubUserId);
            db.AddInParameter(dc, "@PubTime", DbType.DateTime, info.PubTime);
            db.AddInParameter(dc, "@AddUserId", DbType.Int32, info.AddUserId);
            db.AddInParameter(dc, "@AddTime", DbType.DateTime, info.AddTime);
            db.AddInParameter(dc, "@UpdateUserId", DbType.Int32, info.UpdateUserId);
            db.AddInParameter(dc, "@UpdateTime", DbType.DateTime, info.UpdateTime);
            db.AddInParameter(dc, "@Click", DbType.Int32, info.Click);
            db.AddInParameter(dc, "@SEOTitle", DbType.String, info.SEOTitle);
            db.AddInParameter(dc, "@SEOKey", DbType.String, info.SEOKey);
            db.AddInParameter(dc, "@SEODescription", DbType.String, info.SEODescription);
            db.AddInParameter(dc, "@ReadLimit", DbType.Int32, info.ReadLimit);
            
            //扩展接口字段
            db.AddInParameter(dc, "@Extcredits1", DbType.Decimal, info.Extcredits1);
            db.AddInParameter(dc, "@Extcredits2", DbType.Decimal, info.Extcredits2);
            db.AddInParameter(dc, "@Extcredits3", DbType.String, info.Extcredits3);
            db.AddInParameter(dc, "@Extcredits4", DbType.String, info.Extcredits4);
            db.AddInParameter(dc, "@Extcredits5", DbType.String, info.Extcredits5);
            // This is an InputOutput parameter: the current info.ContentId goes in, and the value
            // the procedure leaves in it is read back after execution.
            db.AddParameter(dc, "@ContentId", DbType.Int32, ParameterDirection.InputOutput,
                                     null, DataRowVersion.Default, info.ContentId);
            // The zero starting value is never returned, because the try block either sets Success
            // or the catch rethrows.
            EnumSubmitResult result = 0; 
            try
            {
                db.ExecuteNonQuery(dc);

                // The unboxing cast needs the procedure to leave an int in @ContentId. A DBNull
                // there raises InvalidCastException, which the catch below rethrows.
                info.ContentId = (int)db.GetParameterValue(dc, "@ContentId");

                result = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                // Only the message is copied into the new exception, and the original exception
                // stays available as InnerException.
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// Returns the first content row whose ContentId equals id, mapped by
        /// ModelHelper.LoadInfoData, or null when no row matches.
        /// </summary>
        public ContentInfo GetInfoById(int id)
        {
            // The id is an int, so only its digits reach the SQL text.
            string strSQL = "SELECT * FROM "+ CMSConfig.prefixDB + "_content_Content WHERE ContentId=" + id;

            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dc = db.GetSqlStringCommand(strSQL);
             
            ContentInfo info = null;
            try
            {
                using (IDataReader dr = db.ExecuteReader(dc))
                { 
                    // Only one row is read, so any further rows with the same id are ignored.
                    if (dr.Read())
                    {
                        info = new ContentInfo();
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
        /// 删除记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            // A single id becomes a one-item list; for example, 5 becomes "5" and goes through the
            // same soft-delete path.
            return DeleteInfoByIds(id.ToString());
        }
        /// <summary>
        /// 批量删除记录
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {            
            // After filtering, "3, x,7" becomes "3,7". If no integer survives, the IN list is
            // empty, SQL Server rejects the statement, and the exception is rethrown.
            ids = SafeIds(ids);
            string strSQL = "UPDATE   " + CMSConfig.prefixDB + "_content_Content SET PubStatus=-1 WHERE ContentId in(" + ids + ")";
             
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dc = db.GetSqlStringCommand(strSQL);
             
            EnumSubmitResult result = 0;
            try
            {
                db.ExecuteNonQuery(dc);
                result = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result; 
        }



        /// <summary>
        /// 批量还原记录
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public EnumSubmitResult RestoreDeleteInfoByIds(string ids)
        {
            ids = SafeIds(ids);
            string strSQL = "UPDATE   " + CMSConfig.prefixDB + "_content_Content SET PubStatus=0 WHERE ContentId in(" + ids + ")";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dc = db.GetSqlStringCommand(strSQL);
            EnumSubmitResult result = 0;
            try
            {
                db.ExecuteNonQuery(dc);
                result = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// 批量永久删除记录
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public EnumSubmitResult DestroyDeleteInfoByIds(string ids)
        {
            ids = SafeIds(ids);
            // The extension table is read from one item, so items of several models are destroyed one by one.
            if (ids.Contains(","))
            {
                EnumSubmitResult listResult = 0;
                foreach (string id in ids.Split(','))
                {
                    listResult = DestroyDeleteInfoByIds(id);
                }
                return listResult;
            }
            // The plain content DELETE is built first and then appended to the end of the batch
            // below, so it runs last.
            string strSQL = "DELETE FROM    " + CMSConfig.prefixDB + "_content_Content  WHERE ContentId in("+ids+")";


            // The batch reads ExtendTableName from a Type 1 row into @teble, runs a dynamic DELETE
            // on that table where the "<table>id" column matches the row's ExtendId, and then
            // deletes the content row. The extension delete must come first, because its subquery
            // reads ExtendId from the content row that the last statement removes.
            strSQL = " DECLARE @teble NVARCHAR(100); " +
                    "SELECT TOP 1 @teble= ExtendTableName  FROM " +
                     DBConfig.BaseDBOwner + ".cms_content_Content WHERE ContentId IN("+ ids + ") AND [Type]=1; " +
                    "EXECUTE('DELETE  FROM '+  @teble+' where  '+@teble+'id "+
                    "in (SELECT   ExtendId FROM  "+ CMSConfig.prefixDB +
                    "_content_Content  WHERE ContentId IN("+ids+") AND [Type]=1)');"+strSQL;
 


            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dc = db.GetSqlStringCommand(strSQL);

            EnumSubmitResult result = 0;
            try
            {
                db.ExecuteNonQuery(dc);
                result = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }


        /// <summary>
        /// 批量永久删除记录
        /// </summary>
        /// <param name="nodeid"></param>
        /// <returns></returns>
        public EnumSubmitResult DestroyDeleteInfoByNodeId(int nodeid)
        {
            // This node-wide DELETE is appended to the end of the batch, so it runs after the
            // extension rows and related rows are gone.
            string strSQL = "DELETE FROM    " + CMSConfig.prefixDB + "_content_Content  WHERE Nodeid =" + nodeid + " ";

            // The IF guard skips both extension-related deletes when the node has no Type 1 row,
            // because @teble stays NULL in that case. The table name comes from the first Type 1
            // row found, so all Type 1 items in the node are expected to share one extension
            // table.
            strSQL = " DECLARE @teble NVARCHAR(100); " +
                      "SELECT TOP 1 @teble= ExtendTableName  FROM " + DBConfig.BaseDBOwner + ".cms_content_Content WHERE Nodeid =" + nodeid + "  AND [Type]=1; " +
                      " if(@teble IS NOT NULL) BEGIN  "+
                      "EXECUTE('DELETE  FROM '+  @teble+' where  '+@teble+'id in (SELECT   ExtendId FROM  " +
                      CMSConfig.prefixDB + "_content_Content  WHERE Nodeid =" + nodeid + "  AND [Type]=1)'); " +
                      "DELETE FROM  " + CMSConfig.prefixDB + "_content_Content WHERE [Type] IN (0,2) AND ExtendId IN(SELECT ExtendId FROM  " + CMSConfig.prefixDB + "_content_Content WHERE NodeId="+nodeid+" AND [Type]=1);  END "+ strSQL;





 
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dc = db.GetSqlStringCommand(strSQL);

            EnumSubmitResult result = 0;
            try
            {
                db.ExecuteNonQuery(dc);
                result = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                // Unlike most methods here, the wrapped exception's message is the generated SQL
                // text, and the database error stays in InnerException.
                throw new Exception(strSQL, ex);
            }
            return result;
        }

        /// <summary>
        /// 根据节点ID清空回收站
        /// </summary>
        /// <param name="NodeId"></param>
        /// <returns></returns>
        public EnumSubmitResult EmptyRecycleByNodeId(int NodeId)
        {
                // This DELETE runs last in the batch, after the extension rows have been removed
                // through the ExtendIds it still sees.
                string strSQL = "DELETE FROM    " + CMSConfig.prefixDB + "_content_Content  WHERE  PubStatus=-1 and NodeId=" + NodeId + ";";

                // The table name comes only from a recycled Type 1 row. If the recycle bin holds
                // only Type 3 items, @teble is NULL, the extension delete is skipped, and only the
                // content rows are removed.
                strSQL = " DECLARE @teble NVARCHAR(100);" +
                         "SELECT TOP 1 @teble= ExtendTableName  FROM " + DBConfig.BaseDBOwner + ".cms_content_Content WHERE  PubStatus=-1 and NodeId=" + NodeId + "  AND [Type]=1;" +
                         " if(@teble IS NOT NULL) BEGIN  " +
                         "EXECUTE('DELETE  FROM '+  @teble+' where  '+@teble+'id in (SELECT   ExtendId FROM  " +
                         CMSConfig.prefixDB + "_content_Content  WHERE  PubStatus=-1 and NodeId=" + NodeId + "  AND [Type] in (1,3))'); END " + strSQL;


                SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);

                DbCommand dc = db.GetSqlStringCommand(strSQL);

                EnumSubmitResult result = 0;
                try
                {
                    db.ExecuteNonQuery(dc);
                    result = EnumSubmitResult.Success;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message, ex);
                }
                return result; 
        }

        /// <summary>
        /// 获得结果集
        /// </summary>
        public List<ContentInfo> GetListByCondition(int topn, string condition,string orderby)
        {
            string strSQL = "SELECT ";
            // Zero or a negative topn adds no TOP clause, so every matching row is returned.
            if (topn > 0)
            {
                strSQL += " TOP " + topn;
            }
            strSQL += " * FROM " + CMSConfig.prefixDB + "_content_Content WHERE 1=1 ";
            // A null condition passes this test, but appending null adds nothing to the string.
            if (condition != "")
            {
                strSQL += condition;
            }
            if (orderby != "")
            {
                strSQL += " ORDER BY " + orderby;
            }
            else
            {
                // Without an explicit order, the newest ids come first.
                strSQL += " ORDER BY ContentId DESC ";
            }
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dc = db.GetSqlStringCommand(strSQL);

            List<ContentInfo> list = new List<ContentInfo>();
            ContentInfo info = null;
            try
            {
                using (IDataReader dr = db.ExecuteReader(dc))
                {
                    while (dr.Read())
                    {
                        info = new ContentInfo(); 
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
        /// 获得分页后的结果集
        /// </summary>
        public List<ContentInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            string strSQL = CMSConfig.prefixDB + "_DataBasePager";  
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dc = db.GetStoredProcCommand(strSQL);

            List<ContentInfo> list = new List<ContentInfo>();
            ContentInfo info = null;
            db.AddInParameter(dc, "@TableName", DbType.String, CMSConfig.prefixDB + "_content_Content");
            db.AddInParameter(dc, "@ShowColumns", DbType.String, "*");
            db.AddInParameter(dc, "@pageNumber", DbType.Int32, pageNumber);
            db.AddInParameter(dc, "@pageSize", DbType.Int32, pageSize);
            db.AddInParameter(dc, "@condition", DbType.String, condition);
            db.AddInParameter(dc, "@orderby", DbType.String, orderby);
            // The output parameter starts at 0, and the procedure is expected to set it to the
            // total number of matching rows.
            db.AddOutParameter(dc, "@recordCount", DbType.Int32, 0);

            try
            {
                using (IDataReader dr = db.ExecuteReader(dc))
                {
                    while (dr.Read())
                    {
                        info = new ContentInfo();
                        ModelHelper.LoadInfoData(info, dr);
                        list.Add(info);
                    }
                }
                // The output value is read only after the using block has closed the reader,
                // because SqlClient fills output parameters only once the result set has been
                // consumed and the reader closed.
                recordCount = int.Parse(dc.Parameters["@RecordCount"].Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return list;
        }

        /// <summary>
        /// 获得分页后只获Info.ContentId 的结果集   
        /// </summary>
        public List<ContentInfo> GetContetnIDListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            string strSQL = CMSConfig.prefixDB + "_DataBasePager";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dc = db.GetStoredProcCommand(strSQL);

            List<ContentInfo> list = new List<ContentInfo>();
            ContentInfo info = null;
            db.AddInParameter(dc, "@TableName", DbType.String, CMSConfig.prefixDB + "_content_Content");
            // Only ContentId is selected, which keeps each page small when callers need only ids.
            db.AddInParameter(dc, "@ShowColumns", DbType.String, "ContentId");
            db.AddInParameter(dc, "@pageNumber", DbType.Int32, pageNumber);
            db.AddInParameter(dc, "@pageSize", DbType.Int32, pageSize);
            db.AddInParameter(dc, "@condition", DbType.String, condition);
            db.AddInParameter(dc, "@orderby", DbType.String, orderby);
            db.AddOutParameter(dc, "@recordCount", DbType.Int32, 0);

            try
            {
                using (IDataReader dr = db.ExecuteReader(dc))
                {
                    while (dr.Read())
                    {
                        info = new ContentInfo();
                        ModelHelper.LoadInfoData(info, dr);
                        list.Add(info);
                    }
                }
                recordCount = int.Parse(dc.Parameters["@RecordCount"].Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return list;
        }

        /// <summary>
        /// 保存新增文档（包括 单表模型和多表模 两种业务 ）
        /// </summary>
        public EnumSubmitResult SaveNewDoc(ContentInfo info, List<ModelFieldInfoWithTableName> modelfieldlist)
        {
            // Fail is returned when the extension write touches no row or yields no identity; in
            // those cases Save is never called.
            EnumSubmitResult result = EnumSubmitResult.Fail;

            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dc = null;

            // The table name comes from the first field entry only, so all entries are expected to
            // belong to one table. An empty list leaves it "", which leads to the "no table name"
            // exception.
            string tableName = "";

            if (info.ContentId > 0)//如果save 传递参数有contentid ,则执行 单表模型更新  
            {
                #region 单多表更新
                string upsql = "";
                string caseVal = "";
                int i = 0;
                // Builds the SET list. Fields Title (nvarchar, "A'B") and Hits (int, "5") give "
                // [Title]='A''B' ,[Hits]=5".
                foreach (ModelFieldInfoWithTableName mfit in modelfieldlist)
                {

                    if (i == 0)
                    {
                        tableName = mfit.TableName;
                        // Int and bit values go through SqlValue, which writes numeric text bare
                        // and quotes anything else. Every other type is quoted after its quotes
                        // are doubled.
                        if (mfit.FieldTypeStr == "int")
                            caseVal = string.Format(" [{0}]={1}", mfit.FieldName, SqlValue(mfit.DefaultValue));
                        else if (mfit.FieldTypeStr == "bit")
                            caseVal = string.Format(" [{0}]={1}", mfit.FieldName, SqlValue(mfit.DefaultValue));
                        else
                            caseVal = string.Format(" [{0}]='{1}'", mfit.FieldName, EscapeSqlText(mfit.DefaultValue));
                    }
                    else
                    {
                        if (mfit.FieldTypeStr == "int")
                            caseVal += string.Format(" ,[{0}]={1}", mfit.FieldName, SqlValue(mfit.DefaultValue));
                        else if (mfit.FieldTypeStr == "bit")
                            caseVal += string.Format(" ,[{0}]={1}", mfit.FieldName, SqlValue(mfit.DefaultValue));
                        else
                            caseVal += string.Format(" ,[{0}]='{1}'", mfit.FieldName, EscapeSqlText(mfit.DefaultValue));
                    }
                    i++;
                }

                // The row key column is the table name plus "id". For table t with ExtendId 12
                // this gives " UPDATE [t]  SET ... WHERE tid=12 ".
                upsql = string.Format(" UPDATE [{0}]  SET {1} WHERE {0}id={2} ", tableName, caseVal, info.ExtendId);

                // If the list was empty, tableName is still "" here and the method throws instead
                // of running the update.
                if (tableName != "")//update 多表
                {
                    try
                    {
                        dc = db.GetSqlStringCommand(upsql);
                        int affectrow = db.ExecuteNonQuery(dc);
                        // When no extension row matched info.ExtendId, the method returns Fail and
                        // the content row is left as it was.
                        if (affectrow > 0)
                        {
                            // Save runs as a separate command with no shared transaction, so the
                            // extension update stays in place even if Save throws.
                            result = Save(info);
                            return result;
                        }
                        else
                        {
                            return EnumSubmitResult.Fail;
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(ex.Message, ex);
                    }
                }
                else
                {
                    throw new Exception("没有传递表名信息");
                }

#endregion
            }
            else //如果save 传递参数有没有contentid ,则执行 单表模型 insert操作
            {
                #region 单多表插入
                // For a new document it builds matching column and value lists from the same field
                // entries, in the same order.
                string insql = "";
                string fields = "";
                string fieldsvalue = "";

                int i = 0;
                foreach (ModelFieldInfoWithTableName mfit in modelfieldlist)
                {

                    if (i == 0)
                    {
                        tableName = mfit.TableName;
                        // Column names are bracketed, so names containing spaces or reserved words
                        // still form valid identifiers.
                        fields = string.Format(" [{0}]", mfit.FieldName);

                        // The type rules match the update branch: int and bit go through SqlValue,
                        // and all other types become quoted literals with doubled quotes.
                        if (mfit.FieldTypeStr == "int")
                            fieldsvalue = string.Format(" {0}", SqlValue(mfit.DefaultValue));
                        else if (mfit.FieldTypeStr == "bit")
                            fieldsvalue = string.Format(" {0}", SqlValue(mfit.DefaultValue));
                        else
                            fieldsvalue = string.Format(" '{0}'", EscapeSqlText(mfit.DefaultValue));
                    }
                    else
                    {
                        fields += string.Format(" ,[{0}]", mfit.FieldName);
                        if (mfit.FieldTypeStr == "int")
                            fieldsvalue += string.Format(", {0}", SqlValue(mfit.DefaultValue));
                        else if (mfit.FieldTypeStr == "bit")
                            fieldsvalue += string.Format(" ,{0}", SqlValue(mfit.DefaultValue));
                        else
                            fieldsvalue += string.Format(" ,'{0}'", EscapeSqlText(mfit.DefaultValue));
                    }
                    i++;
                }

                // The INSERT is followed by SELECT SCOPE_IDENTITY(), or by 0 if @@Error is set, so
                // one ExecuteScalar returns the new identity. This needs the extension table to
                // have an identity column.
                insql = string.Format(" INSERT into [{0}] ({1}) VALUES ({2}) ; IF(@@Error=0)SELECT SCOPE_IDENTITY() ELSE SELECT 0 ", tableName, fields, fieldsvalue);

                if (tableName != "")
                {
                    try
                    {
                        dc = db.GetSqlStringCommand(insql);
                        // SCOPE_IDENTITY() comes back as a decimal, so Convert.ToInt32 turns it
                        // into the int stored in ExtendId.
                        int extendid = Convert.ToInt32(db.ExecuteScalar(dc));
                        if (extendid > 0)
                        {
                            // ExtendId is set before Save, so the content row saved there points
                            // at the extension row that was just inserted.
                            info.ExtendId = extendid;
                            result = Save(info);

                            return result;
                        }
                        else
                        {
                            return EnumSubmitResult.Fail;
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(ex.Message, ex);
                    }
                }
                else
                {
                    throw new Exception("没有传递表名信息");
                }
#endregion
            }
        }
        #region Delete
        /// <summary>
        /// 获得结果集
        /// </summary>
        public DataSet GetDataSet(string strTable, string strFields, string strCondition, string strOrderBy)
        {
            DataSet set = new DataSet();
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dc = null;
            string strSQL = "";
            // An empty field list means every column is selected.
            if (strFields == "")
            {
                strFields = "*";
            }
            if (strTable != "")
            {
                strSQL = string.Format("SELECT {1} FROM {0} ", strTable, strFields);
                if (strCondition != "")
                {
                    // The condition is appended raw, so callers pass text that starts with " and
                    // ...".
                    strSQL +=  "  WHERE 1=1 " + strCondition;
                }
                if (strOrderBy != "")
                {
                    // Text that already contains "order by" is appended as it is. Otherwise "
                    // ORDER BY" is added with no trailing space, so a caller passing " Name" gets
                    // " ORDER BY Name".
                    strSQL += (strOrderBy.ToLower().IndexOf("order by") >= 0) ? strOrderBy : (" ORDER BY" + strOrderBy);
                }
                dc = db.GetSqlStringCommand(strSQL);
                try
                {
                    // set and set2 refer to the same DataSet. The empty using block disposes it,
                    // and the same object is then returned, with callers reading its Tables
                    // afterwards.
                    using (DataSet set2 = set = db.ExecuteDataSet(dc))
                    {
                     
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message, ex);
                }
            }
            return set;
        }
        #endregion



        #region override
        /// <summary>
        /// 删除多表数据
        /// </summary>
        public EnumSubmitResult DeleteInfoByExtendId(int ExtendId, string ExtendTableName)
        {
            // The content DELETE runs first and matches on both ExtendId and table name. The
            // extension table name is placed directly into the second statement, because table and
            // column names cannot be passed as parameters.
            string strSQL = "DELETE FROM " + CMSConfig.prefixDB + "_content_Content WHERE ExtendId =" + ExtendId + " AND ExtendTableName=@ExtendTableName; DELETE FROM " + ExtendTableName + " WHERE " + ExtendTableName + "id=" + ExtendId ;
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dc = db.GetSqlStringCommand(strSQL);
            // This parameter is used only by the first statement, in the ExtendTableName
            // comparison.
            db.AddInParameter(dc, "@ExtendTableName", DbType.String, ExtendTableName);

            EnumSubmitResult result = 0;
            try
            {
                db.ExecuteNonQuery(dc);
                result = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }



        /// <summary>
        /// 用推荐值批量更新信息
        /// </summary>
        /// <param name="Ids"></param>
        /// <param name="TopWeight"></param>
        /// <returns></returns>
        public EnumSubmitResult SetTopWeightByIds(string Ids, int TopWeight)
        {            
            Ids = SafeIds(Ids);
            string strSQL = "UPDATE  " + CMSConfig.prefixDB + "_content_Content SET TopWeight=" + TopWeight + "  WHERE   ContentId in(" + Ids + ")";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dc = db.GetSqlStringCommand(strSQL);

            EnumSubmitResult result = 0;
            try
            {
                db.ExecuteNonQuery(dc);
                result = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result; 
        }
        /// <summary>
        /// 用头条批量更新信息
        /// </summary>
        /// <param name="Ids"></param>
        /// <param name="EliteWeight"></param>
        /// <returns></returns>
        public EnumSubmitResult SetEliteWeightByIds(string Ids, int EliteWeight)
        {           
            Ids = SafeIds(Ids);
            string strSQL = "UPDATE  " + CMSConfig.prefixDB + "_content_Content SET EliteWeight=" + EliteWeight + "  WHERE  ContentId  in(" + Ids + ")";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dc = db.GetSqlStringCommand(strSQL);

            EnumSubmitResult result = 0;
            try
            {
                db.ExecuteNonQuery(dc);
                result = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result; 
        }
        /// <summary>
        /// 设置排序值
        /// </summary>
        /// <param name="Ids"></param>
        /// <param name="DisplayOrder"></param>
        /// <returns></returns>
        public EnumSubmitResult SetDisplayOrderByIds(string Ids, int DisplayOrder)
        {
            Ids = SafeIds(Ids);
            string strSQL = "UPDATE  " + CMSConfig.prefixDB + "_content_Content SET DisplayOrder=" + DisplayOrder + "  WHERE   ContentId  in(" + Ids + ")";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dc = db.GetSqlStringCommand(strSQL);

            EnumSubmitResult result = 0;
            try
            {
                db.ExecuteNonQuery(dc);
                result = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result; 
        }

        /// <summary>
        /// 设置指定内容信息的 点击数
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="Click"></param>
        /// <returns></returns>
        public EnumSubmitResult SetClickByInfoId(string ids, int Click)
        {
            ids = SafeIds(ids);
            string strSQL = "UPDATE  " + CMSConfig.prefixDB + "_content_Content SET Click=" + Click + "  WHERE ContentId  in(" + ids + ")";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dc = db.GetSqlStringCommand(strSQL);

            EnumSubmitResult result = 0;
            try
            {
                db.ExecuteNonQuery(dc);
                result = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result; 
        }
        /// <summary>
        /// 设置点击数
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public EnumSubmitResult SetClickAdd(string ids)
        {
            ids = SafeIds(ids);
            string strSQL = "UPDATE  " + CMSConfig.prefixDB + "_content_Content SET Click=Click+1   WHERE ContentId  in(" + ids + ")";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dc = db.GetSqlStringCommand(strSQL);

            EnumSubmitResult result = 0;
            try
            {
                db.ExecuteNonQuery(dc);
                result = EnumSubmitResult.Success;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result; 
        }
        /// <summary>
        /// 剪切文档到新的节点
        /// </summary>
        /// <param name="Ids"></param>
        /// <param name="NodeId"></param>
        /// <returns></returns>
        public EnumSubmitResult CutDocToNewNode(string Ids, int NodeId)
        {
            Ids = SafeIds(Ids);
            string strSQL = "UPDATE  " + CMSConfig.prefixDB + "_content_Content SET PubStatus=0 ,  NodeId=" + NodeId + "  WHERE   ContentId  in(" + Ids + ")";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dc = db.GetSqlStringCommand(strSQL);

            EnumSubmitResult result = 0;
            try
            {
                db.ExecuteNonQuery(dc);
                result = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result; 
        }
        /// <summary>
        /// 复制文档到新的节点
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="NodeId"></param>
        /// <returns></returns>
        public EnumSubmitResult CopyDocToNewNode(string ids, int NodeId, int AdminId, DateTime AdminTime)
        {
            ids = SafeIds(ids);
            // The copy points at the same extension row as its source, so no extension data is
            // duplicated. The destroy methods delete that extension row when either row is
            // destroyed.
            string strSQL = "INSERT INTO  " + CMSConfig.prefixDB + "_content_Content ([Status],[PubStatus] ,[NodeId] ,[NodeContentSortId] ,[ExtendId] ,[ExtendTableName] ,[Name] ,[Template] ,[HtmlName] ,[Url] ,[ExtraUrl] ,[TopWeight],[DisplayOrder],[Type],[EliteWeight],[PubUserId],[PubTime],[AddUserId],[AddTime],[UpdateUserId],[UpdateTime],[Click],[SEOTitle],[SEOKey],[SEODescription],[ReadLimit],[Extcredits1],[Extcredits2],[Extcredits3],[Extcredits4],[Extcredits5])" +
                            "SELECT    [Status],0," + NodeId + " ,0,ExtendId,ExtendTableName,Name,'','','' ,'',0,0,1,0," + AdminId + ",'" + AdminTime + "'," + AdminId + ",'" + AdminTime + "'," + AdminId + ",'" + AdminTime + "',0,'','','',0,0,0,'','',''" +
							"FROM  " + CMSConfig.prefixDB + "_content_Content  WHERE ContentId IN(" + ids + ")";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dc = db.GetSqlStringCommand(strSQL);

            EnumSubmitResult result = 0;
            try
            {
                db.ExecuteNonQuery(dc);
                result = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                // The wrapped exception carries the generated SQL as its message.
                throw new Exception(strSQL, ex);
            }
            return result; 
        }
        /// <summary>
        /// 得到内容的关联表中的中自定义字段的值
        /// </summary>
        /// <param name="tableName">表名称</param>
        /// <param name="ExtendId">关联id</param>
        /// <param name="m_ModelFieldInfoList">字段list</param>
        /// <returns></returns>
        public List<ModelFieldInfoWithTableName> GetContentData(string tableName, int ExtendId, List<ModelFieldInfoWithTableName> m_ModelFieldInfoList)
        {
            ////查询表
            string strTable = tableName;
            ////查询的字段
            string strFields = "";
            ////查询的条件
            DataSet oSet = GetDataSet(strTable, strFields, " and " + tableName + "id=" + ExtendId, "");
            // An empty tableName makes GetDataSet return no tables, so this test sends that case
            // to the empty-list branch.
            if (oSet.Tables.Count > 0 && oSet.Tables[0].Rows.Count > 0)
            {
                DataRow oRow = oSet.Tables[0].Rows[0];
                foreach (ModelFieldInfoWithTableName oInfo in m_ModelFieldInfoList)
                {
                    //如果这个数据表的中有这个字段名则把这个字段的默认值为数据库中查询到的值。
                    if (oSet.Tables[0].Columns.Contains(oInfo.FieldName))
                    {
                        // Bit values become "1" or "0" so that SqlValue later writes them back as
                        // numbers.
                        if (oInfo.FieldTypeStr == "bit")
                        {
                            oInfo.DefaultValue = Convert.ToBoolean(oRow[oInfo.FieldName]) ? "1" : "0";
                        }
                        else
                        {
                            // A database NULL becomes "" through DBNull's ToString.
                            oInfo.DefaultValue = oRow[oInfo.FieldName].ToString();
                        }
                    }
                }
            }
            else
            {
                // Returning an empty list means a later SaveNewDoc with this list would throw the
                // "no table name" exception.
                m_ModelFieldInfoList = new List<ModelFieldInfoWithTableName>();
            }
            return m_ModelFieldInfoList;
        }


        /// <summary>
        /// 获取内容中相关表相关字段的值
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="strField"></param>
        /// <param name="ContentId"></param>
        /// <returns></returns>
        public object GetFieldValue(string tableName, string strField, int ContentId)
        {
            object objResult = null;
            string strTable = tableName;
            string strFields = strField;
            // The subquery maps ContentId to its ExtendId, so one query reaches the extension row.
            // An empty strField becomes "*" in GetDataSet, and the first column of the table is
            // returned.
            DataSet oSet = GetDataSet(strTable, strFields, " and " + tableName + "id= ( SELECT ExtendId FROM " + CMSConfig.prefixDB + "_content_Content   WHERE ContentId=" + ContentId + ")", "");
            if (!(oSet.Tables.Count <= 0 || oSet.Tables[0].Rows.Count <= 0))
            {
                DataRow oRow = oSet.Tables[0].Rows[0];
                return oRow[0]; 
            }
            else
                return objResult;
        }
        /// <summary>
        /// 设置指定内容信息的发布时间
        /// </summary>
        /// <param name="Ids"></param>
        /// <param name="PubTime"></param>
        /// <returns></returns>
        public EnumSubmitResult SetPubTimeByIds(string Ids, DateTime PubTime)
        {
            Ids = SafeIds(Ids);
            string strSQL = "UPDATE  " + CMSConfig.prefixDB + "_content_Content SET PubTime='" + PubTime + "'  WHERE  ContentId  in(" + Ids + ")";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dc = db.GetSqlStringCommand(strSQL);

            EnumSubmitResult result = 0;
            try
            {
                db.ExecuteNonQuery(dc);
                result = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }
        /// <summary>
        /// 获取某个节点下的统计数目
        /// </summary>
        /// <returns></returns>
        public int GetContentCount(string strNodeId, string strPubstatus)
        {
            strNodeId = SafeIds(strNodeId);
            strPubstatus = SafeIds(strPubstatus);
            //生成sql语句
            string strSQL = "SELECT COUNT(0) FROM  " + CMSConfig.prefixDB + "_content_Content ";
            strSQL = strSQL + " where NodeId in (" + strNodeId + ") ";
            strSQL = strSQL + " and PubStatus in (  " + strPubstatus.ToString() + ")";

            //执行sql
            SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = database.GetSqlStringCommand(strSQL);
            DataTable myTable = new DataTable();
            try
            {
                DataSet myDataSet = database.ExecuteDataSet(dbCommand);
                // COUNT always returns one row, so the first cell holds the total.
                return int.Parse(myDataSet.Tables[0].Rows[0][0].ToString());
            }
            catch (Exception)
            {
                // Any failure, including an empty list after filtering, returns 0, so callers
                // cannot tell an error from an empty result.
                return 0;
            } 
        }
        /// <summary>
        /// 根据搜索关键字获取某个节点下匹配内容的扩展表编号
        /// </summary>
        /// <returns></returns>
        public string GetExtendIdBySearchKey(string SearchKey, int NodeId)
        {
            // The key sits inside a quoted LIKE pattern, so its single quotes are doubled first; %
            // and _ in the key still act as wildcards.
            SearchKey = EscapeSqlText(SearchKey);
            System.Text.StringBuilder result = new StringBuilder("0");
            ModelFieldDAL oModelFieldDAL = new ModelFieldDAL();
            // Only the first field's TableName is used below, so the node's fields are expected to
            // come from one extension table.
            List<ModelFieldInfoWithTableName> nodeModelFieldList = oModelFieldDAL.GetWithTableNameListByNodeId(NodeId);
            string tableName = "";
            string contentTable = CMSConfig.prefixDB + "_content_Content ";
            string condition = "";
            string field = "ExtendId";
            foreach (ModelFieldInfoWithTableName oInfo in nodeModelFieldList)
            {
                if (tableName == "")
                {
                    tableName = oInfo.TableName;
                }
                if (oInfo.IsSearch == true)
                {
                    // Only varchar and nvarchar fields marked IsSearch take part. For the fields
                    // Title and Body and the key "a", the condition becomes "  t.Title like '%a%'
                    // OR t.Body like '%a%' ".
                    if (oInfo.FieldTypeStr == "varchar" || oInfo.FieldTypeStr == "nvarchar")
                    {
                        if (condition == "")
                        {
                            condition = condition + "  " + tableName + "." + oInfo.FieldName + " like '%" + SearchKey + "%' ";
                        }
                        else
                        {
                            condition = condition + " OR " + tableName + "." + oInfo.FieldName + " like '%" + SearchKey + "%' ";
                        }
                    }
                }
            }
            if (condition != "")
            {
                condition = " and (" + condition + ")";
                // Joins the extension table to the content table on ExtendId = <table>id and
                // limits the rows to the node, with the OR group in parentheses so it does not
                // escape the AND clauses.
                condition = " and  " + contentTable + ".NodeId = " + NodeId + " and  " + contentTable + ".ExtendId = " + tableName + "." + tableName + "id  " + condition;
                tableName = tableName + " ," + contentTable;
                // The TOP 1000 placed in the field list caps the number of ids returned.
                field = " top 1000 " + contentTable + "." + field;
                DataSet oDataSet = GetDataSet(tableName, field, condition, "");
                if (oDataSet.Tables.Count > 0 && oDataSet.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow OW in oDataSet.Tables[0].Rows)
                    {
                        // Empty cells are skipped, so the list holds only real ExtendIds.
                        if (!TypeHelper.IsEmpty(OW[0]))
                            result.Append("," + OW[0].ToString());
                    }
                }
            }
            return result.ToString();
        }


        /// <summary>
        /// 根据搜索关键字生成获取某个节点下匹配内容扩展表编号的SQL语句
        /// </summary>
        /// <returns></returns>
        public string GetExtendIdBySearchKeySQL(string SearchKey, int NodeId)
        {
            SearchKey = EscapeSqlText(SearchKey);
            string tableName = string.Empty;
            string contentTable = CMSConfig.prefixDB + "_content_Content ";
            System.Text.StringBuilder condition = new StringBuilder();

            string returnfield = string.Empty;

            ModelFieldDAL oModelFieldDAL = new ModelFieldDAL();
            List<ModelFieldInfoWithTableName> nodeModelFieldList = oModelFieldDAL.GetWithTableNameListByNodeId(NodeId);
            foreach (ModelFieldInfoWithTableName oInfo in nodeModelFieldList)
            {
                if (tableName == string.Empty)
                {
                    tableName = oInfo.TableName;
                }
                if (oInfo.IsSearch == true && (oInfo.FieldTypeStr == "varchar" || oInfo.FieldTypeStr == "nvarchar"))
                {
                   // Every clause starts with OR; the "1=2" inserted below gives the first OR
                   // something false to attach to.
                   condition.Append(" OR " + tableName + "." + oInfo.FieldName + " like '%" + SearchKey + "%' ");
                }
            }

            if (!TypeHelper.IsEmpty(condition.ToString()))
            {
                // Each Insert(0, ...) puts its text before the previous one, so the final order is
                // the NodeId filter, then the join condition, then "and ( 1=2 OR ... )".
                condition.Insert(0, " and (   1=2  ");
                condition.Append("                 ) ");
                condition.Insert(0, "   and  " + contentTable + ".ExtendId = " + tableName + "." + tableName + "id  ");
                condition.Insert(0, "   and  " + contentTable + ".NodeId = " + NodeId + " ");
                tableName = tableName + " ," + contentTable;
                returnfield = "  " + contentTable + ".ExtendId";
                
                // For node 3 and table t, the text starts "SELECT   <prefix>_content_Content
                // .ExtendId FROM t ,<prefix>_content_Content  WHERE 1=1 " followed by the built
                // condition.
                string sql = string.Format("SELECT {0} FROM {1} WHERE 1=1 {2} ", returnfield, tableName, condition.ToString());
                return sql;
            }
            else
                return string.Empty;
        }


        /// <summary>
        /// 获取某站点下所有被推荐或者转移的内容
        /// </summary>
        /// <returns></returns>
        public List<ContentInfo> GetVirtualLink(string ContentIds)
        {
            ContentIds = SafeIds(ContentIds);
            List<ContentInfo> returnlist = new List<ContentInfo>();
            // The ExtendId subquery finds the extension rows behind the given ids, and NOT IN
            // removes the given ids themselves. Because GetListByCondition is used, results come
            // newest id first.
            string where = " AND ExtendId IN (   SELECT ExtendId FROM   " + CMSConfig.prefixDB + "_content_Content WHERE ContentId IN ( " + ContentIds + "))  AND ContentId NOT IN ( " + ContentIds + ")  AND [Type]=" + (int)ContentType.Link + "";
            returnlist = GetListByCondition(0, where, "");
            return returnlist;
        }
        #endregion

        #region Common.Base.Dal

        /// <summary>
        /// Removes only the content row; its extension row is not touched.
        /// </summary>
        public EnumSubmitResult DeleteContendInfoByContendId(int ContendId)
        {
            string strSQL = "DELETE FROM " + CMSConfig.prefixDB + "_content_Content WHERE ContentId =" + ContendId;
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dc = db.GetSqlStringCommand(strSQL);

            EnumSubmitResult result = 0;
            try
            {
                db.ExecuteNonQuery(dc);
                result = EnumSubmitResult.Success;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        #endregion

         /// <summary>
        /// 刷新并同步虚拟节点数据
        /// </summary>
        /// <param name="oVirualNode">虚拟节点</param>
        /// <param name="oParentNode">被同步节点</param>
        /// <param name="intUserID">添加人编号</param>
        /// <returns></returns>
        public EnumSubmitResult UpdateAllSyncContent(NodeInfo oVirualNode, NodeInfo oParentNode, int intUserID)
        {
            /*
             * 业务说明 ：
             * 将父节点下所有状态为 显示，非虚拟节点文档插入到虚拟节点下面
             */

            string strSql = @"
                                    insert into {0}_content_Content
                                    select
                                               [Status]
                                               ,{1} as [PubStatus]
                                               ,{2} as [NodeId]
                                               ,[NodeContentSortId]
                                               ,[ExtendId]
                                               ,[ExtendTableName]
                                               ,[Name]
                                               ,'' as [Template] 
                                               ,'' as [SelfPSN]  
                                               ,'' as [SelfURL] 
                                               ,[HtmlName]
                                               ,'' as [Url]
                                               ,[ExtraUrl]
                                               ,[TopWeight]
                                               ,[EliteWeight]
                                               ,[DisplayOrder]
                                               ,[PubUserId]
                                               ,{3} as [Type]
                                               ,getdate() as [PubTime] 
                                               ,{4} as [AddUserId]
                                               ,getdate() as [AddTime]
                                               ,{4} as [UpdateUserId] 
                                               ,getdate() as [UpdateTime]
                                               ,[Click]
                                               ,[SEOTitle]
                                               ,[SEOKey]
                                               ,[SEODescription]
                                               ,[ReadLimit]
                                               ,[Extcredits1]
                                               ,[Extcredits2]
                                               ,[Extcredits3]
                                               ,[Extcredits4]
                                               ,[Extcredits5]
                                    from {0}_content_content ParentTable
                                    where ParentTable.nodeid={5} and ParentTable.PubStatus=1 and ParentTable.[Type]=1 
                                    and ParentTable.[ExtendId] not in 
                                     ( select [ExtendId] from  {0}_content_content where nodeid={2} )
                                    ";

            // The placeholders are {0} the table prefix, {1} the PubStatus for the copies, {2} the
            // virtual node, {3} the link type, {4} the user written to AddUserId and UpdateUserId,
            // and {5} the parent node being copied.
            strSql = string.Format(strSql, 
                                   CMSConfig.prefixDB, 
                                   (int)EnumPubStatus.Success, 
                                   oVirualNode.NodeId, 
                                   (int)ContentType.Link, 
                                   intUserID,
                                    oParentNode.NodeId );


            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dc = db.GetSqlStringCommand(strSql);

            EnumSubmitResult result = 0;
            try
            {
                db.ExecuteNonQuery(dc); 
                result = EnumSubmitResult.Success;

                // Closes any connection still attached to the command once the insert has
                // finished.
                if (dc != null && dc.Connection != null)
                    dc.Connection.Close();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            } 

            return result;
        }

        /// <summary>
        /// 只保留逗号分隔列表中的整数编号
        /// </summary>
        private static string SafeIds(string ids)
        {
            if (string.IsNullOrEmpty(ids))
                return ids;
            List<string> list = new List<string>();
            foreach (string part in ids.Split(','))
            {
                int id;
                // Each part is trimmed before parsing, and leading zeros disappear when the number
                // is written back.
                if (int.TryParse(part.Trim(), out id))
                    list.Add(id.ToString(CultureInfo.InvariantCulture));
            }
            // When nothing parses, the result is an empty string.
            return string.Join(",", list.ToArray());
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSqlText(object value)
        {
            string text = Convert.ToString(value);
            // Convert.ToString turns a null object into "", so a null value produces an empty
            // literal.
            return text == null ? "" : text.Replace("'", "''");
        }

        /// <summary>
        /// 数字原样输出，其他值作为SQL字符串输出
        /// </summary>
        private static string SqlValue(object value)
        {
            string text = Convert.ToString(value) ?? "";
            decimal number;
            // Only a leading sign and a decimal point are allowed, with no whitespace, exponents
            // or thousands separators, and the invariant culture means the point is always ".".
            if (decimal.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number))
                return text;
            return "'" + EscapeSqlText(text) + "'";
        }
    }
}
