/*
 * Answers ajax calls for plugin settings with a JSON object and then ends the response; a request
 * whose ac parameter does not contain ajax does nothing in Page_Load. For ajax_get_plugindata, the
 * key parameter selects a settings list under the Plugin config type, and each value is returned
 * under its index.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Qualatec.CMS.Business;
using Qualatec.CMS.Common;
using Qualatec.CMS.Config;
using Qualatec.CMS.Model;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Publish;
using Qualatec.CMS.Web.UI;
using Qualatec.Base.Common;
using System.Web.Hosting;
using Newtonsoft.Json;
namespace Qualatec.CMS.Web.Admin
{
    public partial class Plugin_menu : BaseAdmin
    {
        protected string m_ConfigTypeKey = "Plugin";

        protected string m_strAction = "";
        protected override void SubPageInit()
        {
        }
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // ajax请求
            m_strAction = RequestHelper.RequestString("ac");
            // Any action containing ajax takes this path, so an action not matched in the switch
            // still gets an empty JSON object.
            if (m_strAction.IndexOf("ajax") > -1) { AjaxMethod(); return; }

        }
        private void AjaxMethod()
        {
            JavaScriptObject jsObj = new JavaScriptObject();
            JavaScriptObject JsObjList = new JavaScriptObject();
            string strKey = "";
            switch (m_strAction)
            {
                case "ajax_get_plugindata":
                    
                    strKey = RequestHelper.RequestString("key");
                    if (strKey != "")
                    {
                        ArrayList sysParamList = SYSConfig.GetVarValue(strKey, m_ConfigTypeKey);
                        if (sysParamList != null && sysParamList.Count > 0)
                        {
                            for (int i = 0; i < sysParamList.Count; i++)
                            {
                                // Keys are the index as text, so a three-value list becomes item
                                // {"0":..,"1":..,"2":..} alongside result 1 and msg ok.
                                JsObjList.Add(i.ToString(), sysParamList[i]);
                            }
                            jsObj.Add("item", JsObjList);
                            jsObj.Add("result", "1");
                            jsObj.Add("msg", "ok");
                        }
                        else
                        {
                            jsObj.Add("result", "-1");
                            // The key is HTML-encoded before it is echoed back in the message.
                            jsObj.Add("msg", "没有获取到信息" + HttpUtility.HtmlEncode(strKey));
                        }
                       
                    }
                    else {
                        jsObj.Add("result", "-1");
                        jsObj.Add("msg", "参数有误");
                    }
                    
                    break;
               
            }
           
           
            // result is "1" on success and "-1" for a missing key or an empty list.
            Response.Write(JavaScriptConvert.SerializeObject(jsObj));
            base.End();
        }

    }
}
