namespace Qualatec.CMS.Admin
{
    public partial class FileControl
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Qualatec.Base.Control.TextBox ContentValue;
        protected global::Qualatec.Base.Control.Button btnSave;
    }
}
