/*
 * Renders the error prompt page for the errorInfo query value, as sent by Base_Config.NotFound,
 * using PublishAccess.GetPagePrompt. A non-string result writes a fixed message asking for the
 * prompt page to be configured, and the response ends either way.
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
    public class Page_Load_Prompt : BasePage
    {
        protected override void OnInit(EventArgs e)
        {
            Load_Base();
            base.OnInit(e);
        }

        public void Load_Base()
        {
            Response.Clear();

            
            object r=PublishAccess.GetPagePrompt(RequestHelper.RequestString("errorInfo"));
            if (r is string)
                Response.Write(r.ToString());
            else
                Response.Write("请先配置错误信息提示页");

            Response.End();

           
        }


    }
}
