/*
 * Business-layer access to the CMS's own TimeZoneInfo records. Every method forwards to the
 * ITimeZoneDAL object created in the constructor and returns its result unchanged, and the
 * single-id delete reuses the comma-separated delete. The model type is always written fully
 * qualified because, with both System and Qualatec.CMS.Model imported, the short name TimeZoneInfo
 * would be ambiguous with System.TimeZoneInfo.
 */
using System;
using System.Collections.Generic;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.Business
{
    public class TimeZoneManage
    {
        /// <summary>
        /// Set once by the constructor from DataAccess and used by every method of the instance.
        /// </summary>
        private Qualatec.CMS.DALFactory.ITimeZoneDAL Idal;
        public TimeZoneManage()
        {
            Idal = Qualatec.CMS.DALFactory.DataAccess.CreateTimeZoneDAL();
        }       

        #region 添加/编辑
        /// <summary>
        /// 添加/编辑
        /// </summary>
        /// <param name="info">对象</param>
        /// <returns>执行结果</returns>
        public Qualatec.Base.EnumSubmitResult Save(Qualatec.CMS.Model.TimeZoneInfo info)
        {
            // The DAL's EnumSubmitResult is returned unchanged, with no checks on info here.
            return Idal.Save(info);
        }        
        #endregion

        #region 根据ID获取对象
        /// <summary>
        /// 根据ID获取对象
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>对象</returns>
        public Qualatec.CMS.Model.TimeZoneInfo GetInfoById(int id)
        {
            return Idal.GetInfoById(id);
        }
        #endregion

        #region 根据ID删除对象
        /// <summary>
        /// 根据ID删除对象
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>成功状态</returns>
        public Qualatec.Base.EnumSubmitResult DeleteInfoById(int id)
        {
            // The id is converted to text, so 6 becomes "6", for the shared bulk delete.
            return Idal.DeleteInfoByIds(id.ToString());
        }
        #endregion

        #region 根据多个ID删除对象（ids用半角逗号隔开）
        /// <summary>
        /// 根据多个ID删除对象（ids用半角逗号隔开）
        /// </summary>
        /// <param name="ids">ID多个ID用半角逗号隔开</param>
        /// <returns>成功状态</returns>
        public Qualatec.Base.EnumSubmitResult DeleteInfoByIds(string ids)
        {
            return Idal.DeleteInfoByIds(ids);
        }
        #endregion

        #region 根据条件获取列表
        /// <summary>
        /// 根据条件获取列表
        /// </summary>
        /// <param name="topn">前N条</param>
        /// <param name="condition">条件</param>
        /// <param name="orderby">排序</param>
        /// <returns>列表</returns>
        public List<Qualatec.CMS.Model.TimeZoneInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            // Arguments reach the DAL untouched, so how topn and an empty condition behave is
            // decided there.
            return Idal.GetListByCondition(topn, condition, orderby);
        }
        #endregion

        #region 根据条件获取列表(带分页)
        /// <summary>
        /// 根据条件获取列表(带分页)
        /// </summary> 
        /// <param name="pageNumber">当前页码</param> 
        /// <param name="pageSize">每页数量</param> 
        /// <param name="condition">条件</param>
        /// <param name="orderby">排序</param>
        /// <param name="recordCount">总记录数</param> 
        /// <returns>列表</returns>
        public List<Qualatec.CMS.Model.TimeZoneInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // recordCount is set by the DAL through the out parameter.
            return Idal.GetListByPager(pageNumber, pageSize, condition, orderby, out recordCount);
        }
        #endregion
    }
}
