/*
 * Gives the CMS controls namespace the ASP.NET hidden field, unchanged.
 */
namespace Qualatec.CMS.Controls
{
    public class HiddenField : System.Web.UI.WebControls.HiddenField
    {
        public HiddenField() { }
    }
}
