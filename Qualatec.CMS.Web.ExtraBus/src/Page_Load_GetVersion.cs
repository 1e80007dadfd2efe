using System.Web;
using System.Text.RegularExpressions;
using Qualatec.Base.Common;
using Qualatec.CMS.Config;
using Qualatec.CMS.Plugin;
using Newtonsoft.Json;

namespace Qualatec.CMS.Web.ExtraBus
{
    public class Page_Load_GetVersion : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

             JavaScriptObject js = new JavaScriptObject();

             js.Add("VersionLevel", VersionLimit.VersionLevel);

             string strCallback = RequestHelper.RequestString("jsoncallback");
             if (!Regex.IsMatch(strCallback ?? string.Empty, @"^[A-Za-z_$][\w$.]*$"))
                 strCallback = string.Empty;
             context.Response.Write(strCallback + "(" + JavaScriptConvert.SerializeObject(js)+ ")");
        }

        public bool IsReusable
        {
            get
            {
                return true;
            }
        }
    }
}
