/*
 * Repeater subclass that adds no behaviour beyond the standard control.
 */
namespace Qualatec.Base.Control
{
    public class Repeater : System.Web.UI.WebControls.Repeater
    {
        public Repeater()
        {
        }
    }
}
