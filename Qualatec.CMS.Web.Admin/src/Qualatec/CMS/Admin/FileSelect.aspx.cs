/*
 * File browser page for a root folder chosen in ddlRoot. It uploads files into a subfolder and
 * deletes files by moving them into a DeletedFiles folder beside them; a file that is already
 * inside a DeletedFiles folder is removed for good. Paths are put together from the dropdown value
 * and the hidden fields posted by the client. Each path is mapped to a physical path and passed
 * through IsInRootPath before any file is touched. In the demo version both actions only show an
 * alert.
 */
using System;
using System.Web.UI.WebControls;
using Qualatec.Base.Common;
using Qualatec.CMS.Common;
using Qualatec.CMS.Config;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Web.UI;

namespace Qualatec.CMS.Admin
{
    public class FileSelect : BaseAdmin
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Qualatec.Base.Control.FileUpload FileUpLoad;
        protected Qualatec.Base.Control.Button BtnUpload;
        protected Qualatec.Base.Control.LinkButton btnDelFile;
        protected Qualatec.Base.Control.DropDownList ddlRoot;
        protected Qualatec.CMS.Controls.HiddenField hidroottype;
        protected Qualatec.CMS.Controls.HiddenField hidselpath;
        protected Qualatec.CMS.Controls.HiddenField hidselFileName;
        protected Qualatec.CMS.Controls.HiddenField hideSelecttype;
        protected Qualatec.CMS.Controls.HiddenField hideSelectName;

        /// <summary>
        /// 扩展权限KEY
        /// </summary>
        protected override void SubPageInit()
        {
            // Uses the plugin extra key for access rather than a PermissionEnum value.
            m_strPagePermissionExtraKey = "plugin_TemplateControl";
        }
        /// <summary>
        /// Selects the LoadBase branch that fills ddlRoot; the value must match the "templete" case
        /// label exactly after ToLower.
        /// </summary>
        protected string m_strRootType = "templete";
        protected string m_strRootTypeName="模板目录";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadBase();
            }
        }
        /// <summary>
        /// 删除文件(移动文件)
        /// </summary>
        protected void btnDelFile_Click(object sender, EventArgs e)
        {
            if (VersionLimit.IsDemo)
            {
                ExecuteJs("alert('Demo版不支持编辑的功能');");
            }
            else
            {
                string strDeletePath = "DeletedFiles";
                // Example: root "tpl", folder "a", file "x.html" gives "/tpl/a/x.html" and
                // "/tpl/a/DeletedFiles/x.html".
                string strFilePath = "/" + ddlRoot.SelectedValue + "/" + hidselpath.Value + "/" + hideSelectName.Value;
                string strDeleteFilePath = "/" + ddlRoot.SelectedValue + "/" + hidselpath.Value + "/" + strDeletePath + "/" + hideSelectName.Value;
                // Collapses the doubled slash that an empty folder value produces, e.g.
                // "/tpl//x.html" becomes "/tpl/x.html".
                strFilePath = strFilePath.Replace("//", "/");

                // The source and the recycle target must both resolve under the selected root, and
                // the source must exist; otherwise the not-found message is shown.
                if (IsInRootPath(Server.MapPath(strFilePath)) && IsInRootPath(Server.MapPath(strDeleteFilePath)) && FileUtil.IsExist(Server.MapPath(strFilePath)))
                {
                    // Removing "\x.html" from the mapped path leaves the containing folder; if
                    // that folder is itself DeletedFiles, the file is already in the recycle area
                    // and is deleted outright.
                    if (Server.MapPath(strFilePath).Replace(System.IO.Path.DirectorySeparatorChar + hideSelectName.Value, "").EndsWith(System.IO.Path.DirectorySeparatorChar + strDeletePath))
                    {
                        Qualatec.Base.Common.FileHelper.DeleteFile(Server.MapPath(strFilePath));
                        Alert("文件已删除!");
                    }
                    else if (FileUtil.CopyFile(Server.MapPath(strFilePath), Server.MapPath(strDeleteFilePath), true))
                    {
                        Qualatec.Base.Common.FileHelper.DeleteFile(Server.MapPath(strFilePath));
                        Alert("文件已删除!");
                    }
                    else
                    {
                        Alert("文件删除失败!");
                    }
                }
                else
                {
                    Alert("文件(" + strFilePath + ")不存在，请确认后再删除");
                }
            }
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        protected void BtnUpload_Click(object sender, EventArgs e)
        {
            if (VersionLimit.IsDemo)
            {
                ExecuteJs("alert('Demo版不支持编辑的功能');");
            }
            else
            {
                String strPath = "/" + ddlRoot.SelectedValue + "/" + hidselpath.Value;
                strPath = strPath.Replace("//", "/");
                // The target folder must lie under the root and already exist; uploads never
                // create folders.
                if (!IsInRootPath(Server.MapPath(strPath)) || !FileUtil.IsExistDirectory(Server.MapPath(strPath)))
                {
                    Alert("目录不存在");
                }
                else
                {
                    if (FileUpLoad.HasFile)
                    {
                        string strTypeList = "text/html|text/css|text/plain|application/x-javascript|image/|text/xml|application/xml";
                        // Leading and trailing bars let "|" + ext + "|" match whole entries only,
                        // so ".htm" cannot match inside ".html".
                        string strExtList = "|.html|.htm|.css|.txt|.js|.xml|.jpg|.jpeg|.gif|.png|.bmp|.ico|";
                        string strExt = System.IO.Path.GetExtension(FileUpLoad.FileName).ToLower();
                        // The extension must be listed, and the content type must be in the list,
                        // start with image/, or be octet-stream for a .js file. Example:
                        // "Logo.PNG" sent as image/png passes, since the extension is lowered to
                        // ".png".
                        if (strExt.Length > 0 && strExtList.IndexOf("|" + strExt + "|") >= 0 && (Array.IndexOf(strTypeList.Split('|'), FileUpLoad.PostedFile.ContentType) >= 0 || FileUpLoad.PostedFile.ContentType.StartsWith("image/") || (FileUpLoad.PostedFile.ContentType == "application/octet-stream" && strExt == ".js")))
                        {
                            // GetFileName keeps only the name part of the client's file name, so
                            // the file lands directly in the checked folder.
                            FileUpLoad.SaveAs(Server.MapPath(strPath) + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(FileUpLoad.FileName));
                        }
                        else
                        {
                            this.Alert("暂时不支持" + FileUpLoad.PostedFile.ContentType + "格式的文件上传!");
                        }
                    }
                    else
                    {
                        Alert("请首先选择文件");
                    }
                }
            }
        }
        private bool IsInRootPath(string strPhysicalPath)
        {
            // The root is rebuilt from ddlRoot, normalised by GetFullPath and stripped of a
            // trailing separator so both sides compare in the same form.
            string strRoot = System.IO.Path.GetFullPath(Server.MapPath(("/" + ddlRoot.SelectedValue).Replace("//", "/"))).TrimEnd(System.IO.Path.DirectorySeparatorChar);
            string strFull = System.IO.Path.GetFullPath(strPhysicalPath).TrimEnd(System.IO.Path.DirectorySeparatorChar);
            // Matches the root itself or anything under root plus a separator, case-insensitively.
            // Example: root "C:\site\tpl" accepts "C:\site\tpl\a\x.html" but not
            // "C:\site\tplX\x.html", and ".." segments are resolved before the test.
            return strFull.Equals(strRoot, StringComparison.OrdinalIgnoreCase) || strFull.StartsWith(strRoot + System.IO.Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }
        public void LoadBase()
        {
            // Only "templete" and "root" are handled; any other value leaves ddlRoot as it is.
            switch (m_strRootType.ToLower())
            {
                case "templete":
                    this.ddlRoot.DataSource = TempleteConfig.GetTempelteRoot;
                    this.ddlRoot.DataBind();
                    this.m_strRootTypeName = "模板目录";
                    break;
                case "root":
                    this.ddlRoot.Items.Clear();
                    // The single "/" item makes the root checks map "//", which becomes "/", the
                    // site root.
                    this.ddlRoot.Items.Add(new ListItem("系统根目录", "/"));
                    this.ddlRoot.DataBind();
                    break;
            }
        }
    }
}
