using System;
using System.Web;
using System.Web.UI;

namespace Qualatec.Base.Common
{
    /// <summary>
    /// Scripts sent with a page: registered as startup scripts, so they run once the page (and
    /// its own script functions) has loaded.
    /// </summary>
    public static class PageHelper
    {
        public static void ExecuteJs(Page page, string js)
        {
            page.ClientScript.RegisterStartupScript(page.GetType(), Guid.NewGuid().ToString(), js, true);
        }

        public static void Alert(Page page, string message)
        {
            ExecuteJs(page, "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');");
        }

        /// <summary>Shows the message, then goes to url.</summary>
        public static void Alert(Page page, string message, string url)
        {
            ExecuteJs(page, "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');window.location.href='" + HttpUtility.JavaScriptStringEncode(url) + "';");
        }
    }
}
