/*
 * Business layer for comment (recom) records. List, paging and count queries forward to the
 * IRecomDAL made in the constructor. The two static methods handle each node's comment template
 * during node publishing: NodeTemplateSave builds a TemplateRoot such as "/folder/file" from two
 * request fields and stores it through RecomTemplateManage, and NodeTemplateShow splits that value
 * back into folder and file to fill a Literal's template text. Both do nothing unless
 * SYSConfig.RecommentEnable is set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Qualatec.Base;
using Qualatec.Base.Common;
using Qualatec.CMS.Config;
using Qualatec.CMS.DALFactory;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.Business
{
    /// <summary>
    /// 评论管理类（业务层)
    /// </summary>
    public class RecomManage
    {
        IRecomDAL Idal; //接口对象

        /// <summary>
        /// 构造函数
        /// </summary>
        public RecomManage()
        {
            Idal = DataAccess.CreateRecomDAL();
        }

        #region 增加、删除、修改操作 
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="info">信息类</param>
        /// <returns>操作状态</returns>
        public EnumSubmitResult Save(RecomInfo info)
        {
            return Idal.Save(info);
        }

        /// <summary>
        /// 根据ID获取信息
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public RecomInfo GetInfoById(int id)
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
        public List<RecomInfo> GetListByCondition(int topn, string condition, string orderby)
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
        public List<RecomInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount)
        {
            return Idal.GetListByPager(pageNumber, pageSize, condition, orderby, out recordCount);
        }



        /// <summary>
        /// 获得评论
        /// </summary>
        /// <param name="NodeID"></param>
        /// <param name="intPageNum"></param>
        /// <param name="intPageSize"></param>
        /// <param name="intRecount"></param>
        /// <returns></returns>
        public DataTable GetRecommentDT(int NodeID, int intPageNum, int intPageSize, out int intRecount)
        {
            return Idal.GetRecommentDT(NodeID, intPageNum, intPageSize, out intRecount);
        }

        /// <summary>
        /// These overloads add a content id and a time range, and then a node-id condition string
        /// built by the caller; all of them go to the DAL unchanged.
        /// </summary>
        public DataTable GetRecommentDT(int NodeID, int intPageNum, int intPageSize, out int intRecount, int intContentID, DateTime timeStart, DateTime timeEnd)
        {
            return Idal.GetRecommentDT(NodeID, intPageNum, intPageSize, out intRecount, intContentID, timeStart, timeEnd);

        }

        public DataTable GetRecommentDT(int NodeID, int intPageNum, int intPageSize, out int intRecount, int intContentID, DateTime timeStart, DateTime timeEnd, string strSQLNodeIDsCondation)
        {
            return Idal.GetRecommentDT(NodeID, intPageNum, intPageSize, out intRecount, intContentID, timeStart, timeEnd, strSQLNodeIDsCondation);

        }


        public  int GetContentRecCount(int intIndexid)
        {
            return Idal.GetContentRecCount(intIndexid);
        }


        public int GetNodeRecCount(int intNodeid) 
        {
            return Idal.GetNodeRecCount(intNodeid);
        }
        #endregion

        #region 评论管理
        /// <summary>
        /// 栏目发布时获取评论模板
        /// </summary>
        /// <param name="ltTemplate"></param>
        /// <param name="intNodeid"></param>
        public static void NodeTemplateShow(System.Web.UI.WebControls.Literal ltTemplate, int intNodeid)
        {
            // The Literal's current text is used as a format template and cleared first, so the
            // Literal ends up empty when comments are disabled.
            string strTmp = ltTemplate.Text;
            ltTemplate.Text = "";
            //是否启用评论
            if (SYSConfig.RecommentEnable )
            {
                //模板夹           
                string strMB = string.Empty;
                //模板文件
                string strFilename = string.Empty;
                //模板对象
                RecomTemplateInfo oTemplateInfo = new RecomTemplateInfo();
                // The template record is looked up with the node id as its key, the same key
                // NodeTemplateSave uses; if no record exists, the folder and file stay empty.
                oTemplateInfo = new RecomTemplateManage().GetInfoById(intNodeid);
                if (oTemplateInfo != null)
                {
                    string strTemplate = oTemplateInfo.TemplateRoot.Trim();
                    // A leading slash is dropped and the value is split at the first remaining
                    // slash: "/tpl/recom.html" gives folder "tpl" and file "/recom.html", with the
                    // slash kept on the file part. A value with no further slash leaves both parts
                    // empty.
                    if (strTemplate.StartsWith("/"))
                        strTemplate = strTemplate.Remove(0, 1);
                    if (strTemplate.Contains("/"))
                    {
                        strMB = strTemplate.Substring(0, strTemplate.IndexOf("/"));
                        strFilename = strTemplate.Substring(strTemplate.IndexOf("/"));
                    }
                }

                // {0} and {1} in the template receive a label and the field name Recomment, then
                // $value1$ and $value2$ receive the file and the folder; the Literal text must be
                // a valid format string, or string.Format throws.
                ltTemplate.Text = string.Format(strTmp, "评论模板", "Recomment").Replace("$value1$", strFilename).Replace("$value2$", strMB);
            }
        }

        /// <summary>
        /// 栏目发布时保存评论模板
        /// </summary>
        public static void NodeTemplateSave(int intNodeid)
        {
            //是否启用评论
            if (SYSConfig.RecommentEnable)
            {
                //模板文件名称
                string strFilename = RequestHelper.RequestString("Recomment").Trim();
                //模板夹以及文件名
                string strMB = RequestHelper.RequestString("RecommentRoot").Trim();
                // The folder comes from the RecommentRoot field and the file name from Recomment;
                // nothing is saved unless TypeHelper.IsEmpty reports neither as empty.
                if (!TypeHelper.IsEmpty(strFilename) && !TypeHelper.IsEmpty(strMB))
                {
                    RecomTemplateManage mRecomTemplateManage = new RecomTemplateManage();
                    RecomTemplateInfo oTemplateInfo = mRecomTemplateManage.GetInfoById(intNodeid);
                    // A node without a template gets a new record with AddTime set to now; an
                    // existing record keeps its AddTime and only UpdateTime changes.
                    if (oTemplateInfo == null)
                    {
                        oTemplateInfo = new RecomTemplateInfo();
                        oTemplateInfo.AddTime = System.DateTime.Now;
                    }

                    oTemplateInfo.NodeId = intNodeid;
                    oTemplateInfo.UpdateTime = System.DateTime.Now;
                    // A leading slash is added where missing, one trailing slash is removed from
                    // the folder, and a slash is put before the file if it lacks one: folder
                    // "tpl/" and file "recom.html" give "/tpl/recom.html", the form
                    // NodeTemplateShow splits.
                    oTemplateInfo.TemplateRoot = (strMB.StartsWith("/") ? "" : "/") + (strMB.EndsWith("/") ? strMB.Remove(strMB.Length - 1) : strMB)
                                                + (strFilename.StartsWith("/") ? strFilename : "/" + strFilename);
                    mRecomTemplateManage.Save(oTemplateInfo);
                }
            }
        }


        #endregion

    }

}
