/*
 * Moves node records between NodeInfo objects and a SQL Server table named CMSConfig.prefixDB plus
 * "_node_Node", using Enterprise Library's SqlDatabase on DBConfig.CMSConnection. Each method
 * builds its own SqlDatabase and command, runs it, and rewraps any failure inside its try block as
 * a plain Exception that keeps the original message and the original as inner exception. Every row
 * read passes through ModelHelper.LoadInfoData. Comma-separated id lists become numbered Int32
 * parameters through AddIdParameters, which must run after the command exists and before it
 * executes, since it adds parameters to that command and returns the placeholders for its text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Qualatec.Base;
using Qualatec.CMS.Config;
using Qualatec.CMS.DALFactory;
using Qualatec.CMS.Model;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace Qualatec.CMS.DALSQLServer
{
    /// <summary>
    /// Implements INodeDAL with no fields, so nothing carries over between calls and each call
    /// opens its own database access.
    /// </summary>
    public class NodeDAL : INodeDAL
    {
        #region NodeDAL实现

        /// <summary>
        /// 保存(新增/修改)
        /// </summary>
        public EnumSubmitResult Save(NodeInfo info)
        {
            // The procedure name follows the table prefix, so a prefix of "cms" would call
            // "cms_Node_Save".
            string procName = CMSConfig.prefixDB + "_Node_Save";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetStoredProcCommand(procName);

            db.AddInParameter(dbCommand, "@Editor", DbType.String, info.Editor);
            db.AddInParameter(dbCommand, "@Pager", DbType.String, info.Pager);
            db.AddInParameter(dbCommand, "@IndexName", DbType.String, info.IndexName);
            db.AddInParameter(dbCommand, "@IndexPortalURL", DbType.String, info.IndexPortalURL);
            db.AddInParameter(dbCommand, "@ContentPortalURL", DbType.String, info.ContentPortalURL);
            db.AddInParameter(dbCommand, "@InheritNodeID", DbType.Int32, info.InheritNodeID);

            db.AddInParameter(dbCommand, "@ParentId", DbType.Int32, info.ParentId);
            db.AddInParameter(dbCommand, "@ModelId", DbType.Int32, info.ModelId);
            db.AddInParameter(dbCommand, "@Name", DbType.String, info.Name);
            db.AddInParameter(dbCommand, "@KeyWord", DbType.String, info.KeyWord);
            db.AddInParameter(dbCommand, "@Url", DbType.String, info.Url);
            db.AddInParameter(dbCommand, "@ContentWorkFlowId", DbType.Int32, info.ContentWorkFlowId);
            db.AddInParameter(dbCommand, "@NodeTypeId", DbType.Int32, info.NodeTypeId);
            db.AddInParameter(dbCommand, "@ContentPubTypeId", DbType.Int32, info.ContentPubTypeId);
            db.AddInParameter(dbCommand, "@IsAuoPub", DbType.Boolean, info.IsAuoPub);
            db.AddInParameter(dbCommand, "@IsContribute", DbType.Boolean, info.IsContribute);
            db.AddInParameter(dbCommand, "@IsHidde", DbType.Boolean, info.IsHidde);
            db.AddInParameter(dbCommand, "@DisplayOrder", DbType.Int32, info.DisplayOrder);
            db.AddInParameter(dbCommand, "@Detail", DbType.String, info.Detail);
            db.AddInParameter(dbCommand, "@IndexTemplate", DbType.String, info.IndexTemplate);
            db.AddInParameter(dbCommand, "@ImageTemplate", DbType.String, info.ImageTemplate);
            db.AddInParameter(dbCommand, "@DetailTemplate", DbType.String, info.DetailTemplate);
            db.AddInParameter(dbCommand, "@SourcePSN", DbType.String, info.SourcePSN);
            db.AddInParameter(dbCommand, "@SourceUrl", DbType.String, info.SourceUrl);
            db.AddInParameter(dbCommand, "@SourceRootReg", DbType.String, info.SourceRootReg);
            db.AddInParameter(dbCommand, "@HtmlPSN", DbType.String, info.HtmlPSN);
            db.AddInParameter(dbCommand, "@HtmlUrl", DbType.String, info.HtmlUrl);
            db.AddInParameter(dbCommand, "@HtmlRootReg", DbType.String, info.HtmlRootReg);
            db.AddInParameter(dbCommand, "@HtmlNameReg", DbType.String, info.HtmlNameReg);
            db.AddInParameter(dbCommand, "@SEOTitle", DbType.String, info.SEOTitle);
            db.AddInParameter(dbCommand, "@SEOKey", DbType.String, info.SEOKey);
            db.AddInParameter(dbCommand, "@SEODescription", DbType.String, info.SEODescription);
            db.AddInParameter(dbCommand, "@ReadLimit", DbType.Int32, info.ReadLimit);
            db.AddInParameter(dbCommand, "@AddTime", DbType.DateTime, info.AddTime);
            db.AddInParameter(dbCommand, "@AddUserId", DbType.Int32, info.AddUserId);
            db.AddInParameter(dbCommand, "@UpdateUserId", DbType.Int32, info.UpdateUserId);
            db.AddInParameter(dbCommand, "@UpdateTime", DbType.DateTime, info.UpdateTime);
            db.AddInParameter(dbCommand, "@WaterPic", DbType.String, info.WaterPic);
            db.AddInParameter(dbCommand, "@IsWater", DbType.Boolean, info.IsWater);
            db.AddInParameter(dbCommand, "@Extcredits1", DbType.Decimal, info.Extcredits1);
            db.AddInParameter(dbCommand, "@Extcredits2", DbType.Decimal, info.Extcredits2);
            db.AddInParameter(dbCommand, "@Extcredits3", DbType.String, info.Extcredits3);
            db.AddInParameter(dbCommand, "@Extcredits4", DbType.String, info.Extcredits4);
            db.AddInParameter(dbCommand, "@Extcredits5", DbType.String, info.Extcredits5);
            db.AddInParameter(dbCommand, "@ParentPath", DbType.String, info.ParentPath);
            db.AddInParameter(dbCommand, "@ArrChildId", DbType.String, info.ArrChildId);
            // @NodeId is InputOutput: the caller's current NodeId is sent in, and whatever the
            // procedure leaves in it is copied back into info.NodeId after execution.
            db.AddParameter(dbCommand, "@NodeId", DbType.Int32, ParameterDirection.InputOutput, null, DataRowVersion.Default, info.NodeId);
            // The result starts as 0 cast to the enum, but it is only returned after the command
            // succeeds, since every failure in the try block is rethrown.
            EnumSubmitResult result = 0;
            try
            {
                db.ExecuteNonQuery(dbCommand);
                // Casting to int requires the procedure to leave an integer here; a DBNull value
                // would throw, and that exception is rewrapped by the catch below.
                info.NodeId = (int)db.GetParameterValue(dbCommand, "@NodeId");

                // The same result value is reported whether the procedure inserted or updated the
                // row.
                result = EnumSubmitResult.修改成功;
            }
            catch (Exception ex)
            {

                // Callers see only the base Exception type, so they must inspect InnerException to
                // find the provider's specific error.
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// 根据ID获取信息实体
        /// </summary>
        public NodeInfo GetInfoById(int id)
        {
            // The id is an int, so only digits and a possible minus sign enter the text; SELECT *
            // hands LoadInfoData every column of the row.
            string cmdText = "SELECT * FROM " + CMSConfig.prefixDB + "_node_Node WHERE NodeId=" + id;

            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(cmdText);
            NodeInfo info = null;
            try
            {
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    // Only the first matching row is read; when nothing matches, the method
                    // returns null, not an empty object.
                    if (reader.Read())
                    {
                        info = new NodeInfo();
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
        /// 根据ID删除信息
        /// </summary>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            // The int becomes a one-item list, so 5 becomes "5" and the delete runs with the
            // single parameter @Id0.
            return DeleteInfoByIds(id.ToString());
        }

        /// <summary>
        /// 根据ID[多个用逗号隔开]删除信息
        /// </summary>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            // The {0} placeholder is filled with parameter names, not with the raw ids.
            string cmdText = "DELETE FROM " + CMSConfig.prefixDB + "_node_Node WHERE NodeId in({0})";

            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(cmdText);
            // AddIdParameters attaches the values to cmd and returns their names, so "3, 7"
            // produces "NodeId in(@Id0,@Id1)". This line runs outside the try block, so a
            // non-integer id surfaces as the parser's own exception, not the rewrapped one.
            cmd.CommandText = string.Format(cmdText, AddIdParameters(db, cmd, ids));
            EnumSubmitResult result = 0;
            try
            {
                db.ExecuteNonQuery(cmd);
                result = EnumSubmitResult.删除成功;
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }
            return result;
        }
       /// <summary>
        /// 根据栏目ID隐藏栏目及其下所有子栏目
       /// </summary>
       /// <param name="id">栏目ID</param>
       public EnumSubmitResult DeleteNodeAndChildrenById(int id)
        {
            string tableName = CMSConfig.prefixDB;
            // The recursive CTE starts from the given node and repeatedly adds rows whose ParentId
            // matches a collected NodeId. For node 5 with child 8 and grandchild 12, all three get
            // IsHidde=1; rows are hidden, not removed. SQL Server stops such recursion after 100
            // levels by default.
            string cmdText = "WITH nodelist(NodeId)  as  (  SELECT NodeId FROM  " + tableName +
"_node_Node WHERE NodeId= " + id +
"UNION ALL      SELECT A.NodeId  FROM  " + tableName +
"_node_Node A,nodelist b where a.ParentId = b.NodeId )  UPDATE " + tableName +
"_node_Node SET IsHidde=1  where NodeId in(  SELECT NodeId  from nodelist)";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(cmdText);
            EnumSubmitResult result = 0;
            try
            {
                db.ExecuteNonQuery(cmd);
                // The delete result is reported even though the rows stay in the table with
                // IsHidde set.
                result = EnumSubmitResult.删除成功;
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }
            return result;
        }
        /// <summary>
        /// 根据条件获取数据集(List)
        /// </summary>
        public List<NodeInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            string cmdText = "SELECT ";
            // A topn of zero or less adds no TOP clause, so every matching row is returned.
            if (topn > 0)
            {
                cmdText += " TOP " + topn;
            }
            // "WHERE 1=1" lets the condition be appended as it stands, so it must begin with its
            // own connective, such as " AND ParentId=0".
            cmdText += " * FROM " + CMSConfig.prefixDB + "_node_Node WHERE 1=1";
            // A null condition also passes this test, and appending null to a string adds nothing.
            if (condition != "")
            {
                cmdText += condition;
            }
            if (orderby != "")
            {
                cmdText += " ORDER BY " + orderby;
            }
            else
            {
                // Without a caller's ordering, rows come back by NodeId descending.
                cmdText += " ORDER BY NodeId DESC";
            }

            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(cmdText);

            List<NodeInfo> list = new List<NodeInfo>();
            NodeInfo info = null;

            try
            {
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        info = new NodeInfo();
                        ModelHelper.LoadInfoData(info, reader);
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
        /// 根据条件获取数据集(List)
        /// </summary>
        public List<NodeInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // Paging is delegated to a shared procedure that takes the table name, column list,
            // page number, page size, condition and ordering, and returns the total match count as
            // an output parameter.
            string procName = CMSConfig.prefixDB + "_DataBasePager";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetStoredProcCommand(procName);
            List<NodeInfo> list = new List<NodeInfo>();
            NodeInfo info = null;

            db.AddInParameter(dbCommand, "@TableName", DbType.String, CMSConfig.prefixDB + "_node_Node");
            db.AddInParameter(dbCommand, "@ShowColumns", DbType.String, "*");
            db.AddInParameter(dbCommand, "@pageNumber", DbType.Int32, pageNumber);
            db.AddInParameter(dbCommand, "@pageSize", DbType.Int32, pageSize);
            db.AddInParameter(dbCommand, "@condition", DbType.String, condition);
            db.AddInParameter(dbCommand, "@orderby", DbType.String, orderby);
            db.AddOutParameter(dbCommand, "@recordCount", DbType.Int32, 0);

            try
            {
                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {
                    while (reader.Read())
                    {
                        info = new NodeInfo();
                        ModelHelper.LoadInfoData(info, reader);
                        list.Add(info);
                    }
                }
                // The output value is read only after the reader is disposed, because SqlClient
                // fills output parameters once the reader has been closed.
                recordCount = int.Parse(dbCommand.Parameters["@RecordCount"].Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return list;
        }

        /// <summary>
        /// 获取树型表信息的List
        /// </summary>
        public List<NodeInfoWithLevel> GetNodeListTree(int ParentId, int level, string Condition)
        {
            // The tree procedure receives the starting parent, a level value and a condition
            // string exactly as given.
            string procName = CMSConfig.prefixDB + "_Node_GetListTree";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbCommand = db.GetStoredProcCommand(procName);
            List<NodeInfoWithLevel> list = new List<NodeInfoWithLevel>();
            NodeInfoWithLevel info = null;
            db.AddInParameter(dbCommand, "@ParentId", DbType.Int32, ParentId);
            db.AddInParameter(dbCommand, "@level", DbType.Int32, level);
            db.AddInParameter(dbCommand, "@Condition", DbType.String, Condition);

            try
            {
                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {
                    // Rows of the first result set come first in the list.
                    while (reader.Read())
                    {
                        //栏目表
                        info = new NodeInfoWithLevel();
                        ModelHelper.LoadInfoData(info, reader);
                        list.Add(info);
                    }
                    //继承方式
                    while (reader.NextResult())
                    {
                        // Each further result set reached through NextResult is read the same way
                        // and appended, so the list keeps result-set order with no separation
                        // between sets.
                        while (reader.Read())
                        {
                            //栏目表
                            info = new NodeInfoWithLevel();
                            ModelHelper.LoadInfoData(info, reader);
                            list.Add(info);
                        }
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
        /// 根据栏目ID将栏目移动到新的父栏目下
        /// </summary>
        /// <param name="nodeid"></param>
        /// <param name="parentId"></param>
        public EnumSubmitResult MoveNodeToNewParentId(int nodeid, int parentId)
        {
            string tableName = CMSConfig.prefixDB;
            // Only ParentId changes; other stored columns such as ParentPath and ArrChildId keep
            // their values.
            string cmdText = "UPDATE  "+tableName+"_node_Node SET ParentId="+parentId+" WHERE NodeId= "+nodeid+"";    
                
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(cmdText);
            EnumSubmitResult result = 0;
            try
            {
                db.ExecuteNonQuery(cmd);
                result = EnumSubmitResult.修改成功;
            }
            catch (Exception ex)
            {
             
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// 根据父栏目ID获取所有子栏目包括父栏目
        /// </summary>
        /// <param name="ParentID"></param>
        public List<NodeInfo> GetNodeListByParentID(int ParentID)
        {
            string tableName = CMSConfig.prefixDB;
            // Uses the same recursive walk as DeleteNodeAndChildrenById but selects the rows. The
            // starting node is included, hidden nodes are not filtered out, and with no ORDER BY
            // the row order is whatever the server returns.
            string cmdText = "WITH nodelist(NodeId)  as  (  SELECT NodeId FROM  " + tableName +
"_node_Node WHERE NodeId= " + ParentID +
"UNION ALL      SELECT A.NodeId  FROM  " + tableName +
"_node_Node A,nodelist b where a.ParentId = b.NodeId )  SELECT * FROM  " + tableName +
"_node_Node  where NodeId in(  SELECT NodeId  from nodelist)";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(cmdText);

            List<NodeInfo> list = new List<NodeInfo>();
            NodeInfo info = null;
            try
            {
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        info = new NodeInfo();
                        ModelHelper.LoadInfoData(info, reader);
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
        /// 根据栏目ID将替换栏目下附件路径
        /// </summary>
        /// <param name="strNodeID"></param>
        /// <param name="strOld"></param>
        /// <param name="strNew"></param>
        public EnumSubmitResult ResetAllPSN(string strNodeID, string strOld, string strNew)
        {
            string tableName = CMSConfig.prefixDB;
            // REPLACE swaps every occurrence of the old path inside FileRoot for the upload rows
            // of the listed nodes; "/up/a/x.jpg" with old "/up/a/" and new "/files/" becomes
            // "/files/x.jpg".
            string cmdText = "UPDATE  {0}_content_ContentUpFile SET [FileRoot] = REPLACE([FileRoot],@OldPath,@NewPath) WHERE NodeId in ({1}) ";
            SqlDatabase db = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand cmd = db.GetSqlStringCommand(cmdText);
            // {0} takes the table prefix and {1} the id placeholders built by AddIdParameters.
            cmd.CommandText = string.Format(cmdText, new object[] { tableName, AddIdParameters(db, cmd, strNodeID) });
            // Null paths are sent as empty strings, so both parameters always carry a value.
            db.AddInParameter(cmd, "@OldPath", DbType.String, strOld ?? "");
            db.AddInParameter(cmd, "@NewPath", DbType.String, strNew ?? "");
            EnumSubmitResult result = 0;
            try
            {
                db.ExecuteNonQuery(cmd);
                result = EnumSubmitResult.修改成功;
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }
            return result;
        }
        #endregion

        private static string AddIdParameters(SqlDatabase db, DbCommand cmd, string ids)
        {
            List<string> names = new List<string>();
            foreach (string part in (ids ?? "").Split(','))
            {
                string s = part.Trim();
                if (s.Length == 0)
                {
                    continue;
                }
                string name = "@Id" + names.Count;
                db.AddInParameter(cmd, name, DbType.Int32, int.Parse(s));
                names.Add(name);
            }
            return string.Join(",", names.ToArray());
        }
    }
}
