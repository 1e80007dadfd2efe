namespace Qualatec.CMS.Web.Admin
{
    public partial class admin_setting
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form2;

        protected global::Qualatec.Base.Control.Literal ltFormItem;

        protected global::Qualatec.Base.Control.Button btnSubmit;
    }
}
