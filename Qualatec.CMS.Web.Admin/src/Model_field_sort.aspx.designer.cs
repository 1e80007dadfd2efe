namespace Qualatec.CMS.Web.Admin
{
    public partial class Model_field_sort
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Qualatec.Base.Control.ListBox lbfiled;
        protected global::Qualatec.Base.Control.Button btnup;
        protected global::Qualatec.Base.Control.Button btndown;
        protected global::Qualatec.Base.Control.Button btnSubmit;
        protected global::Qualatec.Base.Control.Button btnConcel;
    }
}
