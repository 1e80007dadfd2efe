/*
 * Image that falls back to the img style class when no CssClass is set at render time.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Qualatec.Base.Control
{
    public class Image : System.Web.UI.WebControls.Image
    {
        public Image()
        {
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (this.CssClass == "")
            {
                this.Attributes.Add("class", "img");
            }
            base.Render(writer);
        }
    }
}
