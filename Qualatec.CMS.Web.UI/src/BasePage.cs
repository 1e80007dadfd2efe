/*
 * Supplies shared behaviour for the CMS's WebForms pages: writing script back to the browser,
 * logging unhandled errors and operations, and wrapping redirects. BaseAdmin builds on that for
 * back-office pages: during OnInit it checks login, lets the subclass set its permission key,
 * checks that permission, and then stamps the page title. The three SwfUpload pages share session
 * state. Upload saves an image and appends it to the "admin_uploadfiles" list, returning the
 * list's count. Thumbnail later reads an entry from that list by its 1-based position and clears
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Newtonsoft.Json;
using Qualatec.CMS.Business;
using Qualatec.CMS.Config;
using Qualatec.CMS.Model;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.UserManage;
using Qualatec.Base;
using Qualatec.Base.Common;

namespace Qualatec.CMS.Web.UI
{
    public class BasePage : System.Web.UI.Page
    {
        public void AlertDialog(string strmessage)
        {
            // JavaScriptStringEncode escapes quotes and backslashes in the message so that it
            // cannot close the double-quoted literal passed to ShowError.
            PageHelper.ExecuteJs(this.Page, "ShowError(\"" + HttpUtility.JavaScriptStringEncode(strmessage) + "\");");
        }

        public void Alert(string mess)
        {
            PageHelper.Alert(Page, mess);
        }
        public void Alert(string mess,string url)
        {
            PageHelper.Alert(Page, mess,url);
        }

        public void ParentReset()
        {
            // The response is ended straight after the script, so nothing rendered later in the
            // page lifecycle reaches the frame that calls parent.reset.
            Response.Write("<script>parent.reset();</script>");
            Response.End();
        }

        public void ParentClose()
        {
            Response.Write("<script>parent.close_dialog();</script>");
            Response.End();
        }

        public void ExecuteJs(string js)
        {
            PageHelper.ExecuteJs(Page, js);
        }

        public void ExecuteJsWidthEnd(string js)
        {
            // The js text is written unencoded inside the script tag, so callers must escape any
            // values they embed in it. Response.End then stops the request, so code after a call
            // to this method does not run.
            Response.Write("<script>" + js + "</script>");
            Response.End();
        }

        //错误处理方法，此介面被引发(raise)后执行的方法，继承至传统的System.Web.UI.Page。预设值是不执行任何动作
        protected override void OnError(EventArgs e)
        {
            // GetLastError returns the exception that raised this event, and its message, source
            // and stack trace go into the log detail.
            Exception ex = Server.GetLastError();

            //捕获异常然后写入日志

            Qualatec.CMS.Business.LogManage logManage = new Qualatec.CMS.Business.LogManage();

            Qualatec.CMS.Model.LogInfo log = new Qualatec.CMS.Model.LogInfo();
            //此类为：日志实体，用于向日志业务类传递参数。

            log.AddTime = DateTime.Now;
            //为日志所包含字段：AddTime赋值

            Qualatec.CMS.UserManage.AdminUserInfo m_AdminUserInfo = (Qualatec.CMS.UserManage.AdminUserInfo)Qualatec.CMS.Plugin.IAdminUserAccess.GetInstance().getUserBaseInfo();

            // With no logged-in admin, a placeholder user with id 0 stands in, so the error is
            // still logged.
            if (m_AdminUserInfo == null)
            { m_AdminUserInfo = new AdminUserInfo(); m_AdminUserInfo.UserBaseId = 0; }
            
            log.AddUserId = m_AdminUserInfo.UserBaseId;
            //为日志所包括的管理员ID赋值。

            log.Detail = Qualatec.CMS.Plugin.ILogAccess.GetInstance().SysLog(ex, ex.Message, ex.Source, ex.StackTrace);

            // Type 1 marks the entry as an error log, as opposed to the operation logs written by
            // SaveLog.
            log.Type = 1;
            //日志类型设置
            logManage.Save(log);

            base.OnError(e);
        }

        /// <summary>
        /// 操作日志
        /// </summary>
        /// <param name="action">操作动作</param>
        /// <param name="result">操作结果</param>
        protected void SaveLog(LogKeys.OperObject action, LogKeys.OperResult result)
        {
            ILog log = ILogAccess.GetInstance();
            // The two enum values are written by name and joined with a colon, giving an entry
            // such as "X:Y".
            log.SaveLog(action + ":" + result);
        }

        /// <summary>
        /// 操作日志
        /// </summary>
        /// <param name="action">操作动作</param>
        /// <param name="result">操作结果</param>
        /// <param name="parm">附加参数</param>
        protected void SaveLog(LogKeys.OperObject action, LogKeys.OperResult result, string parm)
        {
            ILog log = ILogAccess.GetInstance();
            // The extra parameter becomes a third colon-separated part, for example "X:Y:42".
            log.SaveLog(action + ":" + result + ":" + parm);
        }
        
	    #region 页面跳转及页面传值类方法

        public void Redirect(string strURL)
        {
            // Passing false lets the rest of the page lifecycle keep running after the redirect
            // header is set, instead of ending the request.
            Response.Redirect(strURL, false);
        }
        public void End()
        {
            Response.End();
        }
        public void Transfer(string strURL)
        {
            // Server.Execute runs the other page and then returns here, so its output comes before
            // whatever this page writes next.
            Server.Execute(strURL);
        }

	    #endregion
    }

    public class BaseAdmin : BasePage
    {
        //还原导航文章显示方式
        public const string m_ContentDisplayOrderBY = " PubStatus desc,TopWeight desc,PubTime desc,DisplayOrder desc ";

        /// <summary>
        /// Subclasses set this, or the extra key below, in SubPageInit. CheckUserPermission then
        /// reads it during OnInit.
        /// </summary>
        protected Qualatec.CMS.Plugin.PermissionKeys.PermissionEnum m_SubPagePermission = 0;
        protected string m_strPagePermissionExtraKey = "";
        protected string m_strBaseAdminPageName = DBConfig.BaseAdminPageName + " -- " + Qualatec.CMS.Plugin.VersionLimit.strEnterpriseName;
        protected string m_interval = "|";

        /// <summary>
        /// Order matters here. CheckUserRight redirects anonymous users before anything else runs.
        /// SubPageInit must come before CheckUserPermission, because that is where a subclass fills
        /// in its permission fields.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //页面级别的权限将默认监测
            CheckUserRight();
            SubPageInit();
            CheckUserPermission();
            this.Page.Title = this.Page.Title + " -- " + Qualatec.CMS.Plugin.VersionLimit.strEnterpriseName;
            base.OnInit(e);
        }

        #region 自定义基类扩充方法

        /// <summary>
        /// 子页面初始化
        /// </summary>
        protected virtual void SubPageInit()
        {
        }

        /// <summary>
        /// 页面权限检查
        /// </summary>
        protected bool CheckUserPermission()
        {
            // A non-empty string key takes precedence, and the enum permission is checked only
            // when no key is given.
            if (!TypeHelper.IsEmpty(m_strPagePermissionExtraKey))
            {
                // When the check fails, AlertForNoPermission writes an alert and ends the
                // response, so the page never reaches Page_Load.
                return AlertForNoPermission(m_IAdminUser.CheckUserPermission(m_strPagePermissionExtraKey));
            }
            else
                return AlertForNoPermission(m_IAdminUser.CheckUserPermission(m_SubPagePermission));
        }

        #endregion

        #region 管理员操作公用方法

        protected IAdminUser m_IAdminUser
        {
            // Each access asks the plugin for its instance, so no user object is cached on the
            // page.
            get { return IAdminUserAccess.GetInstance(); }
        }

        protected AdminUserInfo mUserBaseInfo
        {
            get
            {
                // The "as" cast yields null when nobody is logged in or the plugin returns another
                // type, so callers must check for null.
                AdminUserInfo m_AdminUserInfo = m_IAdminUser.getUserBaseInfo() as AdminUserInfo;
                return m_AdminUserInfo;
            }
        }

        /// <summary>
        /// 在线管理员登陆
        /// </summary>
        protected bool AdminUserLogin(string strUsername, string strPWD)
        {
            return m_IAdminUser.AdminLogin(strUsername, strPWD);
        }

        /// <summary>
        /// Login Check 检查是否有登陆
        /// </summary>
        protected bool CheckifLogin()
        {
            return m_IAdminUser.CheckLogin();
        }

        /// <summary>
        /// Passing true to Redirect ends the request immediately. A "/" is added only when
        /// AdminIndexPage lacks one, so "admin" and "admin/" both become "admin/login.aspx".
        /// </summary>
        protected void CheckUserRight()
        {
            // The login page itself is excluded from the check, or every visit to it would
            // redirect to itself. The check looks only at the end of the requested file path.
            if (!m_IAdminUser.CheckLogin()
                && !(Request.FilePath.EndsWith("login.aspx", StringComparison.OrdinalIgnoreCase)))
                Response.Redirect(SYSConfig.AdminIndexPage + (SYSConfig.AdminIndexPage.EndsWith("/") ? "" : "/") + "login.aspx", true);
        }

        /// <summary>
        /// 获取管理员操作时间
        /// </summary>
        protected DateTime GetAdminAddTime
        {
            get { return DateTime.Now; }
        }

        /// <summary>
        /// 获取管理员名称
        /// </summary>
        protected string GetAdminNameById(int intadminId)
        {
            return m_IAdminUser.GetAdminNameById(intadminId);
        }

        protected List<UserPermissionInfo> GetPermissionListByParentId(int intParentid)
        {
            var ints = new List<UserPermissionInfo>();
            // Items that are not UserPermissionInfo are added as null, so the list keeps the same
            // length and order as the plugin's result.
            foreach (object obj in m_IAdminUser.GetPermissionListByParentId(intParentid))
            {
                ints.Add(obj as UserPermissionInfo);
            }
            return ints;
        }

        /// <summary>
        /// 获取已分配的结点
        /// </summary>
        /// <returns></returns>
        protected string GetEnabledNodeIds()
        {
            return m_IAdminUser.GetEnabledNodeIds();
        }

        /// <summary>
        /// 判断当前栏目是否可用
        /// </summary>
        /// <param name="intNodeId"></param>
        /// <returns></returns>
        protected bool CheckIsHavePermission(int intNodeId)
        {
            
            // The result is either the word "all" (checked case-insensitively after trimming) or a
            // comma-separated id list.
            string strEnableIDs = m_IAdminUser.GetEnabledNodeIds().Trim().ToLower();
            if (strEnableIDs == "all") return true;
            // Wrapping the list and the id in commas makes the match whole-number only: with
            // "3,7,12", node 7 matches ",7," but node 1 does not match inside 12.
            if (("," + strEnableIDs + ",").Contains("," + intNodeId + ",")) return true;
            return false;
        }

        #endregion

        #region 页面路由提示页面方法

        protected void SubmitAlert(bool blnIsOK)
        {
            if (blnIsOK)
            {
                Alert("操作成功");
            }
            else
                Alert("操作失败");
        }

        /// <summary>
        /// 根据操作结果提示
	    /// </summary>
	    /// <param name="enmResult">操作结果</param>
        protected void SubmitAlert(EnumSubmitResult enmResult)
        {
            // Enum values other than Success and Failed produce no message.
            switch (enmResult)
            {
                case EnumSubmitResult.Success:
                    Alert("操作成功");
                    break;
                case EnumSubmitResult.Failed:
                    Alert("操作失败");
                    break;
                default:
                    break;
            }
        }

        protected void SubmitAlertAndParReset(EnumSubmitResult enmResult)
        {
            switch (enmResult)
            {
                case EnumSubmitResult.Success:
                    // On success the response ends after the alert, and the parent frame's reset
                    // runs in the browser. On failure only the alert is shown.
                    ExecuteJsWidthEnd("alert('操作成功');parent.reset();");                    
                    break;
                case EnumSubmitResult.Failed:
                    Alert("操作失败");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 操作成功时执行页面跳转
        /// </summary>
        /// <param name="enmResult">操作结果</param>
        /// <param name="newUrl">跳转的新URL</param>
        protected void SubmitAlertAndParNewLocation(EnumSubmitResult enmResult, String newUrl)
        {
            switch (enmResult)
            {
                case EnumSubmitResult.Success:
                    // The URL is JavaScript-encoded so that quotes in it cannot end the
                    // single-quoted href literal.
                    ExecuteJsWidthEnd("alert('操作成功');parent.location.href='" + HttpUtility.JavaScriptStringEncode(newUrl) + "';");
                    break;
                case EnumSubmitResult.Failed:
                    Alert("操作失败");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 操作成功时执行页面跳转
        /// </summary>
        /// <param name="enmResult">操作结果</param>
        /// <param name="newUrl">跳转的新URL</param>
        protected void SubmitAlertAndThisNewLocation(EnumSubmitResult enmResult, String newUrl)
        {
            switch (enmResult)
            {
                case EnumSubmitResult.Success:
                    // This is the same as the parent version, except that the current window
                    // navigates to newUrl, not the parent frame.
                    ExecuteJsWidthEnd("alert('操作成功');window.location.href='" + HttpUtility.JavaScriptStringEncode(newUrl) + "';");
                    break;
                case EnumSubmitResult.Failed:
                    Alert("操作失败");
                    break;
                default:
                    break;
            }
        }
        

        protected void SubmitAlertDelete(EnumSubmitResult enmResult)
        {
            switch (enmResult)
            {
                case EnumSubmitResult.Success:
                    Alert("删除成功");
                    break;
                case EnumSubmitResult.Failed:
                    Alert("删除失败");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 删除链接所带的本会话令牌，其他网站发来的删除请求没有它
        /// </summary>
        protected string DeleteToken
        {
            get
            {
                // The token is created lazily, once per session, as a 32-character hex GUID. Every
                // later read in the same session returns the same value.
                if (Session["DeleteToken"] == null)
                    Session["DeleteToken"] = Guid.NewGuid().ToString("N");
                return Session["DeleteToken"].ToString();
            }
        }

        protected bool AlertForNoPermission(bool IsHavePermission)
        {
            if (IsHavePermission)
                return true;
            else
            {
                // Ending the response here stops the page lifecycle, so the false return value is
                // seen only by code that does not depend on it.
                ExecuteJsWidthEnd("alert('您没有权限进入该页面');");
                return false;
            }
        }

        protected void AlertForNoPermissionAddNode(bool IsOvewrFlow)
        {
            // Each of these limit checks does nothing when the flag is false. When it is true, it
            // writes its alert and ends the response.
            if (!IsOvewrFlow) return;
            ExecuteJsWidthEnd("alert('当前结点数量已超过最大限制!');");
        }
        protected void AlertForNoPermissionAddPSN(bool IsOvewrFlow)
        {
            if (!IsOvewrFlow) return;
            ExecuteJsWidthEnd("alert('当前PSN数量已超过最大限制!');");
        }
        protected void AlertForNoPermissionAddContent(bool IsOvewrFlow)
        {
            if (!IsOvewrFlow) return;
            ExecuteJsWidthEnd("alert('当前信息数量已超过最大限制!');");
        }
        protected void AlertForNoPermissionControl(bool IsHavePermission)
        {
            if (IsHavePermission) return;
            ExecuteJsWidthEnd("alert('当前版本没有此功能!');");
        }

        protected bool CheckIfEmptyAndAlert(String strMessage, params object[] args)
        {
            // The args are checked in order, and the first empty one produces a single alert and
            // returns true. An empty args array returns false.
            foreach (Object obj in args)
            {
                if (TypeHelper.IsEmpty(obj))
                {
                    Alert(strMessage);
                    return true;
                }
            }
            return false;
        }
        #endregion

        //页面状态

        protected string InitRequestViewState(string ResquestStr)
        {
            // Storing the request value in ViewState keeps it across postbacks, where the query
            // string may no longer carry it.
            string strValue = RequestHelper.RequestString(ResquestStr);
            ViewState[ResquestStr] = strValue;
            return ViewState[ResquestStr].ToString();
        }

        protected string GetRequestViewState(string ResquestStr)
        {
            // A missing key gives an empty string rather than null.
            if (ViewState[ResquestStr] != null)
                return ViewState[ResquestStr].ToString();
            else return "";
        }

        protected Object InitPageViewState(string name, object obj)
        {
            ViewState[name] = obj;
            return obj;
        }

        protected object GetPageViewState(string name)
        {
            return ViewState[name];
        }
    }

    public class SwfUpload_Thumbnail : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // ExecuteJsWidthEnd ends the response, so without the "jsNode" session entry the rest
            // of this handler does not run.
            if (Session["jsNode"] == null)
            {
                ExecuteJsWidthEnd("alert('请通过编辑器上传图片');");
            }

            string id = Request.QueryString["id"];
            // Clearing the response drops any markup already buffered, so the body holds only the
            // file name or the "Not Found" text.
            Response.Clear();

            if (id == null)
            {
                Response.StatusCode = 404;
                Response.Write("Not Found");
                Response.End();
            }

            List<AttachmentInfo> uploadfiles = Session["admin_uploadfiles"] as List<AttachmentInfo>;

            if (uploadfiles == null)
            {
                Response.StatusCode = 404;
                Response.Write("Not Found");
                Response.End();
            }

            // The id is the 1-based position that the upload page returns as its count. With three
            // uploads and id "3", this writes the FileName of entry index 2.
            if (uploadfiles.Count >= int.Parse(id))
            {
                Response.Write(uploadfiles[int.Parse(id) - 1].FileName);
                // After one successful read, the whole upload list is dropped from the session, so
                // a repeat request for the same id gets 404.
                Session["admin_uploadfiles"] = null;
                Response.End();
            }
            else
            {
                Response.StatusCode = 404;
                Response.Write("Not Found");
                Response.End();
            }
        }
    }

    public class ImagePage : BasePage
    {
        protected void DrawImage(string SessionName, int length)
        {
            // The negative expiry, the past absolute expiry and no-cache together make the browser
            // fetch a new image each time, so it always matches the code held in the session.
            Response.Expires = -1;
            Response.ExpiresAbsolute = DateTime.Now.AddSeconds(-1);
            Response.CacheControl = "no-cache";
            string ge = Qualatec.Base.Common.Utils.GetRandomCode(length);
            // The code is saved under the caller's session key before the image is drawn. The form
            // that checks the user's input must use that same key.
            Session[SessionName] = ge;
            System.IO.MemoryStream mstream = new System.IO.MemoryStream();
            // The image shows the code at a height of 20. The stream's bytes are written as a
            // JPEG, and the response then ends.
            mstream = Utils.IdentifyImg(ge, length, 20);
            Response.Clear();
            Response.ContentType = "image/jpeg";
            Response.BinaryWrite(mstream.ToArray());
            Response.End();
        }
    }

    public class BaseMember : BasePage
    {
    }

    public class SwfUpload_Default : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the session check runs here. Without "jsNode" the page writes an alert and
            // ends, otherwise it renders normally.
            if (Session["jsNode"] == null)
            {
                ExecuteJsWidthEnd("alert('请通过编辑器上传图片');");
            }
        }
    }

    public class BaseWeb : BasePage
    {

    }

    public class SwfUpload_Upload : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["jsNode"] == null)
            {
                ExecuteJsWidthEnd("alert('请通过编辑器上传图片');");
            }

            // When the editor settings in "jsNode" carry no savepath, files go to "/resource".
            string folder = "/resource";

            JavaScriptObject jsNode = (JavaScriptObject)Session["jsNode"];

            if (jsNode.ContainsKey("savepath"))
            {
                folder = jsNode["savepath"].ToString();
                folder += "/";

                // A "/" is appended and any double slash is collapsed, so both "/img" and "/img/"
                // become "/img/".
                folder = folder.Replace("//", "/");
            }

            bool chkAutomini = RequestHelper.RequestString("input_automini").ToLower().Trim() == "true";
            bool chkAddWater = RequestHelper.RequestString("chkPicWater").ToLower().Trim() == "true";
            int chkWater = RequestHelper.RequestInt("chkPicWaterSelect");

            int width = RequestHelper.RequestInt("input_width");
            int height = RequestHelper.RequestInt("input_height");

            string waterPic = string.Empty;

            if (jsNode.ContainsKey("WaterPic")) waterPic = jsNode["WaterPic"].ToString().Trim();

            Common.CMSImageHelper.WaterPicLocation picWaterLocationMap = Common.CMSImageHelper.WaterPicLocation.Bottom_right;
            // Only the values 1 to 5 are mapped to a watermark location. Any other value,
            // including 0 when the field is missing, keeps Bottom_right.
            if (chkWater >= 1 && chkWater <= 5)
            {
                picWaterLocationMap = (Common.CMSImageHelper.WaterPicLocation)Enum.ToObject(typeof(Common.CMSImageHelper.WaterPicLocation), chkWater);
            }

            AttachmentInfo m_attr = null;
            //针对编辑器中增加自动缩略图的功能
            if (width > 0 && height > 0)
            {
                if (chkAutomini)
                    m_attr = Common.CMSImageHelper.CMSImageUpLoadAutomini(0, folder, waterPic, "jpg|jpeg|gif|png", width, height, picWaterLocationMap);
                else
                    m_attr = Common.CMSImageHelper.CMSImageUpLoad(0, folder, waterPic, "jpg|jpeg|gif|png", width, height, picWaterLocationMap);
            }
            else            
                m_attr = Common.CMSImageHelper.CMSImageUpLoad(0, folder, waterPic, "jpg|jpeg|gif|png", picWaterLocationMap);
         
            // An empty ErrorDescription marks a successful upload, and a null result is treated as
            // a failure.
            if (m_attr != null && m_attr.ErrorDescription == "")
            {
                List<AttachmentInfo> uploadfiles = (List<AttachmentInfo>)Session["admin_uploadfiles"];

                if (uploadfiles == null)
                    uploadfiles = new List<AttachmentInfo>();

                // The list is put back into the session even when it already existed, so a newly
                // created list is stored before the entry is added.
                Session["admin_uploadfiles"] = uploadfiles;

                if (System.Web.HttpContext.Current.Session[Common.PageAssist.EditorUpLoadFieldKey] == null)
                    System.Web.HttpContext.Current.Session[Common.PageAssist.EditorUpLoadFieldKey] = "";

                uploadfiles.Add(m_attr);

                // Each new name goes in front of the earlier ones, each followed by "|". After
                // a.jpg and then b.jpg, the value reads "b.jpg|a.jpg|".
                System.Web.HttpContext.Current.Session[Common.PageAssist.EditorUpLoadFieldKey] = m_attr.FileName + "|" + System.Web.HttpContext.Current.Session[Common.PageAssist.EditorUpLoadFieldKey].ToString();

                if (width > 0 && height > 0)
                {
                    // The resized name adds the dimensions before the dot. With 120 by 90, "p.jpg"
                    // becomes "p_120×90.jpg", and this name is prepended too. The stored
                    // attachment is renamed to match after it has already been added to the list.
                    System.Web.HttpContext.Current.Session[Common.PageAssist.EditorUpLoadFieldKey] = m_attr.FileName.Replace(".", "_" + width + "×" + height + ".") + "|" + System.Web.HttpContext.Current.Session[Common.PageAssist.EditorUpLoadFieldKey].ToString();
                    m_attr.FileName = m_attr.FileName.Replace(".", "_" + width + "×" + height + ".");
                }

                Response.Clear();
                Response.StatusCode = 200;
                // The count is the 1-based position of the file just added, and it uses the same
                // numbering that the thumbnail page reads from its id.
                Response.Write(uploadfiles.Count);
                Response.End();
            }
            else
            {
                Response.Clear();
                // Status 500 with a fixed text tells the client that the upload failed.
                Response.StatusCode = 500;
                Response.Write("An error occured");
                Response.End();
            }
        }
    }
}
