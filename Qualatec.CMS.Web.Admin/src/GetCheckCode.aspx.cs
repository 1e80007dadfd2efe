/*
 * Serves an image produced by the inherited DrawImage, after clearing any buffered response
 * content so the image output is not mixed with other page content.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Qualatec.CMS.Web.UI;

namespace Qualatec.CMS.Web.Admin
{
    public partial class GetCheckCode : Qualatec.CMS.Web.UI.ImagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.ClearContent();
            DrawImage("CheckCode", 4);
        }

    }
}
