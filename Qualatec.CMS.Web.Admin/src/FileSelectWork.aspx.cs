/*
 * Lists the folders and files of one directory under the CMS root as clickable icon tiles for a
 * file picker. Page_Load joins the "path" and "selpath" query values, and on the first request
 * BindData resolves them to a physical directory. GetDirInsideRoot refuses any directory that maps
 * outside the root. FileUtil.getJsonFileList returns a keyed object with "err", "dirlist" or
 * "filelist". getForder and getFile turn each entry into HTML, using GetFolderPngByFolderName and
 * getExtName to choose an icon name. The markup is appended to the filelist control's InnerHtml,
 * folders first and then files.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Qualatec.Base.Common;
using Qualatec.CMS.Common;
using Qualatec.CMS.Config;
using Qualatec.CMS.Web.UI;
using Qualatec.CMS.Plugin;

namespace Qualatec.CMS.Web.Admin
{
    public class FileSelectWork : BaseAdmin
    {
        protected HtmlGenericControl filelist;

        protected string m_strAction = "";
        protected string m_strPath = "";//需要获取内容的路径，默认为网站根目录
        protected string m_strSelPath="";
        /// <summary>
        /// This pipe-separated extension filter is handed to FileUtil.getJsonFileList, which
        /// decides which files appear.
        /// </summary>
        protected string m_strExtName = ".html|.htm|.flv|.swf|.css|.txt|.js|.bmp|.gif|.png|.jpg|.jpeg|.exe|.xml|.zip|.rar";
        /// <summary>
        /// Folders are hidden by a substring test against this whole string, not by exact match. So
        /// "svn" and "_svn" are hidden as well as ".svn".
        /// </summary>
        protected string m_strFolderNotShow = ".svn|_svn";

        protected override void SubPageInit()
        {
            // Page access is checked against the template-control plugin permission key rather
            // than the default page key.
            m_strPagePermissionExtraKey = "plugin_TemplateControl";
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // A single Replace pass turns each "//" into "/". A run of three slashes still leaves
            // two; the combined path is collapsed again in BindData.
            m_strPath = RequestHelper.RequestString("path").Replace("//", "/");
            m_strSelPath = RequestHelper.RequestString("selpath");
            if (!IsPostBack)
            {
                BindData();                
            }
        }

        public void BindData()
        {
            JavaScriptObject arrayValue = new JavaScriptObject();
            // Example: with Root "cms", path "/tpl" and an empty selpath, the string is
            // "/cms//tpl/", which becomes "/cms/tpl/" after the Replace.
            string strCodeDir = "/" + CMSConfig.Root + "/" + m_strPath + "/" + m_strSelPath;
            strCodeDir = strCodeDir.Replace("//", "/");
            string strPhysicalDir = GetDirInsideRoot(strCodeDir);
            // If the directory cannot be mapped or lies outside the root, nothing is listed and
            // filelist stays empty.
            if (strPhysicalDir == null)
            {
                return;
            }
            arrayValue = FileUtil.getJsonFileList(strPhysicalDir, m_strExtName);
            // When the helper reports an error, only the error text is shown and no tiles are
            // rendered.
            if (arrayValue.ContainsKey("err"))
            {
                filelist.InnerHtml = arrayValue["err"].ToString();
            }
            else
            {
                if (arrayValue.ContainsKey("dirlist"))
                {
                    JavaScriptObject dirlist = (JavaScriptObject)arrayValue["dirlist"];
                    foreach (string pkey in dirlist.Keys)
                    {
                        string keyName = pkey;
                        if (m_strFolderNotShow.IndexOf(keyName) < 0)
                        {
                            filelist.InnerHtml += getForder(keyName);
                        }
                    }
                }
                if (arrayValue.ContainsKey("filelist"))
                {
                    JavaScriptObject filemap = (JavaScriptObject)arrayValue["filelist"];
                    foreach (string pkey in filemap.Keys)
                    {
                        string keyName = pkey;
                        JavaScriptObject fileValue = (JavaScriptObject)filemap[keyName];
                        // Only file entries that carry an "extname" key get a tile. The name and
                        // extname values are read from each entry's keyed object.
                        if (fileValue.ContainsKey("extname"))
                            filelist.InnerHtml += getFile(fileValue["name"].ToString(), fileValue["extname"].ToString());
                    }
                }

            }
        }

        protected string getForder(string name)
        {
            // The {0} argument is a double quote, which lets the template be written in a verbatim
            // string without escaping. {1} is the folder name, used as the title, alt text and
            // script argument, and {3} is the icon name.
            string strForderHtml = string.Format(@"
                                    <div class={0}work_fordertemplate{0} title={0}{1}{0}  onclick={0}TaggleCSS(this,'folder','{1}'){0}  ondblclick={0}opendir('{1}'){0}  >
                                        <TABLE border={0}0{0} cellpadding={0}0{0} cellspacing={0}2{0}>
                                            <TR>
                                                <TD ><img src={0}{2}App_Themes/ralvenia/images/xp_icon/{3}.png{0} alt={0}{1}{0}  ></TD>
                                                <TD>
                                                    <div   class={0}imageholder{0} >{1}</div>
                                                </TD>
                                            </TR>
                                        </TABLE>
                                    </div>
                                ", new object[]{"\"", name,CMSConfig.Root,GetFolderPngByFolderName(name)});
            return strForderHtml;
        }
        private string getFile(string name, string extname)
        {
            string strScript = string.Empty;
            // Only text-like types get a double-click handler: html, htm, css, txt, js and xml.
            // Other files can be selected but not opened this way.
            if (extname.ToLower() == "html" || extname.ToLower() == "htm" || extname.ToLower() == "css" || extname.ToLower() == "txt" || extname.ToLower() == "js" || extname.ToLower() == "xml")
            {
                strScript = "ondblclick=\"filedblclick('" + name + "');\"";
            }
            string fileHtml = string.Format(@" <div class={0}work_fordertemplate{0} title={0}{1}{0} onclick={0}TaggleCSS(this,'file','{1}'){0}  {4}  >
                                        <TABLE border={0}0{0} cellpadding={0}0{0} cellspacing={0}2{0}>
                                            <TR>
                                                <TD><img src={0}{2}App_Themes/ralvenia/images/xp_icon/{3}.png{0} alt={0}{1}{0} ></TD>
                                                <TD>
                                                    <div class={0}imageholder{0} >{1}</div>
                                                </TD>
                                            </TR>
                                        </TABLE>
                                    </div>
                                                
                                  ", new object[]{"\"", name,CMSConfig.Root,getExtName(extname), strScript });
            return fileHtml;
        }

        private string GetDirInsideRoot(string strVirtualDir)
        {
            // The CMS root is resolved to an absolute physical path so that it can be compared
            // with the requested directory on equal terms.
            string strRootDir = Path.GetFullPath(Server.MapPath(("/" + CMSConfig.Root + "/").Replace("//", "/")));
            string strFullDir;
            try
            {
                // Server.MapPath throws HttpException for a virtual path it cannot map, such as
                // one that climbs out of the application. That case is treated as "not inside
                // root".
                strFullDir = Path.GetFullPath(Server.MapPath(strVirtualDir));
            }
            catch (HttpException)
            {
                return null;
            }
            // Both paths get exactly one trailing separator before the prefix test. Without it,
            // "C:\site\cms2" would pass as being inside "C:\site\cms". With it, a request for the
            // root itself still matches.
            string strRootWithSep = strRootDir.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string strFullWithSep = strFullDir.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // The comparison ignores case, so on Windows a request differing only in letter case
            // is still accepted.
            if (!strFullWithSep.StartsWith(strRootWithSep, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return strFullDir;
        }

        private string GetFolderPngByFolderName(string strFolderName)
        {
            string strPngName = string.Empty;
            // Folder names are matched case-insensitively. Image folders and a deleted-files
            // folder get their own icons, and any other name gets the generic "folder" icon.
            switch (strFolderName.ToLower())
            {
                case "img":
                case "image":
                case "images":
                    strPngName = "imagefolder";
                    break;
                case "deletedfiles":
                    strPngName = "Deletedfolder";
                    break;
                default:
                    strPngName = "folder";
                    break;
            }

            return strPngName;
        }

        private string getExtName(string extname)
        {
            string returnValue = "";
            // Maps a file extension, given without a dot, to an icon base name. Several extensions
            // share one icon: htm and html use "html", and bmp, gif, png, jpg and jpeg use "img".
            // Anything unlisted falls back to "file".
            switch (extname.ToLower())
            {
                case "html":
                case "htm":
                    returnValue = "html";
                    break;
                case "flv":
                case "swf":
                    returnValue = "flash";
                    break;
                case "css":
                    returnValue = "css";
                    break;
                case "txt":
                    returnValue = "txt";
                    break;
                case "js":
                    returnValue = "script";
                    break;
                case "bmp":
                case "gif":
                case "png":
                case "jpg":
                case "jpeg":
                    returnValue = "img";
                    break;
                case "exe":
                    returnValue = "application";
                    break;
                case "zip":
                case "rar":
                    returnValue = "zip";
                    break;
                case "xml":
                    returnValue = "xml";
                    break;
                default:
                    returnValue = "file";
                    break;
            }
            return returnValue;
        }
    }
}
