namespace Qualatec.CMS.Web
{
    public partial class admin_taskInfo
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
