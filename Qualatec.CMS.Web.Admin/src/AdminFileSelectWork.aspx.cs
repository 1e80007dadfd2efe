/*
 * Lists the folders and files under a path below the site root for an admin file picker, either as
 * clickable HTML blocks or as a JSON reply. Page_Load copies query values into the m_str fields,
 * then sends any action containing "ajax" to AjaxMethod and every other first load to BindData.
 * Both paths map the requested path under CMSConfig.Root, stop when IsInSiteFolder rejects it, and
 * read the "err", "dirlist" and "filelist" keys of FileUtil.getJsonFileList. getForder and getFile
 * build the markup for each entry.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Qualatec.CMS.Model;
using Qualatec.CMS.Common;
using Qualatec.CMS.Config;
using Qualatec.CMS.Business;
using Qualatec.Base.Common;
using Qualatec.CMS.Publish;
using Qualatec.CMS.Web.UI;
using Newtonsoft.Json;

namespace Qualatec.CMS.Web.Admin
{
    public class AdminFileSelectWork : BaseAdmin
    {
        /// <summary>
        /// Container whose InnerHtml BindData appends one block per folder and file to.
        /// </summary>
        protected HtmlGenericControl filelist;

        protected string m_strAction = "";
        protected string m_strPath = "";
        protected string m_strSelPath = "";
        protected string m_strExtName = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            m_strAction = RequestHelper.RequestString("ac");
            // A single non-overlapping pass, so "a///b" becomes "a//b".
            m_strPath = RequestHelper.RequestString("path").Replace("//", "/");
            m_strSelPath = RequestHelper.RequestString("selpath");
            m_strExtName = RequestHelper.RequestString("extname");
            // Any action containing "ajax" ends here, but only the exact value "ajax_path" lists
            // files inside AjaxMethod.
            if (m_strAction.IndexOf("ajax") > -1)
            {
                this.AjaxMethod();
            }
            else
            {
                if (!IsPostBack)
                {
                    LoadBase();
                    BindData();
                }
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
        }

        public void LoadBase()
        {
        }

        public void BindData()
        {
            JavaScriptObject _json = new JavaScriptObject();
            // Every slash is stripped from the root, so a root of "/cms/" gives "cms/" + path,
            // while a root of "/" gives "/" + path.
            string _folderpath = CMSConfig.Root.Replace("/","") + "/" + m_strPath;
            string _physicalpath = Server.MapPath(_folderpath);
            // A path outside the site leaves the list empty with no message.
            if (!IsInSiteFolder(_physicalpath))
            {
                return;
            }
            // The extname query value is passed through as the filter, in the same pipe-separated
            // form AjaxMethod uses.
            _json = FileUtil.getJsonFileList(_physicalpath, this.m_strExtName); 
            // On failure the error text replaces the listing, and no folders or files are shown.
            if (_json.ContainsKey("err"))
            {
                filelist.InnerHtml = _json["err"].ToString();
            }
            else
            {
                //子目录
                if (_json.ContainsKey("dirlist")){
                    var dirlist = (JavaScriptObject)_json["dirlist"];
                    // Only the keys are used as folder names; the values in dirlist are ignored.
                    foreach (var item in dirlist.Keys)
                    {
                        var _key = item;
                        filelist.InnerHtml += getForder(_key);
                    }
                }
                if (_json.ContainsKey("filelist"))
                {
                    var filelist1 = (JavaScriptObject)_json["filelist"];
                    foreach (var item in filelist1.Keys)
                    {
                        var _key = item;
                        var value = (JavaScriptObject)filelist1[_key];
                        // Entries without "extname" are skipped, and those with it must also carry
                        // "name", or the indexer throws.
                        if (value.ContainsKey("extname"))
                        filelist.InnerHtml += getFile(value["name"].ToString(), value["extname"].ToString());
                    }
                }
            }
        }
        /// <summary>
        /// Double click opens the folder and single click selects it. The name passes through
        /// JsString before HtmlAttributeEncode because the browser decodes the attribute before
        /// running the script. For example, O'Neil becomes O\'Neil, then O\&amp;#39;Neil, and the
        /// script finally sees 'O\'Neil'.
        /// </summary>
        protected string getForder(string name)
        {
            string str = "";
            str += "<div class=\"work_forder\" title=\"" + HttpUtility.HtmlAttributeEncode(name) + "\"   ondblclick=\"opendir('" + HttpUtility.HtmlAttributeEncode(JsString(name)) + "')\" onclick=\"divClick(this,'" + HttpUtility.HtmlAttributeEncode(JsString(name)) + "')\" >\r\n";
            str += "<TABLE border=\"0\" cellpadding=\"0\" cellspacing=\"2\">\r\n";
            str += "<TR>\r\n";
            str += "<TD width=16 height=16><img src=\"" + CMSConfig.Root + "App_Themes/cmsyork/images/folder.gif\" alt=\"" + HttpUtility.HtmlAttributeEncode(name) + "\" width=\"16\" height=\"16\" ></TD>\r\n";
            str += "<TD>\r\n";
            str += "<div   class=\"imageholder\" >" + HttpUtility.HtmlEncode(name) + "</div>\r\n";
            str += "</TD>\r\n";
            str += "</TR>\r\n";
            str += "</TABLE>\r\n";
            str += "</div>\r\n";
            return str;
        }
        /// <summary>
        /// Same layout as getForder, but the icon comes from getExtName. Double click calls
        /// filedblclick with no argument, relying on the item already chosen by divClick.
        /// </summary>
        private string getFile(string name , string extname)
        { 
            string str = "";
            str += "<div class=\"work_forder\" title=\"" + HttpUtility.HtmlAttributeEncode(name) + "\"   onclick=\"divClick(this,'" + HttpUtility.HtmlAttributeEncode(JsString(name)) + "')\" ondblclick=\"filedblclick();\" >\r\n";
            str += "<TABLE border=\"0\" cellpadding=\"0\" cellspacing=\"2\">\r\n";
            str += "<TR>\r\n";
            str += "<TD width=16 height=16><img src=\"" + CMSConfig.Root + "App_Themes/cmsyork/images/" + getExtName(extname) + ".png\" alt=\"" + HttpUtility.HtmlAttributeEncode(name) + "\" width=\"16\" height=\"16\" ></TD>\r\n";
              str += "<TD>\r\n";
            str += "<div class=\"imageholder\" >" + HttpUtility.HtmlEncode(name) + "</div>\r\n";
            str += "</TD>\r\n";
            str += "</TR>\r\n";
            str += "</TABLE>\t\r\n";
            str += "</div>\r\n";
            return str;
        }
        private string JsString(string value)
        {
            // Backslashes are escaped first so the backslashes added for quotes and line breaks
            // are not doubled again.
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n");
        }
        /// <summary>
        /// GetFullPath resolves ".." segments before the prefix test. The trailing separator on
        /// both sides keeps C:\site from matching C:\site2\x, since "C:\site2\x\" does not start
        /// with "C:\site\".
        /// </summary>
        private bool IsInSiteFolder(string physicalPath)
        {
            string _sep = Path.DirectorySeparatorChar.ToString();
            string _basepath = Path.GetFullPath(Server.MapPath(CMSConfig.Root.Replace("/", "") + "/")).TrimEnd(Path.DirectorySeparatorChar) + _sep;
            string _fullpath = Path.GetFullPath(physicalPath).TrimEnd(Path.DirectorySeparatorChar) + _sep;
            return _fullpath.StartsWith(_basepath, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Maps an extension to an icon file name. An empty extension yields an empty string, so
        /// the icon URL ends in just ".png".
        /// </summary>
        private string getExtName(string extname)
        {
            string strExtName = "";
            switch (extname.ToLower())
            {
                case "html":
                case "htm":
                    strExtName = "html";
                    break;
                case "flash":
                    strExtName = "flash";
                    break;
                case "exe":
                    strExtName = "application";
                    break;
                case "css":
                    strExtName = "css";
                    break;
                case "doc":
                case "docx":
                    strExtName = "doc";
                    break;
                case "ppt":
                case "pptx":
                    strExtName = "ppt";
                    break;
                case "cs":
                case "aspx":
                    strExtName = "code";
                    break;
                case "js":
                    strExtName = "script";
                    break;
                case "txt":
                    strExtName = "txt";
                    break;
                case "pdf":
                    strExtName = "pdf";
                    break;
                case "":
                    break;
                default:
                    strExtName = "file";
                    break;
            }
            return strExtName ;
        }
        #region AjaxMethod
        /// <summary>
        /// For "ajax_path" the raw path query value is read again, without the "//" collapse, and
        /// only html and htm files are listed. Other ajax actions reply with success and no
        /// listing.
        /// </summary>
        private void AjaxMethod()
        {
            JavaScriptObject _json = new JavaScriptObject();
            string _folder = "";
            if(m_strAction == "ajax_path"){
                _folder = RequestHelper.RequestString("path");
                string _folderpath = CMSConfig.Root.Replace("/", "") + "/" + _folder;
                string _physicalpath = Server.MapPath(_folderpath);
                if (!IsInSiteFolder(_physicalpath))
                {
                    // Result codes are strings: "-1" for failure and "1" for success.
                    _json.Add("result", "-1");
                    _json.Add("msg", "error");
                }
                else
                {
                _json = FileUtil.getJsonFileList(_physicalpath,"html|htm");     
                if (_json.ContainsKey("err"))
                {
                    // The result and msg keys are added to the same object that already holds
                    // "err", so the reply carries both.
                    _json.Add("result", "-1");
                    _json.Add("msg", "error");
                }
                else
                {
                    _json.Add("result", "1");
                    _json.Add("msg", "ok"); 
                }
                }
                
            }
            else
            {
                _json.Add("result", "1");
                _json.Add("msg", "ok"); 
            }
            // Writes the whole object as JSON, including any dirlist and filelist from the
            // listing.
            Response.Write(JavaScriptConvert.SerializeObject(_json));
            // Ends the response so no page markup follows the JSON.
            base.End();
        }


        #endregion



    }
}
