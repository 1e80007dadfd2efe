/*
 * Check box list subclass that adds no behaviour beyond the standard control.
 */
namespace Qualatec.Base.Control
{
    public class CheckBoxList : System.Web.UI.WebControls.CheckBoxList
    {
        public CheckBoxList()
        {
        }
    }
}
