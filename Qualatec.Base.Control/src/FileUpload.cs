/*
 * File upload subclass that adds no behaviour beyond the standard control.
 */
namespace Qualatec.Base.Control
{
    public class FileUpload : System.Web.UI.WebControls.FileUpload
    {
        public FileUpload() { }    
    }
}
