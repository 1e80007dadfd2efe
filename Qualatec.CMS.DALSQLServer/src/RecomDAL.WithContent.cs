/*
 * Returns pages of recommended-content rows as a DataTable and counts how often content has been
 * recommended. Each GetRecommentDT overload joins three prefixed tables (RecomContent, Content and
 * Recom) by listing them in the FROM part and putting the join equalities into the condition text.
 * It then adds "and"-prefixed filters for whichever arguments are set and hands table, column,
 * condition and ordering strings to CommonDAL.GetListByPager. The two count methods run a grouped
 * COUNT as SQL text and return 0 when no group comes back. ToSafeIdList used here is the helper
 * declared in the other part of the RecomDAL class.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;
using Qualatec.CMS.DALFactory;
using Qualatec.CMS.Config;
using Qualatec.Base;
using Qualatec.CMS.Model;
using Qualatec.Base.Common;
using Qualatec.CMS.ComSqlDAL;

namespace Qualatec.CMS.DALSQLServer
{
    public partial class RecomDAL : IRecomDAL
    {
        /// <summary>
        /// 得到一个推荐分页列表，含推荐内容信息(可按多个条件查询)
        /// </summary>
        /// <returns></returns>
        public DataTable GetRecommentDT(int NodeID,int intPageNum,int intPageSize,out int intRecount)
        {
            // The three tables are listed with commas, so they are combined only through the join
            // equalities in sqlcondation; without those equalities every pairing of rows would be
            // returned.
            string sqltable = string.Format(" {0}_rec_RecomContent,  {0}_content_Content , {0}_rec_Recom ", CMSConfig.prefixDB);
            // The content URL and name and the recommendation name are given aliases, so the
            // Content and Recom name columns do not clash with each other or with the RecomContent
            // columns.
            string sqlcolumns = string.Format(" {0}_rec_RecomContent.*, {0}_content_Content.url as contentURL , {0}_content_Content.name as contentName,{0}_rec_Recom.name as recName ",CMSConfig.prefixDB);
            // Every condition fragment starts with "and", so together they can follow an existing
            // WHERE clause in the pager query.
            string sqlcondation = string.Format("  and {0}_rec_RecomContent.[ContentId]={0}_content_Content.ContentId and {0}_rec_RecomContent.RecomId={0}_rec_Recom.RecommendId ", CMSConfig.prefixDB);
            // The newest recommendation entries come first.
            string sqlorderby = string.Format(" {0}_rec_RecomContent.AddTime desc ", CMSConfig.prefixDB);
            // A NodeID of zero or less adds no node filter, so recommendations from all nodes are
            // returned.
            if (NodeID > 0)
            {
                sqlcondation += string.Format("  and {0}_content_Content.NodeId={1} ", CMSConfig.prefixDB, NodeID);
            }
            CommonDAL commDAL = new CommonDAL();
            // The pager returns a DataSet and sets intRecount to the total number of matching
            // rows; only its first table, the requested page, is returned.
            DataSet ds = commDAL.GetListByPager(sqltable, sqlcolumns, intPageNum, intPageSize, sqlcondation, sqlorderby, out intRecount);
            return ds.Tables[0];
        }//end method

        /// <summary>
        /// 得到一个推荐分页列表，含推荐内容信息(可按多个条件查询)
        /// </summary>
        /// <returns></returns>
        public DataTable GetRecommentDT(int NodeID, int intPageNum, int intPageSize, out int intRecount, int intContentID, DateTime timeStart, DateTime timeEnd, string strSQLNodeIDsCondation)
        {
            // This overload adds filters for content id, date range and a node id list on top of
            // the shared three-table join.
            string sqltable = string.Format(" {0}_rec_RecomContent,  {0}_content_Content , {0}_rec_Recom ", CMSConfig.prefixDB);
            string sqlcolumns = string.Format(" {0}_rec_RecomContent.*, {0}_content_Content.url as contentURL , {0}_content_Content.name as contentName,{0}_rec_Recom.name as recName ", CMSConfig.prefixDB);
            string sqlcondation = string.Format("  and {0}_rec_RecomContent.[ContentId]={0}_content_Content.ContentId and {0}_rec_RecomContent.RecomId={0}_rec_Recom.RecommendId ", CMSConfig.prefixDB);
            string sqlorderby = string.Format(" {0}_rec_RecomContent.AddTime desc ", CMSConfig.prefixDB);
            if (NodeID > 0)
            {
                sqlcondation += string.Format("  and {0}_content_Content.NodeId={1} ", CMSConfig.prefixDB, NodeID);
            }
            // As with NodeID, a content id of zero or less means no content filter.
            if (intContentID > 0)
            {
                sqlcondation += string.Format("  and {0}_content_Content.ContentId={1} ", CMSConfig.prefixDB, intContentID);
            }
            // GeneralData.NullDateTime is the marker for an unset bound, so either end of the date
            // range can be left open; a set bound is compared inclusively against the RecomContent
            // AddTime.
            if (timeStart != GeneralData.NullDateTime)
            {
                sqlcondation += string.Format("  and {0}_rec_RecomContent.AddTime >= '{1}' ", CMSConfig.prefixDB, timeStart.ToString());
            }
            if (timeEnd != GeneralData.NullDateTime)
            {
                sqlcondation += string.Format("  and {0}_rec_RecomContent.AddTime <= '{1}' ", CMSConfig.prefixDB, timeEnd.ToString());
            }
            // The node id list is rebuilt by ToSafeIdList; for example, "4,x,9" becomes "in
            // (4,9)". This filter applies together with the single NodeID filter, so when both are
            // set a row must pass both.
            if (TypeHelper.IsEmpty(strSQLNodeIDsCondation) == false) 
            {
                sqlcondation += string.Format("  and {0}_content_Content.NodeId in ({1})    ", CMSConfig.prefixDB, ToSafeIdList(strSQLNodeIDsCondation));
            }
            CommonDAL commDAL = new CommonDAL();
            DataSet ds = commDAL.GetListByPager(sqltable, sqlcolumns, intPageNum, intPageSize, sqlcondation, sqlorderby, out intRecount);
            return ds.Tables[0];
        }//end method

        /// <summary>
        /// 得到一个推荐分页列表，含推荐内容信息(可按多个条件查询)
        /// </summary>
        /// <returns></returns>
        public DataTable GetRecommentDT(int NodeID, int intPageNum, int intPageSize, out int intRecount, int intContentID, DateTime timeStart, DateTime timeEnd)
        {
            // Same as the previous overload but without the node id list filter.
            string sqltable = string.Format(" {0}_rec_RecomContent,  {0}_content_Content , {0}_rec_Recom ", CMSConfig.prefixDB);
            string sqlcolumns = string.Format(" {0}_rec_RecomContent.*, {0}_content_Content.url as contentURL , {0}_content_Content.name as contentName,{0}_rec_Recom.name as recName ", CMSConfig.prefixDB);
            string sqlcondation = string.Format("  and {0}_rec_RecomContent.[ContentId]={0}_content_Content.ContentId and {0}_rec_RecomContent.RecomId={0}_rec_Recom.RecommendId ", CMSConfig.prefixDB);
            string sqlorderby = string.Format(" {0}_rec_RecomContent.AddTime desc ", CMSConfig.prefixDB);
            if (NodeID > 0)
            {
                sqlcondation += string.Format("  and {0}_content_Content.NodeId={1} ", CMSConfig.prefixDB, NodeID);
            }
            if (intContentID > 0)
            {
                sqlcondation += string.Format("  and {0}_content_Content.ContentId={1} ", CMSConfig.prefixDB, intContentID);
            }
            // Date bounds are inserted as quoted text made by DateTime.ToString(), and a bound
            // equal to GeneralData.NullDateTime is skipped.
            if (timeStart != GeneralData.NullDateTime)
            {
                sqlcondation += string.Format("  and {0}_rec_RecomContent.AddTime >= '{1}' ", CMSConfig.prefixDB, timeStart.ToString());
            }
            if (timeEnd != GeneralData.NullDateTime)
            {
                sqlcondation += string.Format("  and {0}_rec_RecomContent.AddTime <= '{1}' ", CMSConfig.prefixDB, timeEnd.ToString());
            }

            CommonDAL commDAL = new CommonDAL();
            DataSet ds = commDAL.GetListByPager(sqltable, sqlcolumns, intPageNum, intPageSize, sqlcondation, sqlorderby, out intRecount);
            return ds.Tables[0];
        }//end method


        /// <summary>
        /// Counts the RecomContent rows that point at one content id, that is, how many times that
        /// content has been recommended.
        /// </summary>
        public int GetContentRecCount(int intIndexid)
        {

            DataSet ds = new DataSet();
            SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbcmd = null;
            // Because of GROUP BY, a content id with no rows gives no result row at all rather
            // than a row holding 0.
            string sqlcmd = string.Format(@"
                                                select COUNT(0) 
                                                from [{0}_rec_RecomContent]
                                                where ContentId={1}
                                                group by ContentId
                                                ",CMSConfig.prefixDB
                                                , intIndexid);
            dbcmd = database.GetSqlStringCommand(sqlcmd);
            try
            {
                using (ds = database.ExecuteDataSet(dbcmd))
                {
                    // That missing row is why the row count is checked first: no rows gives 0,
                    // otherwise the single count value is converted with TypeHelper.ParseInt. The
                    // using block disposes the DataSet after the value is read.
                    return ds.Tables[0].Rows.Count>0?TypeHelper.ParseInt(ds.Tables[0].Rows[0][0].ToString()):0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Counts the recommendation entries whose content belongs to the given node, by joining
        /// RecomContent to Content on ContentId.
        /// </summary>
        public int GetNodeRecCount(int intNodeid)
        {

            DataSet ds = new DataSet();
            SqlDatabase database = new SqlDatabase(DBConfig.CMSConnection);
            DbCommand dbcmd = null;
            // The WHERE clause fixes NodeId to one value, so GROUP BY NodeId yields at most one
            // group; for example, three matching entries give one row holding 3.
            string sqlcmd = string.Format(@"
                                                select COUNT(0) 
                                                from [{0}_rec_RecomContent],{0}_content_Content
                                                where [{0}_rec_RecomContent].ContentId={0}_content_Content.ContentId
                                                      and {0}_content_Content.NodeId={1}
                                                group by NodeId
                                                ",CMSConfig.prefixDB
                                                , intNodeid);
            dbcmd = database.GetSqlStringCommand(sqlcmd);
            try
            {
                using (ds = database.ExecuteDataSet(dbcmd))
                {
                    // As in GetContentRecCount, a node with no recommended content gives no rows
                    // and so returns 0.
                    return ds.Tables[0].Rows.Count > 0 ? TypeHelper.ParseInt(ds.Tables[0].Rows[0][0].ToString()) : 0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }



    }//end class
}//end namespace
