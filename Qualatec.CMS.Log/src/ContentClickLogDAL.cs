/*
 * Reads and writes content click records through one ICommonDAL instance. It checks that a content
 * row exists, saves a click through a stored procedure, and runs SQL built by the caller either to
 * count its rows or to return its DataSet. Table and procedure names start with
 * CMSConfig.prefixDB, so the same code follows whatever prefix the configuration sets.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;

using Qualatec.Base;
using Qualatec.CMS.Config;
using Qualatec.CMS.Plugin;
using Qualatec.Base.Common;
using Qualatec.CMS.ComSqlDAL;
using Qualatec.CMS.Log;

using Microsoft.Practices.EnterpriseLibrary.Data.Sql;


namespace Qualatec.CMS.Log
{
    /// <summary>
    /// 内容点击日志数据访问层.
    /// </summary>
    public class ContentClickLogDAL
    {
        /// <summary>
        /// Obtained once per ContentClickLogDAL object; every method below sends its SQL or command
        /// through it.
        /// </summary>
        private ICommonDAL mICommonDAL = ICommonDALAccess.GetInstance();

        /// <summary>
        /// 是否存在的内容点击
        /// </summary>
        /// <param name="intID"></param>
        /// <returns></returns>
        public bool IsvalidityContent(int intID)
        {
            string strSQL;
            // TOP 1 caps the result at one row, so the check below treats exactly one row as
            // meaning the id exists.
            strSQL = "SELECT TOP 1 ContentId FROM " + CMSConfig.prefixDB + "_content_Content WHERE ContentId=" + intID;
            using (System.Data.DataSet oDataSet=mICommonDAL.GetDataSet(strSQL))
            {
                // A null DataSet or one with no tables counts as missing content, so the method
                // returns false.
                return ((oDataSet!=null)&& (oDataSet.Tables.Count > 0)&&(oDataSet.Tables[0].Rows.Count==1));
            }
            
        }
        #region save、update、delete、getlist 相关
        /// <summary>
        /// 保存.
        /// </summary>
        /// <returns></returns>
        public EnumSubmitResult Save(ContentClickLogInfo info)
        {
            string storedProcName = CMSConfig.prefixDB + "_ContentClickLog_Save";
            SqlDatabase database = mICommonDAL.GetSqlDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
            database.AddInParameter(dbCommand, "@dtClickTime",DbType.DateTime,info.dtClickTime);
            database.AddInParameter(dbCommand, "@iForegroundUserId",DbType.Int32,info.iForegroundUserId);
            database.AddInParameter(dbCommand, "@nvcIP",DbType.String,info.nvcIP);
            database.AddInParameter(dbCommand, "@nvcReferenceURL", DbType.String, info.nvcReferenceURL);
            database.AddInParameter(dbCommand, "@iContentID",DbType.Int32,info.iContentID);

            // @iLogId is InputOutput and is seeded from info.iLogId; ContentClickLogManage always
            // seeds it with 0.
            database.AddParameter(dbCommand, "@iLogId",DbType.Int32,ParameterDirection.InputOutput, null, DataRowVersion.Default, info.iLogId);
            return mICommonDAL.ExeByCommandSqlDatabase(database, dbCommand);
        }

        /// <summary>
        /// 获取数据行数
        /// </summary>
        /// <param name="strSQL"></param>
        /// <returns></returns>
        public int GetDataRowCount(string strSQL)
        {
            using (System.Data.DataSet oDataSet = mICommonDAL.GetDataSet(strSQL))
            {
                // Counts the rows the query actually returns; with no DataSet or no table the
                // count is 0.
                return ((oDataSet != null) && (oDataSet.Tables.Count > 0)) ? oDataSet.Tables[0].Rows.Count : 0 ;
            }
        } 
       
        /// <summary>
        /// 获取点击量
        /// </summary>
        /// <returns></returns>
        public DataSet GetDataSet(string strSQLQuery)
        {
            return mICommonDAL.GetDataSet(strSQLQuery);
        }
        #endregion
    }
}
