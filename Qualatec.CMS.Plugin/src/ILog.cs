/*
 * Declares the logging contract. SysLog and OperLog build a formatted log line from an exception,
 * or from an operation type and object, plus dynamic values. The other members save, delete and
 * query log records. According to their docs, both builders return null to mean nothing should be
 * recorded, so callers check the result before saving.
 */
using Qualatec.Base;
using System;
using System.Data;

namespace Qualatec.CMS.Plugin {
    /// <summary>
    /// 自定义日志规范
    /// </summary>
    public interface ILog {

        /// <summary>
        /// 系统日志
        /// 内容由配置参数LogArray指定,返回值格式同配置变量LogFormat
        /// </summary>
        /// <param name="ex">捕获的系统错误</param>
        /// <param name="oObjArray">日志内容中用到的动态内容</param>
        /// <returns>按配置格式返回处理后的最终日志，返回null为不记录日志</returns>
        string SysLog(Exception ex, params object[] oObjArray);
        
        /// <summary>
        /// 用户操作日志
        /// 内容由配置参数OperLogArray指定,返回值格式同配置变量OperLogFormat
        /// </summary>
        /// <param name="oOperType">当前操作类型</param>
        /// <param name="oOperObject">当前操作对象</param>
        /// <param name="oObjArray">日志内容中用到的动态内容</param>
        /// <returns>按配置格式返回处理后的最终日志，返回null为不记录日志</returns>
        string OperLog(LogKeys.OperType oOperType, LogKeys.OperObject oOperObject, object[] oObjArray);

        EnumSubmitResult SaveLog(string Action);
        EnumSubmitResult SaveLog(int UserID, string UserName, string IP, string Action, string ActionURL, DateTime AddTime);
        EnumSubmitResult DeleteInfoById(int id);
        /// <summary>
        /// All the ids travel in one string, so how they are separated is decided by the
        /// implementation.
        /// </summary>
        EnumSubmitResult DeleteInfoByIds(string ids);
        DataSet GetListByCondition(int topn, string condition, string orderby);
        /// <summary>
        /// The total comes back through the out parameter recordCount, so one call yields both the
        /// page and the overall count; the implementation must assign it before returning.
        /// </summary>
        DataSet GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount);
    }
}
