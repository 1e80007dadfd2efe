namespace Qualatec.CMS.Web.Admin
{
    public partial class admin_attach
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    }
}
