/*
 * Business wrapper for recommendation templates. Each method forwards to an IRecomTemplateDAL
 * created per instance by the factory, and batch-delete id lists are first normalised by ToIdList
 * so only parsed integers reach the data layer.
 */
using System.Collections.Generic;
using Qualatec.CMS.DALFactory;
using Qualatec.CMS.Model;
using Qualatec.Base.Common;
using Qualatec.Base;

namespace Qualatec.CMS.Business
{
    /// <summary>
    /// 文章推荐模本管理类
    /// </summary>
    public class RecomTemplateManage
    {
        /// <summary>
        /// Created in the constructor and used by every method; instances do not share it.
        /// </summary>
        private IRecomTemplateDAL Idal;
        public RecomTemplateManage()
        {
            Idal = Qualatec.CMS.DALFactory.DataAccess.CreateRecomTemplateDAL();
        }

         /// <summary>
        /// 推荐模本保存
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public EnumSubmitResult Save(RecomTemplateInfo info)
        {
            return Idal.Save(info);
        }


        /// <summary>
        /// 推荐模本获取信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public RecomTemplateInfo GetInfoById(int id)
        {
            return Idal.GetInfoById(id);
        }


        /// <summary>
        /// 推荐模本按id删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            // A single int needs no cleaning, so its string form goes straight to the batch
            // delete.
            return Idal.DeleteInfoByIds(id.ToString());
        }


        /// <summary>
        /// 推荐模本批量删除
        /// </summary>
        /// <param name="ids">用逗号分隔</param>
        /// <returns></returns>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            return Idal.DeleteInfoByIds(ToIdList(ids));
        }

        /// <summary>
        /// Each comma-separated piece is trimmed and kept only if it parses as an int, so "2, b
        /// ,10" becomes "2,10". Null, or no valid piece, gives "0", so the DAL never gets an empty
        /// list.
        /// </summary>
        private static string ToIdList(string ids)
        {
            List<string> lstIds = new List<string>();
            foreach (string strId in (ids ?? "").Split(','))
            {
                int intId;
                if (int.TryParse(strId.Trim(), out intId))
                    lstIds.Add(intId.ToString());
            }
            return lstIds.Count > 0 ? string.Join(",", lstIds.ToArray()) : "0";
        }


        /// <summary>
        /// 取得推荐模本列表
        /// </summary>
        /// <param name="topn">条数,全部为0</param>
        /// <param name="condition">查询条件</param>
        /// <param name="orderby">排序字段</param>
        /// <returns></returns>
        public List<RecomTemplateInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            return Idal.GetListByCondition(topn, condition, orderby);
        }

        /// <summary>
        /// 取得推荐模本列表
        /// </summary>
        /// <param name="pageNumber">当前的页码</param>
        /// <param name="pageSize">每一个行数</param>
        /// <param name="condition">查询条件</param>
        /// <param name="orderby">排序字段</param>
        /// <param name="recordCount">返回的总记录数</param>
        /// <returns></returns>
        public List<RecomTemplateInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            return Idal.GetListByPager(pageNumber, pageSize, condition, orderby, out recordCount);
        }

    }
}
