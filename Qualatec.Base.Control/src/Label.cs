/*
 * Label that falls back to the class_lb style class when no CssClass is set at render time.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Qualatec.Base.Control
{
    public class Label :System.Web.UI.WebControls.Label
    {
        public Label()
        {
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (this.CssClass == "")
            {
                this.Attributes.Add("class", "class_lb");
            }
            base.Render(writer);
        }

    }
}
