/*
 * Renders one page of a node's list, replaying a cached copy in OnPreInit when one exists.
 * Otherwise it checks that the request URL contains the configured listAutoPage address. The node
 * is loaded by nodeid, and PublishAccess.GetOneNodeIndexPage builds the HTML for the requested
 * page, which is written and cached for 180 seconds.
 */
using System;
using System.Collections.Generic;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;
using System.Data.Common;
using Qualatec.CMS.Publish;
using Qualatec.CMS.Template;
using Qualatec.CMS.DALFactory;

namespace Qualatec.CMS.Web.ExtraBus
{
    public class Page_Load_list : BasePage
    {
        protected override void OnPreInit(EventArgs e)
        {
            if(!IsPostBack)
                if(ExecutePageURLCahche())
                    return ;

            base.OnPreInit(e);
        }
        protected override void OnInit(EventArgs e)
        {
            int intQueryIndex = Qualatec.CMS.Config.SYSConfig.listAutoPage.IndexOf("?");
            string strlistAutoPage = intQueryIndex >= 0 ? Qualatec.CMS.Config.SYSConfig.listAutoPage.Remove(intQueryIndex) : Qualatec.CMS.Config.SYSConfig.listAutoPage;
            string strTypeUrl = mCurrentUrl.ToLower().Contains(strlistAutoPage.ToLower().Trim()) ? "Page_Load_list" : "";
            if (strTypeUrl == "Page_Load_list")
                Load_list();
            else
                Base_Config.NotFound(this.Page,"CMS后台配置的页面地址和访问的页面不一致(列表页)");
        }

        public void Load_list()
        {
            int intnodeId = 0;
            int intpage = 0;
            intnodeId = RequestHelper.RequestInt("nodeid");
            intpage = RequestHelper.RequestInt("page");

            // Both nodeid and page must be positive. Unlike the content page, a page value of 0 or
            // less is rejected here rather than treated as page 1.
            if (intnodeId <= 0 || intpage <= 0)
            {
                Base_Config.NotFound(this.Page,"传递参数不正确");
            }

            NodeInfo modelNode = new NodeInfo();
            modelNode = new NodeManage().GetInfoById(intnodeId);
            if (modelNode == null)
            {
                // NotFound redirects and ends the response, so a null node never reaches
                // GetOneNodeIndexPage.
                Base_Config.NotFound(this.Page,"栏目为空");
           }

            object modeln = PublishAccess.GetOneNodeIndexPage(modelNode, intpage);
            
            if (modeln is string )
            {
                Response.Clear();
                Response.ClearHeaders();
                Response.ClearContent();
                Response.Write(modeln.ToString());
                

                
                // The cache save must come before Response.End, which stops the page. The cached
                // string is the same HTML just written.
                if (mBlnEnableCache)
                    mICache.Save(mCacheKey, modeln.ToString(), mCacheSeconds);
                Response.End();
            }
            else
                Base_Config.NotFound(this.Page,"信息解析不正确，信息不存在或信息模板有问题");
        }

    }
}
