namespace Qualatec.CMS.Web.Admin
{
    public partial class content_view
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
