namespace Qualatec.CMS.Web.Admin
{
    public partial class FormInputType_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Qualatec.Base.Control.TextBox txtName;
        protected global::Qualatec.Base.Control.TextBox txtFormItem;
        protected global::Qualatec.Base.Control.TextBox txtDescription;
        protected global::Qualatec.Base.Control.Button btnSubmit;
        protected global::Qualatec.Base.Control.Repeater rptList;
    }
}
