/*
 * Writes a document.writeln script with a comment count for a content id or a node id, after
 * checking that the request URL contains the configured RecCountPage address.
 */
using System;
using System.Collections.Generic;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;

namespace Qualatec.CMS.Web.ExtraBus
{
    public class Page_Load_RecCount : BasePage
    {
        protected override void OnInit(EventArgs e)
        {
            int intQueryIndex = Qualatec.CMS.Config.SYSConfig.RecCountPage.IndexOf("?");
            // The query string is cut from the configured address before matching, so an address
            // like /rec.aspx?id= is matched as /rec.aspx.
            string strRecCountPage = intQueryIndex >= 0 ? Qualatec.CMS.Config.SYSConfig.RecCountPage.Remove(intQueryIndex) : Qualatec.CMS.Config.SYSConfig.RecCountPage;
            string strTypeUrl = mCurrentUrl.ToLower().Contains(strRecCountPage.ToLower().Trim()) ? "RecCountPage" : "";
            if (strTypeUrl == "RecCountPage")
                Rec_GetRecCount();
            else
                Base_Config.NotFound(this.Page, "CMS后台配置的页面地址和访问的页面不一致(评论)");
        }

        /// <summary>
        /// 获取评论数
        /// </summary>
        public void Rec_GetRecCount()
        {
            Response.Clear();
            Response.ClearHeaders();
            Response.ClearContent();
            Qualatec.CMS.Business.RecomManage bllRecomManage = new RecomManage();
            string reStr = "document.writeln(\"{0}\");";

            int intId = RequestHelper.RequestInt("id");
            if (intId > 0)
            {
                reStr = string.Format(reStr, bllRecomManage.GetContentRecCount(intId).ToString());
            }

            int intNodeId = RequestHelper.RequestInt("NodeID");
            if (intNodeId > 0)
            {
                // If id was also given, reStr has no placeholder left, so the node count is not
                // used and the content count wins.
                reStr = string.Format(reStr, bllRecomManage.GetNodeRecCount(intNodeId).ToString());
            }
            // When neither id nor NodeID is positive, the placeholder is filled with 0.
            Response.Write(string.Format(reStr, 0));
        }

    }
}
