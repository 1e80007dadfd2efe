/*
 * List box subclass that adds no behaviour beyond the standard control.
 */
namespace Qualatec.Base.Control
{
    public class ListBox : System.Web.UI.WebControls.ListBox
    {
        public ListBox() { }
    }
}
