/*
 * Check box that falls back to the class_chk style class when no CssClass is set at render time.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Qualatec.Base.Control
{
    public class CheckBox : System.Web.UI.WebControls.CheckBox
    {
        public CheckBox()
        {
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (this.CssClass == "")
            {
                this.Attributes.Add("class", "class_chk");
            }
            base.Render(writer);
        }
    }
}
