namespace Qualatec.CMS.Web.Admin
{
    public partial class logout
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
