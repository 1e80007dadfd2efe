namespace Qualatec.CMS.Web.Admin
{
    public partial class admin_node_task
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
