/*
 * Drop-down list whose constructor sets client-side onfocus and onblur handlers that swap the
 * element's class between select focus and blur styles.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Qualatec.Base.Control
{
    public class DropDownList : System.Web.UI.WebControls.DropDownList
    {
        public DropDownList()
        {
            string s;
            if (this.Attributes["onfocus"] == null )
            {
                this.Attributes.Add("onfocus", "this.className=\"control_select_focus\"");
            }
            else
            {
                // An existing onfocus handler is kept and runs after the class switch, because Add
                // replaces the earlier value for the same key.
                s =  this.Attributes["onfocus"];
                this.Attributes.Add("onfocus", "this.className=\"control_select_focus\" ;" + s);
            }   

            if (this.Attributes["onblur"] == null)
            {
                this.Attributes.Add("onblur", "this.className=\"control_select_blur\"");
            }
            else
            {
                s = this.Attributes["onfocus"];
                this.Attributes.Add("onblur", "this.className=\"control_select_focus\" ;" + s);
            }
        }

    }
}
