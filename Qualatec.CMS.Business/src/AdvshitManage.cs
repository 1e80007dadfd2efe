/*
 * Business-layer access to AdvshitInfo records. Most methods forward straight to the IAdvshitDAL
 * object made in the constructor. GetListByAdID is the only one with logic: it turns an ad id, an
 * optional time window and an optional IP address into an " AND ..." condition string, then runs
 * that condition through GetListByPager. A single-id delete reuses the comma-separated delete
 * path.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.Business
{
    public class AdvshitManage
    {
        /// <summary>
        /// Assigned once by the constructor from the factory. Every method below except
        /// GetListByAdID's early exits reaches the database through it.
        /// </summary>
        private Qualatec.CMS.DALFactory.IAdvshitDAL Idal;
        public AdvshitManage()
        {
            Idal = Qualatec.CMS.DALFactory.DataAccess.CreateadvshitDAL();
        }       

        #region 添加/编辑
        /// <summary>
        /// 添加/编辑
        /// </summary>
        /// <param name="info">对象</param>
        /// <returns>执行结果</returns>
        public Qualatec.Base.EnumSubmitResult Save(AdvshitInfo info)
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
        public AdvshitInfo GetInfoById(int id)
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
            // The int is turned into a one-item id list, for example 7 becomes "7", so that
            // DeleteInfoByIds does the work.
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
        public List<AdvshitInfo> GetListByCondition(int topn, string condition, string orderby)
        {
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
        public List<AdvshitInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            // Also the end point of GetListByAdID, which passes its built condition and an empty
            // orderby here.
            return Idal.GetListByPager(pageNumber, pageSize, condition, orderby, out recordCount);
        }
        #endregion

        #region 根据参数获取列表(带分页)
        /// <summary>
        /// 根据参数获取列表(带分页)
        /// </summary> 
        /// <param name="adID"></param> 
        /// <param name="beginTime"></param> 
        /// <param name="endTime"></param> 
        /// <param name="IP"></param> 
        /// <param name="pageNumber">当前页码</param> 
        /// <param name="pageSize">每页数量</param> 
        /// <param name="recordCount">总记录数</param> 
        /// <returns>列表</returns>
        public List<AdvshitInfo> GetListByAdID(int adID, DateTime beginTime, DateTime endTime, string IP, int pageNumber, int pageSize, out int recordCount)
        {
            // condition collects fragments that each begin with " AND". orderby is never changed,
            // so an empty string reaches the DAL.
            string condition = "";
            string orderby = "";
            IP = IP.Replace("'", "").Trim();

            // Set first because two early returns below leave without reaching the DAL, and an out
            // parameter must be assigned on every return.
            recordCount = 0;
            // Only a positive ad id produces a query. An id of 0 or less returns null rather than
            // an empty list, with recordCount 0.
            if (adID > 0)
            {
                condition = condition + " AND AdID=" + adID;
                // GeneralData.NullDateTime marks an unset bound. Any other value is embedded in
                // its default DateTime string form, so beginTime and endTime are each optional and
                // independent of the other.
                if (beginTime != Qualatec.Base.GeneralData.NullDateTime)
                {
                    condition = condition + " AND AddTime>='" + beginTime + "'";

                }
                if (endTime != Qualatec.Base.GeneralData.NullDateTime)
                {
                    condition = condition + "   AND AddTime<='" + endTime + "'";
                }
                // A non-empty IP that does not parse as an address ends the call with an empty
                // list and recordCount 0, without running a query.
                if (IP != "")
                {
                    IPAddress address;
                    if (!IPAddress.TryParse(IP, out address))
                    {
                        return new List<AdvshitInfo>();
                    }
                    condition = condition + " AND IP='" + address.ToString() + "'";
                }
                return GetListByPager(pageNumber, pageSize, condition, orderby, out recordCount);
            }
            else
            {
                return null;
            }
        }
        #endregion
    }
}
