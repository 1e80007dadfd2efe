/*
 * Business-layer access to NodeTypeInfo records. Every method passes its arguments to the
 * INodeTypeDAL object the constructor creates and returns that object's result. The single-id
 * delete reuses the comma-separated delete by converting the id to text. The list queries take
 * caller-built condition and order strings unchanged.
 */
using System.Collections.Generic;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.Business
{
    public class NodeTypeManage
    {
        /// <summary>
        /// Obtained once from the DataAccess factory and kept for the lifetime of the manager.
        /// </summary>
        private Qualatec.CMS.DALFactory.INodeTypeDAL Idal;
        public NodeTypeManage()
        {
            Idal = Qualatec.CMS.DALFactory.DataAccess.CreateNodeTypeDAL();
        }       

        #region 添加/编辑
        /// <summary>
        /// 添加/编辑
        /// </summary>
        /// <param name="info">对象</param>
        /// <returns>执行结果</returns>
        public Qualatec.Base.EnumSubmitResult Save(NodeTypeInfo info)
        {
            // Returns the DAL's EnumSubmitResult without interpreting it.
            return Idal.Save(info);
        }        
        #endregion

        #region 根据ID获取对象
        /// <summary>
        /// 根据ID获取对象
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>对象</returns>
        public NodeTypeInfo GetInfoById(int id)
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
            // The id goes to the DAL as text, so 2 becomes "2", through the bulk delete.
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
        public List<NodeTypeInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            // condition and orderby reach the DAL as given, and topn is not adjusted here.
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
        public List<NodeTypeInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // recordCount is set by the DAL through the out parameter.
            return Idal.GetListByPager(pageNumber, pageSize, condition, orderby, out recordCount);
        }
        #endregion
    }
}
