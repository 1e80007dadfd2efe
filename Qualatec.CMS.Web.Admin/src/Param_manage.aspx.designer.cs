namespace Qualatec.CMS.Web.Admin
{
    public partial class Param_manage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

        protected global::Qualatec.Base.Control.TextBox txtTypeName;

        protected global::Qualatec.Base.Control.TextBox txtTypeKeyWords;

        protected global::Qualatec.Base.Control.Button btnpithyType;

        protected global::Qualatec.Base.Control.TextBox txtVarName;

        protected global::Qualatec.Base.Control.TextBox txtVarKey;

        protected global::Qualatec.Base.Control.TextBox txtVarValue;

        protected global::Qualatec.Base.Control.DropDownList ddlType;

        protected global::Qualatec.Base.Control.RadioButtonList rbtValType;

        protected global::Qualatec.Base.Control.Button btnpithyParam;

        protected global::Qualatec.Base.Control.TextBox txtName;

        protected global::Qualatec.Base.Control.Literal ltFormItem;

        protected global::Qualatec.Base.Control.Button btnSubmit;
    }
}
