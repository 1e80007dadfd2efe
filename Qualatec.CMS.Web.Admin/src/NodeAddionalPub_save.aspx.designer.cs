namespace Qualatec.CMS.Web.Admin
{
    public partial class NodeAddionalPub_save
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Qualatec.Base.Control.TextBox txtPubName;
        protected global::Qualatec.Base.Control.TextBox txtPageName;
        protected global::Qualatec.Base.Control.TextBox txtTemplate;
        protected global::Qualatec.CMS.Controls.HiddenField txtTemplateRoot;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl span_edit_content;
        protected global::Qualatec.Base.Control.TextBox txtSelfPSN;
        protected global::Qualatec.Base.Control.TextBox txtSelfUrl;
        protected global::Qualatec.Base.Control.TextBox txtIntro;
        protected global::Qualatec.Base.Control.Button btnSubmit;
    }
}
