/*
 * Radio button list that defaults to flow layout, so items render inline instead of in a table.
 */
namespace Qualatec.Base.Control
{
    public class RadioButtonList : System.Web.UI.WebControls.RadioButtonList
    {
        public RadioButtonList()
        {
            this.RepeatLayout = System.Web.UI.WebControls.RepeatLayout.Flow;
        }
    }
}
