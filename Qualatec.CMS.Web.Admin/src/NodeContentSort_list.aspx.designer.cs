namespace Qualatec.CMS.Web.Admin
{
    public partial class NodeContentSort_list
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Qualatec.Base.Control.TextBox txtName;
        protected Qualatec.Base.Control.TextBox txtKeyWord;
        protected Qualatec.Base.Control.TextBox txtDescription;
        protected Qualatec.Base.Control.Button btnSubmit;
        protected Qualatec.Base.Control.Repeater rptList;
    }
}
