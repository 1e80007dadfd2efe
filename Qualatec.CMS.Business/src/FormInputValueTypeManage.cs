/*
 * Business-layer access to FormInputValueTypeInfo records. Every method forwards to the
 * IFormInputValueTypeDAL object the constructor creates and returns its result unchanged. The
 * single-id delete converts the id to text and goes through the comma-separated delete. The
 * condition and order arguments of the list methods are passed on as given.
 */
using System.Collections.Generic;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.Business
{
    public class FormInputValueTypeManage
    {
        /// <summary>
        /// Assigned only in the constructor from DataAccess and shared by all methods of one
        /// instance.
        /// </summary>
        private Qualatec.CMS.DALFactory.IFormInputValueTypeDAL Idal;
        public FormInputValueTypeManage()
        {
            Idal = Qualatec.CMS.DALFactory.DataAccess.CreateFormInputValueTypeDAL();
        }

        #region 添加/编辑
        /// <summary>
        /// 添加/编辑
        /// </summary>
        /// <param name="info">对象</param>
        /// <returns>执行结果</returns>
        public Qualatec.Base.EnumSubmitResult Save(FormInputValueTypeInfo info)
        {
            // The DAL's EnumSubmitResult is returned directly. No fields of info are checked in
            // this class.
            return Idal.Save(info);
        }        
        #endregion

        #region 根据ID获取对象
        /// <summary>
        /// 根据ID获取对象
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>对象</returns>
        public FormInputValueTypeInfo GetInfoById(int id)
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
            // The id is turned into text, so 4 becomes "4", so that deletion shares the bulk DAL
            // method.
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
        public List<FormInputValueTypeInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            // topn, condition and orderby reach the DAL exactly as passed, with no defaults added
            // here.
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
        public List<FormInputValueTypeInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // recordCount is filled by the DAL through the out parameter.
            return Idal.GetListByPager(pageNumber, pageSize, condition, orderby, out recordCount);
        }
        #endregion
    }
}
