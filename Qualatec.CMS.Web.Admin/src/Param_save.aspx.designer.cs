namespace Qualatec.CMS.Web.Admin
{
    public partial class Param_save
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Qualatec.Base.Control.TextBox txtVarName;

        protected global::Qualatec.Base.Control.TextBox txtVarKey;

        protected global::Qualatec.Base.Control.TextBox txtVarValue;

        protected global::Qualatec.Base.Control.RadioButtonList rbtValType;

        protected global::Qualatec.Base.Control.RadioButtonList rbtDelType;

        protected global::Qualatec.Base.Control.Button btnSubmit;
    }
}
