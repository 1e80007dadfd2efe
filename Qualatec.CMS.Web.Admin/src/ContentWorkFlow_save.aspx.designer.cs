namespace Qualatec.CMS.Web.Admin
{
    public partial class ContentWorkFlow_save
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected Qualatec.Base.Control.TextBox txtName;
        protected Qualatec.Base.Control.TextBox txtDescription;
        protected Qualatec.Base.Control.Button btnSubmit;
    }
}
