/*
 * Template file editor. On first load it takes the "file" query value as a site path and checks
 * that it lies under a configured template root and exists. It then loads the text into the editor
 * and picks a syntax mode from the extension. The path is kept in ViewState so Save writes back to
 * that same file after repeating both checks. After a write it drops cached templates. Demo mode
 * stops the save before anything is written.
 */
using System;
using Qualatec.CMS.Common;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Web.UI;
namespace Qualatec.CMS.Admin
{
    public partial class FileControl : BaseAdmin
    {
        protected override void SubPageInit()
        {
            base.m_strPagePermissionExtraKey = "plugin_TemplateControl";
        }
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				this.LoadBase();
				base.ExecuteJs("IniteditArea()");
			}
		}
		protected void btnSave_Click(object sender, System.EventArgs e)
		{
			// m_strRoot is a plain field and is not kept across postbacks, so it is restored from
			// ViewState.
			if (this.ViewState["file"] != null)
			{
				m_strRoot = this.ViewState["file"].ToString();
			}
			if (VersionLimit.IsDemo)
			{
				// IniteditArea is called again because the editor must be set up again after this
				// postback.
				base.ExecuteJs("IniteditArea();alert('Demo版不支持编辑的功能');");
				return;
			}
			// The checks are repeated because the ViewState path is the one written to on save.
			if (this.ViewState["file"] != null && IsInTemplateRoot(this.ViewState["file"].ToString()) && FileUtil.IsExist(base.Server.MapPath(this.ViewState["file"].ToString())))
			{
				FileUtil.WriteFile(base.Server.MapPath(this.ViewState["file"].ToString()), ContentValue.Text);
                // 删除所有模板缓存
				ICache cache = ICacheAccess.GetInstance();
				// Pattern matches "Template_" followed by anything, so all cached templates are
				// cleared and the saved text is used on the next render.
				cache.RemoveByRegexp("Template_[\\s\\S]*");
				base.ExecuteJsWidthEnd("alert('模板已保存');parent.close_dialog()");
			}
			else
			{
				base.ExecuteJsWidthEnd("alert('文件不存在');parent.close_dialog()");
			}
		}
        protected string m_strRoot = "";
        protected string m_strsyntax = "html";
        //加载
        public void LoadBase()
        {
            // Prefixes "/" and collapses "//", so "skin/a.htm" and "/skin/a.htm" both become
            // "/skin/a.htm".
            string file = "/" + RequestHelper.RequestString("file");
            file = file.Replace("//", "/");
            if (String.IsNullOrEmpty(file))
            {
				base.Alert("请通过正常途径进入本页面");
                return;
            }
            if (!IsInTemplateRoot(file) || !FileUtil.IsExist(Server.MapPath(file)))
            {
				base.Alert("文件不存在!");
                return;
            }
            try
            {
                string filecontent = FileUtil.ReadFile(Server.MapPath(file));
                // The path is stored only after a successful read, so a failed read leaves Save
                // nothing to write.
                this.ViewState["file"] = file;
                ContentValue.Text = filecontent;
                m_strRoot = file;
            }
            catch (Exception ex)
            {
                base.Alert("读取文件失败!" + ex.Message);
                return;
            }
            // Takes the text after the last dot. For example "/skin/site.config" gives "config",
            // which maps to xml. A path with no dot falls to the html default.
            string syntax = file.Substring(file.LastIndexOf('.') + 1);
            switch (syntax.ToLower())
            {
                case "htm": syntax = "html"; break;
                case "html": syntax = "html"; break;
                case "css": syntax = "css"; break;
                case "js": syntax = "js"; break;
                case "xml": syntax = "xml"; break;
                case "config": syntax = "xml"; break;
                default: syntax = "html"; break;
            }
            m_strsyntax = syntax;

        }
        /// <summary>
        /// 文件是否在模板目录内
        /// </summary>
        private bool IsInTemplateRoot(string file)
        {
            // GetFullPath resolves ".." segments before comparing, so "/skin/../web.config"
            // resolves outside the root and is rejected.
            string strFull = System.IO.Path.GetFullPath(Server.MapPath(file));
            foreach (string strRoot in Qualatec.CMS.Config.TempleteConfig.GetTempelteRoot.Values)
            {
                string strRootPath = System.IO.Path.GetFullPath(Server.MapPath(("/" + strRoot).Replace("//", "/"))).TrimEnd(System.IO.Path.DirectorySeparatorChar);
                // The trailing separator keeps root "skin" from matching "skin2\a.htm", and it
                // means the root folder itself never matches. The comparison ignores case.
                if (strFull.StartsWith(strRootPath + System.IO.Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase)) return true;
            }
            return false;
        }
    }
}
