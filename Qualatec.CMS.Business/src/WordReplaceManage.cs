using System.Collections.Generic;
using Qualatec.Base;
using Qualatec.CMS.DALFactory;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.Business
{
    /// <summary>
    /// 词语替换管理类（业务层)
    /// </summary>
    public class WordReplaceManage
    {
        /// <summary>
        /// All persistence goes through this instance, which is created once per WordReplaceManage
        /// object.
        /// </summary>
        IWordReplaceDAL Idal; //接口对象

        /// <summary>
        /// 构造函数
        /// </summary>
        public WordReplaceManage()
        {
            Idal = DataAccess.CreateWordReplaceDAL();
        }

        #region 增加、删除、修改操作 
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="info">信息类</param>
        /// <returns>操作状态</returns>
        public EnumSubmitResult Save(WordReplaceInfo info)
        {
            return Idal.Save(info);
        }

        /// <summary>
        /// 根据ID获取信息
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public WordReplaceInfo GetInfoById(int id)
        {
            return Idal.GetInfoById(id);
        }
        /// <summary>
        /// 删除信息
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>操作状态</returns>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            // Single delete reuses the multi-id path with a one-item list, e.g. 6 becomes "6".
            return Idal.DeleteInfoByIds(id.ToString());
        }

        /// <summary>
        /// 删除多个信息
        /// </summary>
        /// <param name="ids">编号，多个用半角逗号隔开</param>
        /// <returns>操作状态</returns>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            return Idal.DeleteInfoByIds(ids);
        }

        #endregion

        #region 取集合的操作
        /// <summary>
        /// 根据参数条件获取集合
        /// </summary>
        /// <param name="topn">取记录数量</param>
        /// <param name="condition">条件</param>
        /// <param name="orderby">排序</param>
        /// <returns>集合</returns>
        public List<WordReplaceInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            // The condition and order strings go to the data layer unchanged, and no filtering
            // happens in this class.
            return Idal.GetListByCondition(topn, condition, orderby);
        }


        /// <summary>
        /// 根据参数条件分页获取集合
        /// </summary>
        /// <param name="pageNumber">当前页码</param>
        /// <param name="pageSize">每页记录数</param>
        /// <param name="condition">条件</param>
        /// <param name="orderby">排序</param>
        /// <param name="recordCount">总数</param>
        /// <returns>集合</returns>
        public List<WordReplaceInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // recordCount receives the total number of matching rows, not only those on the
            // returned page.
            return Idal.GetListByPager(pageNumber, pageSize, condition, orderby, out recordCount);
        }
        #endregion
    }
}
