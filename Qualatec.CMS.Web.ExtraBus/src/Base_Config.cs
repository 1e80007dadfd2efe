/*
 * Redirects a page to the prompt page with the given text as its errorInfo query value.
 * Response.Redirect ends the current response.
 */
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;
using System.Web.UI;

namespace Qualatec.CMS.Web.ExtraBus
{
    public  class Base_Config
    {
        public static string mPromptPage = "/prompt.aspx?errorInfo={0}";

        public static void NotFound(Page oPage, string strErrorInfo)
        {

            oPage.Response.Redirect(string.Format(mPromptPage, strErrorInfo));
        }
    }
}
