/*
 * Business-layer access to ContentWorkFlowInfo records. Each method forwards to the
 * IContentWorkFlowDAL object made by the constructor and returns its result unchanged. Deleting by
 * one id is done by turning the id into text and reusing the comma-separated delete. The list
 * methods leave the condition and order text to the caller.
 */
using System.Collections.Generic;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.Business
{
    public class ContentWorkFlowManage
    {
        /// <summary>
        /// Obtained once from DataAccess in the constructor and kept for the life of the instance.
        /// </summary>
        private Qualatec.CMS.DALFactory.IContentWorkFlowDAL Idal;
        public ContentWorkFlowManage()
        {
            Idal = Qualatec.CMS.DALFactory.DataAccess.CreateContentWorkFlowDAL();
        }       

        #region 添加/编辑
        /// <summary>
        /// 添加/编辑
        /// </summary>
        /// <param name="info">对象</param>
        /// <returns>执行结果</returns>
        public Qualatec.Base.EnumSubmitResult Save(ContentWorkFlowInfo info)
        {
            // Returns the DAL's EnumSubmitResult without interpreting it. Nothing about info is
            // checked in this layer.
            return Idal.Save(info);
        }        
        #endregion

        #region 根据ID获取对象
        /// <summary>
        /// 根据ID获取对象
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>对象</returns>
        public ContentWorkFlowInfo GetInfoById(int id)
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
            // A single id such as 15 is sent as "15" to the same bulk delete used by
            // DeleteInfoByIds.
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
        public List<ContentWorkFlowInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            // All three arguments go to the DAL untouched, so any limit or default on topn lives
            // there.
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
        public List<ContentWorkFlowInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // recordCount is an out argument filled by the DAL; this method sets nothing itself.
            return Idal.GetListByPager(pageNumber, pageSize, condition, orderby, out recordCount);
        }
        #endregion
    }
}
