namespace Qualatec.CMS.Web.Admin
{
    public partial class GetFileTree
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
