namespace Qualatec.CMS.Web.Admin
{
    public partial class FormInputValueType_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Qualatec.Base.Control.DropDownList ddlFormInputValueType;

        protected global::Qualatec.Base.Control.Button btnSubmit;

        protected global::Qualatec.Base.Control.DropDownList ddlFormInputValue;

        protected global::Qualatec.Base.Control.Repeater rptList;
    }
}
