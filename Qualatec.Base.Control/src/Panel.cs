/*
 * Panel subclass that adds no behaviour beyond the standard control.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Qualatec.Base.Control
{
    public class Panel : System.Web.UI.WebControls.Panel
    {
        public Panel()
        {
        }
    }
}
