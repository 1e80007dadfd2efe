/*
 * Writes context-menu markup straight into the response for the menu named by the "name" query
 * value. The response is marked uncacheable, so every request fetches fresh output. Only "system",
 * "model", "node" and "publish" (matched case-insensitively) produce output; any other name,
 * including an empty one, leaves the body empty. For a known name, MenuConfig.GetContextMenu
 * supplies the rows, and each row's menuvalue column is written in row order.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Qualatec.CMS.Web.Admin
{
    public partial class GetContextMenu : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Discards output buffered so far, so the menu values are the first thing written to
            // the body.
            Response.ClearContent();
            string strName = Qualatec.Base.Common.RequestHelper.RequestString("name");

            // Expires -1 with an absolute expiry one second in the past, plus no-cache, makes the
            // browser request the menu again each time.
            Response.Expires = -1;
            Response.ExpiresAbsolute = DateTime.Now.AddSeconds(-1);
            Response.CacheControl = "no-cache";
            System.Data.DataTable dt;
            switch (strName.ToLower())
            {
                case "system":
                case "model":
                case "node":
                case "publish":
                    // The lower-cased name is passed on, so "Node" and "node" load the same menu.
                    dt = Qualatec.CMS.Config.MenuConfig.GetContextMenu(strName.ToLower());
                    foreach (System.Data.DataRow dr in dt.Rows)
                    {
                        Response.Write(dr["menuvalue"]);
                    }
                    break;
            }
        }
    }
}
