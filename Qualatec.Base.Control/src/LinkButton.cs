/*
 * Link button subclass that adds no behaviour beyond the standard control.
 */
namespace Qualatec.Base.Control
{
    public class LinkButton : System.Web.UI.WebControls.LinkButton
    {
        public LinkButton() 
        {
        }
    }
}
