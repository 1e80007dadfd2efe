namespace Qualatec.CMS.Web.Admin
{
    public partial class GetContextMenu
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
