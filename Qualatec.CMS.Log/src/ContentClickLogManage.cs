/*
 * Records content clicks and lists click totals per content a page at a time, between callers of
 * IContentClickLog and ContentClickLogDAL. A click is saved by filling a ContentClickLogInfo with
 * the current time and the request's IP and referrer, optionally after confirming that the content
 * row exists. Listing first runs the unpaged grouped query to count its rows and rejects a page
 * that starts past the end. It then wraps the same query in a CTE and filters on its row numbers.
 */
using System;
using System.Data;

using Qualatec.CMS.Plugin;
using Qualatec.Base;
using Qualatec.CMS.Config;
using Qualatec.CMS.ComSqlDAL;
using Qualatec.Base.Common;


namespace Qualatec.CMS.Log
{
    /// <summary>
    /// 内容点击日志管理.
    /// </summary>
    public class ContentClickLogManage:IContentClickLog
    {
        //职责：
        //1、参数验证
        //2、业务规则验证
        //3、业务操作控制
        //4、留下其他类可以调用的公共方法，方法中可以调用数据访问层方法
        private ContentClickLogDAL oDal = new ContentClickLogDAL();



        #region IContentClickLog 成员

        /// <summary>
        /// 保存点击量
        /// </summary>
        /// <param name="intID">内容Id</param>
        /// <returns></returns>
        public bool Save(int intID)
        {
            // A negative id, or one with no content row, returns false and writes nothing.
            if (!(intID >= 0 && oDal.IsvalidityContent(intID)))
            {
                return false;
            }

            ContentClickLogInfo oContentClickLogInfo = new ContentClickLogInfo();//存放点击图数据容器
            oContentClickLogInfo.dtClickTime = DateTime.Now;//访问时间
            oContentClickLogInfo.iContentID = intID;
            oContentClickLogInfo.iForegroundUserId =0;//0 代表来自游客访问
            oContentClickLogInfo.iLogId = 0;//因为每次插入是由数据库自动生成的，故为0
            oContentClickLogInfo.nvcIP = RequestHelper.GetIP();//记录访问Ip
            oContentClickLogInfo.nvcReferenceURL = RequestHelper.GetUrlReferrer();//记录访问的来源Url
            // Returns true only when the DAL reports EnumSubmitResult.success; any other result
            // maps to false.
            return oDal.Save(oContentClickLogInfo) == EnumSubmitResult.success;
        }

        /// <summary>
        /// 保存点击量
        /// </summary>
        /// <param name="intID">内容Id</param>
        /// <param name="blnIsCheckValidity">是否检索已删除的数据，已删除的不插入数据库</param>
        /// <returns></returns>
        public bool Save(int intID,bool blnIsCheckValidity)
        {
          // With blnIsCheckValidity false, neither the id range nor the content row is checked, so
          // a negative or unknown id is still saved.
          if(blnIsCheckValidity&&(!(intID >= 0 && oDal.IsvalidityContent(intID))))
                {
                    return false;
                }

            ContentClickLogInfo oContentClickLogInfo = new ContentClickLogInfo();//存放点击图数据容器
            oContentClickLogInfo.dtClickTime = DateTime.Now;//访问时间
            oContentClickLogInfo.iContentID = intID;
            oContentClickLogInfo.iForegroundUserId = 0;//0 代表来自游客访问
            oContentClickLogInfo.iLogId = 0;//因为每次插入是由数据库自动生成的，故为0
            oContentClickLogInfo.nvcIP = RequestHelper.GetIP();//记录访问Ip
            oContentClickLogInfo.nvcReferenceURL = RequestHelper.GetUrlReferrer();//记录访问的来源Url
            return oDal.Save(oContentClickLogInfo) == EnumSubmitResult.success;
        }

        /// <summary>
        /// 基础查询数据，以分页的方式获取列表.
        /// </summary>
        /// <param name="pageNumber">页码</param>
        /// <param name="pageSize">每页条数</param>
        /// <param name="condition">查询条件</param>
        /// <param name="orderby">排序方式</param>
        /// <param name="recordCount">out 获取记录总数</param>
        /// <returns></returns>
        public DataSet GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // The count is the number of rows the full grouped query returns, one per content id
            // with matching clicks, not the number of clicks.
            recordCount = oDal.GetDataRowCount(GetBaseSQL(condition, orderby));
            //检查是否存在点击信息
            if (recordCount <= 0) return null;
            //验证是否越界
            if (pageSize > 0 && pageNumber > 0 && (pageNumber - 1) * pageSize + 1 > recordCount) return null;
            // A page whose first row lies past the total has already returned null. For example,
            // with 25 groups and pageSize 10, page 3 starts at row 21 and is fetched, while page 4
            // starts at 31 and is not. A pageSize or pageNumber of 0 skips that check and the
            // paging filter, so every row is returned.
            return oDal.GetDataSet(GetBaseSQL_Pager(orderby, condition, pageNumber, pageSize));
        }
        #endregion


        #region "基础SQL语句"
        /// <summary>
        /// 获取基础列表数据的sql语句
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="strOrderby"></param>
        /// <returns></returns>
        private static string GetBaseSQL(string condition,  string strOrderby)
        {
           
            //重置一排序
            string strOrder;
            // An empty order falls back to the highest content id first; the same ORDER BY drives
            // ROW_NUMBER, so page boundaries follow the chosen sort.
            if (TypeHelper.IsEmpty(strOrderby))
            {
                strOrder = " ORDER BY  BaseInfo.ContentId DESC ";
            }
            else
            {
                strOrder = " ORDER BY   " + strOrderby + "  ";
            }
           
            // condition goes after WHERE 1=1 inside the grouping subquery, so it must start with
            // AND, and it filters which click rows are counted before grouping.
            string strListSQL = string.Format(@"
                                    SELECT 
                                        ROW_NUMBER() OVER ( {2} )  AS DataIndexNum,
	                                    TableGroup.ClickCount,
	                                    BaseInfo.*
                                    FROM
	                                    (
		                                    SELECT 
			                                      COUNT(contentid) AS ClickCount,
			                                      contentid
		                                    FROM {1}_vwContentClickLog
		                                    WHERE 1=1 {0}
		                                    GROUP BY contentid
	                                    ) TableGroup
	                                    LEFT OUTER JOIN 
                                        {1}_vwContentBaseInfoForClick BaseInfo ON BaseInfo.contentid=TableGroup.contentid
                                  ", condition, CMSConfig.prefixDB, strOrder);
            return strListSQL;
        }
        /// <summary>
        /// 获取列表数据的分页sql语句.
        /// </summary>
        /// <param name="strOrder"></param>
        /// <param name="strCondition"></param>
        /// <param name="intPageNumber"></param>
        /// <param name="intPageSize"></param>
        /// <returns></returns>
        private static string GetBaseSQL_Pager(string strOrder, string strCondition, int intPageNumber, int intPageSize)
        {
            //重置分页条件
            string strPageCondition = string.Empty;
            // For example, page 3 of size 10 keeps DataIndexNum 21 to 30; page 1 needs only the
            // upper bound, so the lower bound is added only from page 2 on.
            if (intPageNumber > 0 && intPageSize > 0)
            {
                strPageCondition = strPageCondition + " AND  DataIndexNum <= " + intPageNumber * intPageSize + "  ";
                if (intPageNumber > 1)
                {
                    strPageCondition = strPageCondition + " AND DataIndexNum>=  " + ((intPageNumber - 1) * intPageSize + 1) + "  ";
                }
            }

            // The base query becomes a CTE because DataIndexNum, a ROW_NUMBER alias, cannot be
            // filtered in the same SELECT that defines it.
            string strListSQL = string.Format(@" 
                                    WITH DataView AS
                                    (
                                        {0}
                                    )
                                    SELECT  DataView.*
                                    FROM DataView
                                    WHERE 1=1  {1} 
                                  ", GetBaseSQL(strCondition, strOrder), strPageCondition);
            return strListSQL;
        }
        #endregion
    }
}
