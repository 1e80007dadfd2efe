/*
 * Renders one content item, replaying a cached copy in OnPreInit when one exists. Otherwise it
 * checks that the request URL contains the configured ContentAutoPage address.
 * PublishAccess.GetOneContentPage returns either a single HTML string or an ArrayList holding one
 * HTML string per page, and the page query value picks the entry from the list.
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
using System.Collections;

namespace Qualatec.CMS.Web.ExtraBus
{
    public class Page_Load_content : BasePage
    {
        protected override void OnPreInit(EventArgs e)
        {
            if (!IsPostBack)
                if (ExecutePageURLCahche())
                    return;

            base.OnPreInit(e);
        }
        protected override void OnInit(EventArgs e)
        {
            int intQueryIndex = Qualatec.CMS.Config.SYSConfig.ContentAutoPage.IndexOf("?");
            // The query string is cut from the configured address, so only its path is matched
            // against the request URL.
            string strlistAutoPage = intQueryIndex >= 0 ? Qualatec.CMS.Config.SYSConfig.ContentAutoPage.Remove(intQueryIndex) : Qualatec.CMS.Config.SYSConfig.ContentAutoPage;
            string strTypeUrl = mCurrentUrl.ToLower().Contains(strlistAutoPage.ToLower().Trim()) ? "Page_Load_content" : "";
            if (strTypeUrl == "Page_Load_content")
                Load_content();
            else
                Base_Config.NotFound(this.Page,"CMS后台配置的页面地址和访问的页面不一致(内容页)");
        }

        public void Load_content()
        {
            int intcontentId = 0;
            int intpage = 0;
            intcontentId = RequestHelper.RequestInt("id");
            intpage = RequestHelper.RequestInt("page");

            if (intcontentId <= 0)
            {
                // Response.Redirect ends the response, so an id of 0 or less does not reach the
                // lookup below.
                Base_Config.NotFound(this.Page,"访问的信息id<= 0");
            }

            object objReturn= PublishAccess.GetOneContentPage(intcontentId);

            if (objReturn is string || objReturn is ArrayList)
            {
                // A missing or non-positive page number means page 1.
                if(intpage<=0)
                    intpage=1;

                Response.Clear();
                Response.ClearHeaders();
                Response.ClearContent();

                if (objReturn is string)
                    Response.Write(objReturn.ToString());
                else
                    if (intpage <= (objReturn as ArrayList).Count)
                    {
                        
                        // Only a page taken from the list is cached; a single-string result is
                        // written without caching.
                        if (mBlnEnableCache)
                            mICache.Save(mCacheKey, (objReturn as ArrayList)[intpage-1].ToString(), mCacheSeconds);
                        Response.Write((objReturn as ArrayList)[intpage - 1].ToString());
                    }
                    else
                        Base_Config.NotFound(this.Page, "访问的信息不存在[模板未指定或信息不存在]");
                
                // Response.End stops the page after writing, so later page events add nothing.
                Response.End();
            }
            else
                Base_Config.NotFound(this.Page,"访问的信息不存在[模板未指定或信息不存在]");
        }

    }
}
