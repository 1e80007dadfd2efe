using System;
using System.Data;
using Qualatec.Base;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.UserManage;
using Qualatec.CMS.Plugin;

namespace Qualatec.CMS.Log
{
    /// <summary>
    /// 操作日志管理类.
    /// </summary>
    public class LogManage : ILog
    {
        #region ILog 成员
        /// <summary>
        /// 保存操作日志.
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="UserName"></param>
        /// <param name="IP"></param>
        /// <param name="Action"></param>
        /// <param name="ActionURL"></param>
        /// <param name="AddTime"></param>
        /// <returns></returns>
        public EnumSubmitResult SaveLog(int UserID, string UserName, string IP, string Action, string ActionURL, DateTime AddTime)
        {
            return new LogDALSqlServer().SaveLog(UserID, UserName, IP, Action, ActionURL, AddTime);
        }

        /// <summary>
        /// 保存操作日志.
        /// </summary>
        /// <param name="Action"></param>
        /// <returns></returns>
        public EnumSubmitResult SaveLog(string Action)
        {
            IAdminUser ICache = IAdminUserAccess.GetInstance();
            AdminUserInfo userInfo = ICache.getUserBaseInfo() as AdminUserInfo;
            if (userInfo==null)//未登录
            {
                userInfo = new AdminUserInfo();
               userInfo.LogName= "未知";
               userInfo.UserBaseId=0;
            }
            return new LogDALSqlServer().SaveLog(userInfo.UserBaseId, userInfo.LogName, RequestHelper.GetIP(), Action, RequestHelper.GetCurrentUrl(), DateTime.Now);
        }
       

        /// <summary>
        /// 删除日志
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            return new LogDALSqlServer().DeleteInfoById(id);
        }

        /// <summary>
        /// 删除日志
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            return new LogDALSqlServer().DeleteInfoByIds(ids);
        }

        /// <summary>
        /// 基础查询数据，获取列表.
        /// </summary>
        /// <param name="topn">获取前n条,0=所有</param>
        /// <param name="condition">查询条件</param>
        /// <param name="orderby">排序字段 与 DESC ASC</param>
        /// <returns></returns>
        public DataSet GetListByCondition(int topn, string condition, string orderby)
        {
            return new LogDALSqlServer().GetListByCondition(topn, condition, orderby);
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
            recordCount = 0 ;
            return new LogDALSqlServer().GetListByPager(pageNumber, pageSize, condition, orderby, out recordCount);
        }


        /// <summary>
        /// 获取操作日志
        /// </summary>
        /// <param name="oOperType"></param>
        /// <param name="oOperObject"></param>
        /// <param name="oObjArray">发送参数数组</param>
        /// <returns></returns>
       public  string OperLog(LogKeys.OperType oOperType, LogKeys.OperObject oOperObject, Object[] oObjArray)
        {
            //获取原文
            int i_OperObject = (int)oOperObject;
            string SourceString = LogKeys.GetValueOperObject(i_OperObject);
            return String.Format(SourceString, oObjArray);
        }

        /// <summary>
        /// 获取系统异常日志
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="oObjArray">发送参数数组</param>
        /// <returns></returns>
       public string SysLog(Exception ex, params Object[] oObjArray)
        {
            //日志类型固定为1，只返回信息
            int i_SysLogType = 1;
            return String.Format(LogKeys.GetValueSysLogTypeInfo(i_SysLogType), oObjArray);
        }
        #endregion
    }
}
