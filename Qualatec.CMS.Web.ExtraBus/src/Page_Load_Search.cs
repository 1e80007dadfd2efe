/*
 * Renders a search results page for a node and a keyword, replaying a cached copy in OnPreInit
 * when one exists. Node id and keyword are looked up in ViewState first and read from the request
 * when absent. The keyword is then unescaped and passed through Utils.ChkSQL before
 * PublishAccess.GetPageSearch builds the page.
 */
using System;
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
    public class Page_Load_Search : BasePage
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

            Site_Search();
        }

        public void Site_Search()
        {
            Response.Clear();
            Response.ClearHeaders();
            Response.ClearContent();
            int intnodeid = RequestHelper.RequestInt(GetRequestViewState("nodeid"));
            string strkeyword = GetRequestViewState(Qualatec.CMS.Config.SYSConfig.SearchFormInputName);
            // On first use ViewState holds nothing, so these fallbacks read the request values and
            // store them in ViewState.
            if (intnodeid == 0)
                intnodeid = TypeHelper.ParseInt(InitRequestViewState("nodeid"));
            if (TypeHelper.IsEmpty(strkeyword))
                strkeyword = InitRequestViewState(Qualatec.CMS.Config.SYSConfig.SearchFormInputName);
            // JavaScript-style escapes are decoded before ChkSQL runs, so the check sees the
            // decoded keyword.
            strkeyword = Microsoft.JScript.GlobalObject.unescape(strkeyword);
            strkeyword = Utils.ChkSQL(strkeyword);
            int intPage = 0;

            NodeInfo modelNode = new NodeManage().GetInfoById(intnodeid);
            intPage = RequestHelper.RequestInt("page");
            // A missing or non-positive page number becomes page 1.
            intPage = intPage <= 0 ? 1 : intPage;
            if (modelNode == null)
            {
                Base_Config.NotFound(this.Page, "结点信息不存在(搜索)");
            }
            object objr = PublishAccess.GetPageSearch(modelNode, strkeyword, intPage);

            // Only a non-empty string is written; anything else redirects to the prompt page.
            if (objr is string && !TypeHelper.IsEmpty(objr))
            {
                Response.Clear();
                Response.ClearHeaders();
                Response.ClearContent();
                Response.Write(objr.ToString());
                Response.End();
            }
            else
                Base_Config.NotFound(this.Page, "搜索页解析不正常或信息不存在");

        }
    }
}
