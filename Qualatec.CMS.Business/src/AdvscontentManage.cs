/*
 * Manages advertisement content records and the static JS files built from them. Data methods pass
 * straight to the IAdvscontentDAL created in the constructor. The file methods read the
 * Advertisement setting group from SYSConfig, build a path of the form folder/PageName.js, and
 * either write the record's Detial there or remove the file, depending on ShowModel. Before Detial
 * is written, UpdateAfterSave fills in the skip URL token and UpdateIMGUrl rewrites image URLs;
 * both change only the in-memory object unless UpdateAfterSave is told to save. Deletion removes
 * the JS file first, because the file name comes from the record that is about to be deleted.
 */
using System;
using System.Collections.Generic;
using Qualatec.Base;
using Qualatec.CMS.Common;
using Qualatec.CMS.Config;
using Qualatec.CMS.DALFactory;
using Qualatec.CMS.Model;
using Qualatec.CMS.Plugin;

namespace Qualatec.CMS.Business
{
    /// <summary>
    /// 内容管理类（业务层)
    /// </summary>
    public class AdvscontentManage
    {
        IAdvscontentDAL Idal; //接口对象

        /// <summary>
        /// 构造函数
        /// </summary>
        public AdvscontentManage()
        {
            Idal = DataAccess.CreateadvscontentDAL();
        }

        #region 增加、删除、修改操作 
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="info">信息类</param>
        /// <returns>操作状态</returns>
        public EnumSubmitResult Save(AdvscontentInfo info)
        {
            return Idal.Save(info);
        }

        /// <summary>
        /// 根据ID获取信息
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public AdvscontentInfo GetInfoById(int id)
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
            #region 删除文件操作
            string strMatchFuncName = "Advertisement";   //匹配的参数名称
            string strMatchGroudName = "Advertisement";  //匹配的参数分组名称
            // The record is read before the delete so its PageName is still available for the file
            // path; an unknown id skips the file step and still calls the DAL delete.
            AdvscontentInfo mAdvscontentInfo = GetInfoById(id);
            if (mAdvscontentInfo != null)
            {
                if (mAdvscontentInfo.ShowModel == 0)
                {
                    // Any exception from the setting lookup or the file delete is caught and
                    // dropped, so the database delete below runs even when the file cannot be
                    // removed.
                    try
                    {
                        // The fourth entry of the Advertisement setting list is the folder prefix,
                        // and a slash is added only when it is missing: "/js/adv" with page "home"
                        // gives "/js/adv/home.js", and "/js/adv/" gives the same path.
                        string strFolder = SYSConfig.GetVarValue(strMatchGroudName, strMatchFuncName)[3].ToString();
                        string strPath = "";
                        if (strFolder.EndsWith("/"))
                        {
                            strPath = strFolder + mAdvscontentInfo.PageName + ".js";
                        }
                        else
                        {
                            strPath = strFolder + "/" + mAdvscontentInfo.PageName + ".js";
                        }
                        if (mAdvscontentInfo.ShowModel == 0)
                        {
                            FileUtil.DeleteFile(strPath, false, "");
                        }
                    }
                    catch
                    {
                    }
                }
            }
            #endregion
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
        public List<AdvscontentInfo> GetListByCondition(int topn, string condition, string orderby)
        {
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
        public List<AdvscontentInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            return Idal.GetListByPager(pageNumber, pageSize, condition, orderby, out recordCount);
           
        }
        #endregion

        #region 其它操作
        /// <summary>
        /// 取最大编号
        /// </summary>
        /// <returns></returns> 
        public int GetMaxId()
        {
            return Idal.GetMaxId();
        }

        /// <summary>
        /// 根据页面名称取信息
        /// </summary>
        /// <returns></returns> 
        public AdvscontentInfo GetInfoByPageName(string pageName)
        {
            // Single quotes are stripped before the lookup, so "o'brien" is searched as "obrien".
            if (pageName.Contains("'"))
            {
                pageName = pageName.Replace("'", "");
            }
            return Idal.GetInfoByPageName(pageName);
        }
        /// <summary>
        /// 取过期或无效的内容
        /// </summary>
        /// <returns></returns> 
        public List<AdvscontentInfo> GetNotValidList()
        {
            // Reads all rows (topn 0, no ordering) whose MaturityTime is earlier than the database
            // server's current time or whose IsValid is 'false'; the filter text starts with "and"
            // and goes to the DAL unchanged.
            return Idal.GetListByCondition(0, " and  (  MaturityTime < getdate()  or IsValid='false' ) ","");
        }

        /// <summary>
        /// 取有效内容 并已经生成JS 文件
        /// </summary>
        /// <returns></returns> 
        public List<AdvscontentInfo> GetValidAndStaticList()
        {
            // Selects unexpired rows with IsValid 'true' and ShowModel 0, which are the rows for
            // which UpdateJSFile writes a file rather than deleting one.
            return Idal.GetListByCondition(0, " and MaturityTime >= getdate()  and IsValid='true'  and ShowModel=0  ", "");
        }
        #endregion

        #region 格式化
        /// <summary>
        /// Rebuilds one record's JS file from the database. The skip token and image URLs are
        /// rewritten on the loaded copy only (blnSave is false), before the write, because the file
        /// content is that Detial string. An unknown id does nothing.
        /// </summary>
        public void UpdateJSFile(int intId)
        {
            AdvscontentInfo mAdvscontentInfo = GetInfoById(intId);
            if (mAdvscontentInfo == null)
                return;
            UpdateAfterSave(mAdvscontentInfo, false);
            UpdateIMGUrl(mAdvscontentInfo);
            
            string strMatchFuncName = "Advertisement";   //匹配的参数名称
            string strMatchGroudName = "Advertisement";  //匹配的参数分组名称

            string strFolder = SYSConfig.GetVarValue(strMatchGroudName, strMatchFuncName)[3].ToString();
            string strPath = "";
            if (strFolder.EndsWith("/"))
            {
                strPath = strFolder + mAdvscontentInfo.PageName + ".js";
            }
            else
            {
                strPath = strFolder + "/" + mAdvscontentInfo.PageName + ".js";
            }

            // With ShowModel 0 the file is written; with any other value the file at the same path
            // is deleted, so changing ShowModel away from 0 and calling this again removes the
            // file.
            if (mAdvscontentInfo.ShowModel == 0)
            {
                JsUtil.WriteJSFile(mAdvscontentInfo.Detial, Util.GetMapPath(strPath));
            }
            else
            {
                FileUtil.DelFile(Util.GetMapPath(strPath));
            }
        }

        /// <summary>
        /// Runs the same write-or-delete step for an object the caller already holds. Only image
        /// URLs are rewritten here and the skip token is not replaced, so a caller that needs it
        /// must call UpdateAfterSave first. A null argument does nothing, and Detial is changed in
        /// place.
        /// </summary>
        public void UpdateJSFile(AdvscontentInfo mAdvscontentInfo)
        {
            if (mAdvscontentInfo==null)
                return;

            string strMatchFuncName = "Advertisement";   //匹配的参数名称
            string strMatchGroudName = "Advertisement";  //匹配的参数分组名称

            string strFolder = SYSConfig.GetVarValue(strMatchGroudName, strMatchFuncName)[3].ToString();
            string strPath = "";
            if (strFolder.EndsWith("/"))
            {
                strPath = strFolder + mAdvscontentInfo.PageName + ".js";
            }
            else
            {
                strPath = strFolder + "/" + mAdvscontentInfo.PageName + ".js";
            }

            // 插入图片（修正信息完整路径）

            UpdateIMGUrl(mAdvscontentInfo);

            // 生成结构化文件
            if (mAdvscontentInfo.ShowModel == 0)
            {
                JsUtil.WriteJSFile(mAdvscontentInfo.Detial, Util.GetMapPath(strPath));
            }
            else
            {
                FileUtil.DelFile(Util.GetMapPath(strPath));
            }
        }
        /// <summary>
        /// Removes only a record's JS file and leaves the row in place. Errors are swallowed as in
        /// DeleteInfoById, and nothing is done for an unknown id or a ShowModel other than 0.
        /// </summary>
        public void DeleteJSFile(int id)
        {
            #region 删除文件操作
            string strMatchFuncName = "Advertisement";   //匹配的参数名称
            string strMatchGroudName = "Advertisement";  //匹配的参数分组名称
            AdvscontentInfo mAdvscontentInfo = GetInfoById(id);
            if (mAdvscontentInfo != null)
            {
                if (mAdvscontentInfo.ShowModel == 0)
                {
                    try
                    {
                        string strFolder = SYSConfig.GetVarValue(strMatchGroudName, strMatchFuncName)[3].ToString();
                        string strPath = "";
                        if (strFolder.EndsWith("/"))
                        {
                            strPath = strFolder + mAdvscontentInfo.PageName + ".js";
                        }
                        else
                        {
                            strPath = strFolder + "/" + mAdvscontentInfo.PageName + ".js";
                        }
                        if (mAdvscontentInfo.ShowModel == 0)
                        {
                            FileUtil.DeleteFile(strPath, false, "");
                        }
                    }
                    catch
                    {
                    }
                }
            }
      
            #endregion
          
        }


        #endregion


        #region 自动更新
        /// <summary>
        /// 保存执行
        /// </summary>
        /// <param name="oAdvscontentInfo"></param>
        public void UpdateAfterSave(AdvscontentInfo oAdvscontentInfo ,bool blnSave)
        {
            // The eighth entry of the Advertisement setting list, trimmed, is the URL that the
            // token is replaced with.
            string strSkipUrl = SYSConfig.GetVarValue("Advertisement", "Advertisement")[7].ToString().Trim();
                
            // The separator depends on whether the URL already has a "?": with AdID 5, "go.aspx"
            // gives "go.aspx?id=5" and "go.aspx?a=1" gives "go.aspx?a=1&id=5". Every occurrence of
            // the token is replaced.
            oAdvscontentInfo.Detial = oAdvscontentInfo.Detial.Replace("[$AdvertisementSkip]",strSkipUrl+ (strSkipUrl.Contains("?") ? "&" : "?") + "id=" + oAdvscontentInfo.AdID.ToString());

            // With blnSave the rewritten Detial is stored without the token, so later calls find
            // nothing to replace; the Save result is discarded.
            if (blnSave)//保存
                Save(oAdvscontentInfo); 

        }

        /// <summary>
        /// 插入IMG路径前缀
        /// </summary>
        /// <param name="oAdvscontentInfo"></param>
        public void UpdateIMGUrl(AdvscontentInfo oAdvscontentInfo)
        {
            // The ninth and seventh setting entries are resolved through PSNManage into a URL and
            // a path. CommonRegex.UrlAddForCkfinder uses them to rewrite Detial by reference, and
            // the result is assigned back to the object but not saved.
            string strFlashUrl = SYSConfig.GetVarValue("Advertisement", "Advertisement")[8].ToString().Trim();
            string strAssetID = SYSConfig.GetVarValue("Advertisement", "Advertisement")[6].ToString().Trim();
            PSNManage psnM = new PSNManage();

            string strASSImgURL = psnM.GetPSNURLByPSNUrl(strFlashUrl);
            string strASSImgPath = psnM.GetPSNPathByPSN(strAssetID);

            string strDetails = oAdvscontentInfo.Detial;
            CommonRegex.UrlAddForCkfinder(strASSImgURL, strASSImgPath, ref strDetails);

            oAdvscontentInfo.Detial = strDetails;
        }
        #endregion
    }
}
