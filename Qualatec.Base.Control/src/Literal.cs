/*
 * Literal subclass that adds no behaviour beyond the standard control.
 */
namespace Qualatec.Base.Control
{
    public class Literal : System.Web.UI.WebControls.Literal
    {
        public Literal() { }
    }
}
