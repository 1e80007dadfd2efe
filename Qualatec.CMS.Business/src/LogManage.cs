using System.Collections.Generic;
using System.Data.SqlClient;
using Qualatec.Base;
using Qualatec.CMS.Model;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Common;
using Qualatec.CMS.DALFactory;
namespace Qualatec.CMS.Business
{
    /// <summary>
    /// 管理日志 完成对数据库的添加、编辑、删除操作
    /// </summary>
    public class LogManage
    {
        /// <summary>
        /// Data access object chosen by the factory; every log operation goes through it.
        /// </summary>
        private ILogDAL Idal;
        public LogManage()
        {
            Idal = DataAccess.CreateLogDAL();
        }
        /// <summary>
        /// 保存到数据库操作类
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public EnumSubmitResult Save(LogInfo info)
        {
            return this.Idal.Save(info);
        }
        /// <summary>
        /// 根据ID获取实体
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public LogInfo GetInfoById(int id)
        {
            return this.Idal.GetInfoById(id);
        }
        /// <summary>
        /// 根据ID删除实体
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            // An int's string form always passes as a single-id list, so no check is needed here.
            return this.Idal.DeleteInfoByIds(id.ToString());
        }
        /// <summary>
        /// 根据ID删除实体(支持多个ID集合 用‘,’号连接的一组ID )
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            // Rejects null, empty or non-digit input before it reaches the data layer, returning
            // False without a query.
            if (!IsIdList(ids))
            {
                return EnumSubmitResult.False;
            }
            return this.Idal.DeleteInfoByIds(ids);
        }
        /// <summary>
        /// 检查是否为用‘,’号连接的一组数字ID
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static bool IsIdList(string ids)
        {
            // Same rule as the file manager: digits separated by commas, with optional whitespace,
            // so "4, 9" passes and "4;9" fails.
            return !string.IsNullOrEmpty(ids) && System.Text.RegularExpressions.Regex.IsMatch(ids, @"^\s*\d+(\s*,\s*\d+)*\s*$");
        }
        /// <summary>
        /// 根据条件获取列表
        /// </summary>
        /// <param name="topn">返回的记录数</param>
        /// <param name="condition">查询条件</param>
        /// <param name="orderby">排序</param>
        /// <returns>List</returns>
        public List<LogInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            // The condition and orderby strings go to the data layer unchanged, so callers must
            // build them only from validated values.
            return this.Idal.GetListByCondition(topn, condition, orderby);
        }
        /// <summary>
        /// 根据条件获取分页
        /// </summary>
        /// <param name="pageNumber"></param>
        /// <param name="pageSize"></param>
        /// <param name="condition"></param>
        /// <param name="orderby"></param>
        /// <param name="recordCount"></param>
        /// <returns></returns>
        public List<LogInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            return this.Idal.GetListByPager(pageNumber, pageSize, condition, orderby, out recordCount);
        }
    }
}
