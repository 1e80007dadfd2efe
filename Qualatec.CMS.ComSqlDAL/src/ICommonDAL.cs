using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Qualatec.CMS.Config;
using Qualatec.Base;


namespace Qualatec.CMS.ComSqlDAL
{
    public interface ICommonDAL
    {
        /// <summary>
        /// 根据条件和分页要求执行查询存储过程
        /// </summary>
        /// <param name="strTableName">工作表名称（视图等）</param>
        /// <param name="strShowColumns">要显示的字段 ，例如"id,uid,username"</param>
        /// <param name="pageNumber">当前页</param>
        /// <param name="pageSize">每页数量</param>
        /// <param name="condition">条件</param>
        /// <param name="orderby">排序</param>
        /// <param name="recordCount">总数量</param>
        /// <returns></returns>
        DataSet GetListByPager(string strTableName, string strShowColumns, int pageNumber, int pageSize, string condition, string orderby, out int recordCount);

        /// <summary>
        /// 执行数据库更新操作 
        /// </summary>
        /// <param name="strSqlString">sql语句</param>
        /// <returns></returns>
        EnumSubmitResult ExeSQLQuery(string strSqlString);

        /// <summary>
        /// 根据条件获取数据模型
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="strSelectQuery"></param>
        /// <returns></returns>
        List<T> GetListByCondition<T>(string strSelectQuery);

        /// <summary>
        /// Runs raw SQL text and returns every result set it produces.
        /// </summary>
        DataSet GetDataSet(string strSelectQuery);

        /// <summary>
        /// Runs a command the caller prepared against the given database, then closes the command's
        /// connection.
        /// </summary>
        DataSet GetDataSet(SqlDatabase oSqlDatabase, DbCommand oDbCommand);

        /// <summary>
        /// recordCount comes from the first cell of the first table; it is 0 when there is no table
        /// and never negative.
        /// </summary>
        DataSet GetDataSet(SqlDatabase oSqlDatabase, DbCommand oDbCommand, out int recordCount);

        SqlDatabase GetSqlDatabase();

        /// <summary>
        /// Returns Success or throws; it never returns Failed.
        /// </summary>
        EnumSubmitResult ExeByCommandSqlDatabase(SqlDatabase oSqlDatabase, DbCommand oDbCommand);
    }
}
