/*
 * Prepares every render: it strips plain HTML comments, stores the node record for the page's node
 * id under NodeInfo, and seeds the IndexID and NodeID template variables.
 */
using System;
using System.Linq;
using System.Text;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;

namespace Qualatec.CMS.Template
{
    internal class PageAccessForBase
    {
        #region 基础操作对象
        public static object BaseOper(StringBuilder strBuilderHtml, PageInfo oCurrentPageInfo)
        {
            TagNoteManage.RemoveNote(strBuilderHtml);

            //设置NodeInfo
            TagUtil.SavemHashtable("NodeInfo", PageAccess.m_IDAL.GetNodeInfo(false, oCurrentPageInfo.NodeIdOut.ToString(), false, ""), oCurrentPageInfo);

            // Each variable is added only when absent, so a value placed in TemplateVars before
            // the render is kept.
            if (!oCurrentPageInfo.TemplateVars.Keys.Contains("IndexID"))
            {
                oCurrentPageInfo.TemplateVars.Add("IndexID", oCurrentPageInfo.ContentIdOut.ToString());
            }
            if (!oCurrentPageInfo.TemplateVars.Keys.Contains("NodeID"))
            {
                oCurrentPageInfo.TemplateVars.Add("NodeID", oCurrentPageInfo.NodeIdOut.ToString());
            }

            return strBuilderHtml;
        }


        #endregion 基础操作对象
    }
}
