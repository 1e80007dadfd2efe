/*
 * Renders a Literal followed by text fetched over HTTP from FilePath. The fetch has a 10-second
 * timeout, the body is decoded with the encoding named by PageCoder, and the text is written to
 * the current HTTP response rather than to the render writer.
 */
using System;
using System.Net;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Qualatec.Base.Control
{
    /// <summary>
    /// 获取指定文件中得文件内容
    /// </summary>
    public class LiteralGetFileContent : Literal
    {
        private string m_strFilePath = "";
        /// <summary>
        /// Must be a name Encoding.GetEncoding accepts; an unknown name throws inside the try, so
        /// nothing is written.
        /// </summary>
        private string m_strPageCoder = "utf-8";

        public string FilePath
        {
            get { return m_strFilePath; }
            set { m_strFilePath = value; }
        }

        public string PageCoder
        {
            get { return m_strPageCoder; }
            set { m_strPageCoder = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            // A null FilePath also enters here; WebRequest.Create then throws and the catch yields
            // empty output.
            if (m_strFilePath != "")
            {
                string strFileContent = "";
                try
                {
                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(m_strFilePath);
                    // Timeout is in milliseconds, so 10000 is ten seconds.
                    req.Timeout = 10000;
                    HttpWebResponse res = (HttpWebResponse)req.GetResponse();
                    System.IO.StreamReader rdr = new System.IO.StreamReader(res.GetResponseStream(), System.Text.Encoding.GetEncoding(m_strPageCoder));

                    strFileContent = rdr.ReadToEnd();
                    rdr.Close();
                    rdr.Dispose();
                }
                catch (Exception)
                {
                    // Any failure, such as a bad URL, a timeout, an error status from GetResponse
                    // or a bad encoding, writes empty text instead of raising.
                    strFileContent = "";
                }
                System.Web.HttpContext.Current.Response.Write(strFileContent);
            }
        }
    }
}
