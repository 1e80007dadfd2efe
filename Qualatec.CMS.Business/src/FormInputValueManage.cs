/*
 * Business-layer access to FormInputValueInfo records. Most methods forward to the
 * IFormInputValueDAL object created in the constructor, including the leveled tree query.
 * GetValueNameByIDs adds logic on top of GetListByCondition: it cleans a comma-separated id list,
 * looks up those rows, and joins their names into one display string.
 */
using System;
using System.Collections.Generic;
using Qualatec.CMS.Model;
using Qualatec.CMS.DALFactory;

namespace Qualatec.CMS.Business
{
    public class FormInputValueManage
    {
        /// <summary>
        /// Created once through the DataAccess factory. Every query here, including
        /// GetValueNameByIDs through GetListByCondition, uses it.
        /// </summary>
        private IFormInputValueDAL Idal;
        public FormInputValueManage()
        {
            Idal = DataAccess.CreateFormInputValueDAL();
        }

        #region 添加/编辑
        /// <summary>
        /// 添加/编辑
        /// </summary>
        /// <param name="info">对象</param>
        /// <returns>执行结果</returns>
        public Qualatec.Base.EnumSubmitResult Save(FormInputValueInfo info)
        {
            return Idal.Save(info);
        }        
        #endregion

        #region 根据ID获取对象
        /// <summary>
        /// 根据ID获取对象
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>对象</returns>
        public FormInputValueInfo GetInfoById(int id)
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
            // The int is sent as its text form, so 9 becomes "9", through the comma-list delete.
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
        public List<FormInputValueInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            // GetValueNameByIDs calls this with topn 0, its own IN condition and an ascending id
            // order.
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
        public List<FormInputValueInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // recordCount is an out value set by the DAL.
            return Idal.GetListByPager(pageNumber, pageSize, condition, orderby, out recordCount);
        }
        #endregion

        #region 获取树列表信息
        /// <summary>
        /// 根据条件获取树形列表Info(带层级)
        /// </summary>
        /// <param name="FormInputValueTypeId">类型Id</param>
        /// <param name="ParentId">父Id</param>
        /// <param name="level">层次</param>
        /// <param name="Condation">Where条件</param>
        /// <returns>List<FormInputValueInfoWithLevel></returns>
        public List<FormInputValueInfoWithLevel> GetFormInputValueListTree(int FormInputValueTypeId, int ParentId, int level, string Condation)
        {
            // Passes the type id, the parent id, the starting level and the extra condition
            // straight to the DAL, which builds the leveled list. No filtering is done here.
            return Idal.GetFormInputValueListTree(FormInputValueTypeId, ParentId, level, Condation);
        }
        #endregion

        #region 返回ID对应的值的名称的名称列表
        /// <summary>
        /// 返回ID对应的值的名称的名称列表
        /// </summary>
        /// <param name="IDs"></param>
        /// <returns></returns>
        public string GetValueNameByIDs(string IDs)
        {
            // Each comma-separated piece is trimmed and kept only if it parses as an int. It is
            // stored in canonical int form, so " 3, x,007" yields "3" and "7". A null IDs throws
            // at Split.
            List<string> oIdList = new List<string>();
            foreach (string strId in IDs.Split(','))
            {
                int intId;
                if (int.TryParse(strId.Trim(), out intId)) oIdList.Add(intId.ToString());
            }
            // If no piece is numeric, the method returns an empty string without querying.
            if (oIdList.Count == 0) return "";
            IDs = string.Join(",", oIdList.ToArray());
            // The rebuilt list, for example "3,7", goes into an IN clause. Rows are ordered by
            // ascending FormInputValueId, so names follow id order, not input order.
            List<FormInputValueInfo> oList = this.GetListByCondition(0, "  AND FormInputValueId IN(" + IDs + ") ", " FormInputValueId ASC ");
            string strValueName = "";
            foreach (FormInputValueInfo info in oList)
            {
                // Each name is followed by two spaces, so a non-empty result ends with a trailing
                // separator. Ids with no matching row add nothing.
                strValueName = strValueName + info.Name + "  ";
            }
            return strValueName;
        }
        #endregion
    }
}
