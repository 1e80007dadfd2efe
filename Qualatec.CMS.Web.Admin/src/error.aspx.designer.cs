namespace Qualatec.CMS.Web.Admin
{
    public partial class error
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
