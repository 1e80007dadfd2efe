namespace Qualatec.CMS.Web.Admin
{
    public partial class Plugin_menu
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
