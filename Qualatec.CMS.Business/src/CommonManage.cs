using System.Collections.Generic;
using System.Data;
using Qualatec.CMS.Plugin;
using Qualatec.Base;
using Qualatec.CMS.ComSqlDAL;
using System.Data.SqlClient;
using Qualatec.CMS.Model;
using Qualatec.Base.Common;
using System.Web.UI.WebControls;
using Qualatec.CMS.Config;




namespace Qualatec.CMS.Business
{
    /// <summary>
    /// 通用管理类
    /// </summary>
    public class CommonManage
    {
        /// <summary>
        /// Every method forwards to this instance and adds no checks of its own, so argument rules
        /// and failure behaviour are those of the data access implementation.
        /// </summary>
        ICommonDAL Idal; //接口对象

        /// <summary>
        /// 构造函数
        /// </summary>
        public CommonManage()
        {
            // The factory picks the concrete data access type, and each CommonManage gets its own
            // instance when it is constructed.
            Idal = Qualatec.CMS.DALFactory.DataAccess.CreateCommon();
        }

        #region 各种集合的操作
        /// <summary>
        /// 根据参数条件分页获取集合
        /// </summary>
        /// <param name="strTableName">表名</param>
        /// <param name="strShowColumns">要返回的列名，用逗号隔开</param>
        /// <param name="pageNumber">当前页码，从1开始</param>
        /// <param name="pageSize">每页记录数</param>
        /// <param name="condition">条件</param>
        /// <param name="orderby">排序</param>
        /// <param name="recordCount">总数</param>
        /// <returns>数据集</returns>
        public DataSet GetListByPager(string strTableName, string strShowColumns, int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {

            // Page numbers start at 1. recordCount receives the total number of matching rows, not
            // the number of rows on the returned page.
            return  Idal.GetListByPager(strTableName, strShowColumns, pageNumber, pageSize, condition, orderby, out recordCount);
        }
        #endregion
        #region 其他操作

        /// <summary>
        /// 执行增、删、改的SQL
        /// </summary>
        /// <param name="strSqlString">SQL语句</param> 
        /// <returns>操作状态</returns>
        public EnumSubmitResult ExeSQLQuery(string strSqlString)
        {
            // The statement text goes to the data layer unchanged. The outcome is reported as an
            // EnumSubmitResult status, not as a count of affected rows.
            return Idal.ExeSQLQuery(strSqlString);
        }


        /// <summary>
        /// 根据SELECT 语句 取得 相应的对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="strSelectQuery"></param>
        /// <returns></returns>
        public List<T> GetListByCondition<T>(string strSelectQuery)
        {
            return Idal.GetListByCondition<T>(strSelectQuery);
        }

        /// <summary>
        /// 根据特定的查询方式获取dataset
        /// </summary>
        /// <param name="strSelectQuery">SELECT 语句 </param> 
        /// <returns>DataSet</returns>
        public DataSet GetDataSet(string strSelectQuery)
        {
            return Idal.GetDataSet(strSelectQuery); 
        }


        #endregion
    }
}
