namespace Qualatec.CMS.Web.Admin
{
    public partial class NodeType_save
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected global::Qualatec.Base.Control.TextBox txtName;
        protected global::Qualatec.Base.Control.TextBox txtKeyWords;
        protected global::Qualatec.Base.Control.Button btnSubmit;
    }
}
