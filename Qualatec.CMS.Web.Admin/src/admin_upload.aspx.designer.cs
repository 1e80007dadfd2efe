namespace Qualatec.CMS.Web.Admin
{
    public partial class admin_upload
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
