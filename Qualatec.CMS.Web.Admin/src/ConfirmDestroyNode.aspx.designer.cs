namespace Qualatec.CMS.Web.Admin
{
    public partial class ConfirmDestroyNode
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form;
        protected global::Qualatec.Base.Control.TextBox content_num;
    }
}
