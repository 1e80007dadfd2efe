/*
 * Manages PSN records by wrapping the data-access object from DataAccess.CreatePSNDAL with
 * caching, a version limit, and resolution of "{PSN:n}" and "{PSN-URL:n}" tokens into physical
 * paths and URLs. Every write goes to Idal and then through RemoveCacheWhenEdit, which drops the
 * cached entries on success. Reads by id, by PSN token and by http address are cached for 600
 * under keys that begin with "PSN_". GetInfoByPSN, GetPSNPathByPSN and GetPSNURLByPSNUrl each get
 * their record through GetInfoById, so they share its cache.
 */
using System;
using Qualatec.Base;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Common;
using Qualatec.CMS.DALFactory;
using Qualatec.CMS.Model;
using Qualatec.CMS.Config;
namespace Qualatec.CMS.Business
{
    public class PSNManage
    {

        IPSNDAL Idal;

        public PSNManage()
        {
            Idal = DataAccess.CreatePSNDAL();
        }
        public int GetLimitNums(int intSelect)
        {
            return VersionLimit.GetLimitNums(intSelect, VersionLimit.PSNLimit);
        }
        public bool IsOverFlow()
        {
            if (Qualatec.CMS.Plugin.VersionLimit.PSNLimit == -1) return false;
            // A PSNLimit of -1 means no limit. Otherwise the record count from GetListByCondition
            // with topn 0 (after GetLimitNums has adjusted it) is compared against the limit.
            return GetListByCondition(0, "", "").Count >= Qualatec.CMS.Plugin.VersionLimit.PSNLimit;
        }
        public EnumSubmitResult RemoveCacheWhenEdit(EnumSubmitResult oEnumSubmitResult)
        {
            if (oEnumSubmitResult == EnumSubmitResult.Yes)
            {
                // The pattern matches keys made of "PSN_" followed by anything, which covers every
                // key this class builds, so after one successful write no read is served stale.
                Qualatec.CMS.Plugin.ICacheAccess.GetInstance().RemoveByRegexp("PSN_[\\S\\s]*");
            }
            return oEnumSubmitResult;
        }

        /// <summary>
        /// 增加或更新
        /// </summary>
        /// <param name="info">对象实例</param>
        /// <returns>操作标识</returns>
        public EnumSubmitResult Save(PSNInfo info)
        {
            while (info.Url.Trim().EndsWith("/"))
            {
                info.Url = info.Url.Trim().Remove(info.Url.Trim().Length - 1);
            }
            return RemoveCacheWhenEdit(Idal.Save(info));
        }

        /// <summary>
        /// 取得单条记录
        /// </summary>
        /// <param name="id">Id索引</param>
        /// <returns>实例对象</returns>
        public PSNInfo GetInfoById(int id)
        {
            // The id is part of the cache key, so each record is cached separately.
            return CacheHelper.GetByICache(string.Format("PSN_GetInfoById_{0}", id), 600, ICacheAccess.GetInstance(), () =>
            {

                return Idal.GetInfoById(id);
            });
        }

        /// <summary>
        /// 删除单条记录
        /// </summary>
        /// <param name="id">Id索引</param>
        /// <returns>操作标识</returns>
        public EnumSubmitResult DeleteInfoById(int id)
        {
            return RemoveCacheWhenEdit(Idal.DeleteInfoByIds(id.ToString()));
        }

        /// <summary>
        /// 批量删除记录
        /// </summary>
        /// <param name="ids">Id索引组</param>
        /// <returns>操作标识</returns>
        public EnumSubmitResult DeleteInfoByIds(string ids)
        {
            return RemoveCacheWhenEdit(Idal.DeleteInfoByIds(ids));
        }

        /// <summary>
        /// 按条件取得数据
        /// </summary>
        /// <param name="topn">记录数</param>
        /// <param name="condition">查询条件</param>
        /// <param name="orderby">排序</param>
        /// <returns>集合实例</returns>
        public List<PSNInfo> GetListByCondition(int topn, string condition, string orderby)
        {
            topn = GetLimitNums(topn);
            return Idal.GetListByCondition(topn, condition, orderby);
        }

        /// <summary>
        /// 按条件分页取得数据
        /// </summary>
        /// <param name="pageNumber">当前页</param>
        /// <param name="pageSize">每页大小</param>
        /// <param name="condition">查询条件</param>
        /// <param name="orderby">排序</param>
        /// <param name="recordCount">总记录数</param>
        /// <returns>集合实例</returns>
        public List<PSNInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            return Idal.GetListByPager(pageNumber, pageSize, condition, orderby, out recordCount);
        }
        /// <summary>
        /// 根据PSN获取PSNInfo 
        /// </summary>
        /// <param name="strPSN"></param>
        /// <returns></returns>
        public PSNInfo GetInfoByPSN(string strPSN)
        {
            return CacheHelper.GetByICache(string.Format("PSN_GetInfoByPSN_{0}", strPSN), 600, ICacheAccess.GetInstance(), () =>
            {
                // For "{PSN:3}/img" the group captures "3" and record 3 is returned. The null
                // returned when nothing matches is handed to the cache helper as the result.
                Regex regex = new Regex("\\{PSN:(\\d+)\\}", RegexOptions.IgnoreCase);
                Match match = regex.Match(strPSN);
                if (match.Success)
                {
                    int id = Convert.ToInt32(match.Groups[1].Value);

                    return GetInfoById(id);
                }
                return null;
            });
        }
        /// <summary>
        /// 根据PSN获取物理路径
        /// </summary>
        /// <param name="strPSN"></param>
        /// <returns></returns>
        public string GetPSNPathByPSN(string strPSN)
        {
            string strPathReturn = "";
            PSNInfo oPSNInfo = null;
            //取得存储池为内容索引配置的目录
            Regex regex = new Regex("\\{PSN:(\\d+)\\}", RegexOptions.IgnoreCase);

            try
            {
                Match match = regex.Match(strPSN);
                // With no match, Groups[1].Value is empty and Convert.ToInt32 throws. The catch
                // then returns the input unchanged.
                int id = Convert.ToInt32(match.Groups[1].Value);
                // Only the token is removed, so "{PSN:2}/upload" leaves "/upload" to append to
                // Root.
                strPSN = strPSN.Replace(match.Groups[0].Value, "");

                oPSNInfo = GetInfoById(id);
                if ((object)oPSNInfo != null)
                {
                    // Root "/files/" plus "/upload" gives "/files//upload", which the next line
                    // collapses to "/files/upload". If the record is null, the result stays "".
                    strPathReturn = oPSNInfo.Root + strPSN;
                    strPathReturn = strPathReturn.Replace("//", "/");
                    // Creates the directory at the mapped physical path, so callers can write into
                    // the returned path right away.
                    FileUtil.CheckPathAndCreate(Util.GetMapPath(strPathReturn), true);
                }
            }
            catch
            {
                // If the failure comes after the Replace, for example in GetInfoById or while
                // creating the directory, the string returned has already lost its token.
                return strPSN;
            }
            return strPathReturn;
        }
        /// <summary>
        /// 根据PSN-URL获取URL
        /// </summary>
        /// <param name="strPSNURL"></param>
        /// <returns></returns>
        public string GetPSNURLByPSNUrl(string strPSNURL)
        {
            string strPathReturn = "";
            PSNInfo oPSNInfo = null;
            Regex regex = new Regex("\\{PSN-URL:(\\d+)\\}", RegexOptions.IgnoreCase);
            try
            {
                Match match = regex.Match(strPSNURL);
                // Works the same way as GetPSNPathByPSN, except that the record's Url is used,
                // "//" is not collapsed, and no directory is created.
                int id = Convert.ToInt32(match.Groups[1].Value);
                oPSNInfo = GetInfoById(id);
                strPSNURL = strPSNURL.Replace(match.Groups[0].Value, "");

                if ((object)oPSNInfo != null)
                {
                    strPathReturn = oPSNInfo.Url + strPSNURL;
                }
            }
            catch
            {
                return strPSNURL;
            }
            return strPathReturn;
        }
        /// <summary>
        /// 根据节点信息获取节点的当前输出目录
        /// </summary>
        /// <param name="m_NodeInfo"></param>
        /// <returns></returns>
        public string GetPathByNodeInfo(NodeInfo m_NodeInfo)
        {
            string strPath = "";
            //用户未填失存储路径
            if (m_NodeInfo.SourcePSN != "" && m_NodeInfo.SourceUrl != "")
            {
                // The subdirectory comes from NodeManage.RootReg, which is given the node's
                // SourceRootReg and the current time.
                strPath = this.GetPSNPathByPSN(m_NodeInfo.SourcePSN) + "/" + new NodeManage().RootReg(m_NodeInfo.SourceRootReg, DateTime.Now);
            }
            else if (SYSConfig.DefaultResourcePSN != "")
            {
                strPath = this.GetPSNPathByPSN(SYSConfig.DefaultResourcePSN) + "/" + new NodeManage().RootReg(m_NodeInfo.SourceRootReg, DateTime.Now);
            }
            return strPath.Replace("//", "/");
        }
        /// <summary>
        /// 调用插件功能，直接进行数据库中路径的更新
        /// </summary>
        /// <param name="oOldPSNInfo"></param>
        /// <param name="oNewPSNInfo"></param>
        public EnumSubmitResult UpdateUrl(PSNInfo oOldPSNInfo, PSNInfo oNewPSNInfo)
        {
            // Clears the cache because the stored Url values may change.
            return RemoveCacheWhenEdit(Idal.UpdateUrl(oOldPSNInfo, oNewPSNInfo));
        }
        /// <summary>
        /// 根据http获取PSN
        /// </summary>
        /// <param name="http"></param>
        /// <returns></returns>
        public PSNInfo GetInfoByHttp(string http)
        {
            return CacheHelper.GetByICache(string.Format("PSN_GetInfoByHttp_{0}", http), 600, ICacheAccess.GetInstance(), () =>
            {
                int recordCount;
                // Single quotes are removed because the address is concatenated into the condition
                // text.
                http = http.Replace("'", "");
                List<PSNInfo> list = GetListByPager(1, 1, " and  '" + http + "' like Url+'%'", "", out recordCount);
                if (recordCount > 0)
                {
                    return list[0];
                }
                return null;
            });
        }
    }

}
