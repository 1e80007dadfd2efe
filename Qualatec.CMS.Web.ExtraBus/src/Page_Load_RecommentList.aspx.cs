/*
 * Serves the comment list page of one content item. OnInit only proceeds when the current URL
 * contains the configured list address, compared without its query string and ignoring case;
 * otherwise it reports not found. Rec_List then loads the content by id, renders the requested
 * comment page and sends that markup as the whole response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Qualatec.Base.Common;
using Qualatec.CMS.Business;
using Qualatec.CMS.Config;
using Qualatec.CMS.Model;
using Qualatec.CMS.Common;
using Qualatec.CMS.Publish;

namespace Qualatec.CMS.Web.ExtraBus
{
    public class Page_Load_RecommentList : BasePage
    {
        protected override void OnInit(EventArgs e)
        {
            int queryIndex = SYSConfig.RecommentListUrl.IndexOf("?");
            // Drops the query string, e.g. "/rec.aspx?a=1" becomes "/rec.aspx", so request
            // parameters don't block the match.
            string recListUrl = queryIndex >= 0 ? SYSConfig.RecommentListUrl.Remove(queryIndex) : SYSConfig.RecommentListUrl;
            string entry = mCurrentUrl.ToLower().Contains(recListUrl.ToLower().Trim()) ? "RecommentListUrl" : "";
            if (entry == "RecommentListUrl") Rec_List();
            else Base_Config.NotFound(Page, "CMS后台配置的页面地址和访问的页面不一致(评论)");
        }

        public void Rec_List()
        {
            int id = 0;
            int page = 0;
            id = RequestHelper.RequestInt("id");
            // Falls back to the indexid parameter when id is missing or not positive.
            if (id <= 0) id = RequestHelper.RequestInt("indexid");
            page = RequestHelper.RequestInt("page");
            // Missing, zero or negative page numbers become page 1.
            page = page <= 0 ? 1 : page;

            ContentInfo model = new ContentInfo();
            model = new ContentManage().GetInfoById(id);
            //不存在
            if (model == null)
            {
                Base_Config.NotFound(Page, "内容信息不存在");
            }
            //渲染页面
            object obj = PublishAccess.GetOneContentRecPage(model, page);
            // Only a non-empty string result is written; anything else is reported as not found.
            if ((obj is string) && !TypeHelper.IsEmpty(obj))
            {
                Response.Clear();
                Response.ClearHeaders();
                Response.ClearContent();
                Response.Write(obj.ToString());
                Response.End();

            }
            else Base_Config.NotFound(Page, "评论信息不存在或模板解析不正常");
        }
    }
}
