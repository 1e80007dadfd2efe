/*
 * Admin page that regenerates advertisement script files, working in two modes from the same URL.
 * A normal first load records a return address, collects the ids of ads that are no longer valid
 * (to delete) and of those that are valid and static (to update), and writes both lists into the
 * page's script template, showing a placeholder for an empty group. A request carrying
 * AjaxPostBack goes to DoAjaxPostBack instead, which deletes or rewrites the script file of a
 * single ad and answers "OK". Submit redirects to the recorded address when IsLocalUrl accepts it,
 * and to the admin main page otherwise.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Qualatec.CMS.Business;
using Qualatec.CMS.Model;
using Qualatec.Base.Common;
using Qualatec.CMS.Common;
using Qualatec.CMS.Web.UI;
using Qualatec.CMS.Plugin;
using Newtonsoft.Json;
using static Qualatec.CMS.Plugin.PermissionKeys;

namespace Qualatec.CMS.Web.Admin
{
   public partial class advertisement_update : BaseAdmin
    {
        protected AdvscontentManage mAdvscontentManage = new AdvscontentManage();

        /// <summary>
        /// 子页面权限
        /// </summary>
        protected override void SubPageInit()
        {
            m_strPagePermissionExtraKey = "Plugin_Advertisement";
        } 
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadBase();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {   
            // Falls back to the main page when no address was recorded, when IsLocalUrl rejects
            // it, or when it points at lefttree.aspx or at this page itself; the checks compare
            // lowercase text.
            if (this.ViewState["RequestUrl"] == null || !IsLocalUrl(this.ViewState["RequestUrl"].ToString()) || this.ViewState["RequestUrl"].ToString().ToLower().Contains("lefttree.aspx")|| this.ViewState["RequestUrl"].ToString().ToLower().Contains("advertisement_update.aspx")) Redirect("../Admin_Main.aspx");
            else Redirect(this.ViewState["RequestUrl"].ToString()); 
        }

        private bool IsLocalUrl(string url)
        {
            if (string.IsNullOrEmpty(url)) return false;
            url = url.Trim();
            if (url.Length == 0) return false;
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                return (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                    && string.Equals(uri.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase);
            }
            return url.IndexOf('\\') < 0 && !url.StartsWith("//") && Uri.TryCreate(url, UriKind.Relative, out uri);
        }

        #region 加载界面基本内容
        /// <summary>
        /// 加载界面基本内容
        /// </summary>
        public void LoadBase()
        {
            try
            {
                // UrlReferrer is null when no referrer was sent; ToString then throws, and the
                // empty catch leaves RequestUrl unset.
                this.ViewState["RequestUrl"] = Request.UrlReferrer.ToString();
            }
            catch { }

            // A non-empty "refer" query value replaces the referrer; it is checked only later, by
            // IsLocalUrl on submit.
            if (!TypeHelper.IsEmpty(RequestHelper.RequestString("refer")))
            {
                this.ViewState["RequestUrl"] = RequestHelper.RequestString("refer");
            }

            if (TypeHelper.IsEmpty(RequestHelper.RequestString("AjaxPostBack")))
            {
                List<AdvscontentInfo> model = mAdvscontentManage.GetNotValidList();
                string spaceUsedAdDelValue = "";
                bool spaceUsedAdDelBool = false;
                if (model == null || model.Count == 0) spaceusedAdDel.InnerHtml = "无";
                else
                {
                    spaceUsedAdDelBool = true;
                    foreach (AdvscontentInfo oinfo in model)
                    {
                        // The ids are joined with a leading comma: ads 3, 8 and 12 build
                        // ",3,8,12", and removing the first character leaves "3,8,12".
                        spaceUsedAdDelValue += "," + oinfo.AdID.ToString();
                    }

                    if (spaceUsedAdDelValue.Length > 0) spaceUsedAdDelValue = spaceUsedAdDelValue.Remove(0, 1);
                }

                List<AdvscontentInfo> modelup = mAdvscontentManage.GetValidAndStaticList();
                string spaceUsedAdUpdateValue = "";
                bool spaceUsedAdUpdateBool = false;
                if (modelup == null || modelup.Count == 0) spaceusedAdUpdate.InnerHtml = "无";
                else
                {
                    spaceUsedAdUpdateBool = true;
                    foreach (AdvscontentInfo oinfo in modelup)
                    {
                        spaceUsedAdUpdateValue += "," + oinfo.AdID.ToString();
                    }

                    if (spaceUsedAdUpdateValue.Length > 0) spaceUsedAdUpdateValue = spaceUsedAdUpdateValue.Remove(0, 1);
                }

                // The literal's own text is the format template: {0} and {1} receive the delete
                // and update id lists, and {2} and {3} receive lowercase "true" or "false". The
                // markup must therefore keep these placeholders and double any other literal
                // braces.
                ltJS.Text=string.Format(ltJS.Text, spaceUsedAdDelValue, spaceUsedAdUpdateValue, spaceUsedAdDelBool.ToString().ToLower(), spaceUsedAdUpdateBool.ToString().ToLower());
            }
            else
            {
                DoAjaxPostBack();
            }
        }
        #endregion

        #region AJAX请求
        public void DoAjaxPostBack()
        {
            // Clears what was buffered so far, so that "OK" is not preceded by other output.
            Response.ClearHeaders();
            Response.ClearContent();

            string type = RequestHelper.RequestString("type");

            string ids = RequestHelper.RequestString("ids").Trim();

            int id = 0;


            // An unknown or empty type writes nothing, and the request goes on as a normal page
            // render.
            switch (type)
            {
                case "Del":
                    // ids is parsed as a single id here; a comma list or a non-number parses to 0,
                    // which is still passed on.
                    int.TryParse(ids, out id);
                    mAdvscontentManage.DeleteJSFile(id);
                    Response.Write("OK");
                    End();
                    break;
                case "Up":
                    int.TryParse(ids, out id);
                    mAdvscontentManage.UpdateJSFile(id);
                    Response.Write("OK");
                    End();
                    break;
                default:
                    break;
            }

        }
        #endregion
    }
}
