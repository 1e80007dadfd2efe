namespace Qualatec.CMS.Web.Admin
{
    public partial class FormInputValue_save_sort
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Qualatec.Base.Control.ListBox lbfiled;
        protected Qualatec.Base.Control.Button btnup;
        protected Qualatec.Base.Control.Button btndown;
        protected Qualatec.Base.Control.Button btnSubmit;
        protected Qualatec.Base.Control.Button btnConcel;
    }
}
