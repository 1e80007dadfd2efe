/*
 * HTTP handler that answers a JSONP call. The callback name from GetBaseInfoJSON.RequestCallback
 * wraps a JSON object holding VersionLimit.VersionLevel, for example cb({"VersionLevel":...}).
 */
using System.Web;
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

             context.Response.Write(GetBaseInfoJSON.RequestCallback() + "(" + JavaScriptConvert.SerializeObject(js)+ ")");
        }

        /// <summary>
        /// The handler keeps no per-request state, so ASP.NET may reuse one instance.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return true;
            }
        }
    }
}
