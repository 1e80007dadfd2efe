/*
 * Handles the administrator sign-in form, and sends a visitor who is already signed in straight to
 * the admin index. On submit, it checks that the user name and code fields are filled and compares
 * the typed code, ignoring case, with the one kept in session. Only after that does it try the
 * credentials through AdminUserLogin. Success and failure are both logged. A successful login
 * returns the user to the referring page, unless that page is the login page itself.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using Qualatec.CMS.Config;
using Qualatec.CMS.Business;
using Qualatec.CMS.Model;
using Qualatec.CMS.Common;
using Qualatec.Base.Common;
using Qualatec.CMS.Web.UI;
namespace Qualatec.CMS.Web.Admin
{
    public class Login : BaseAdmin
    {
        protected HtmlForm loginform1;
        protected Qualatec.Base.Control.TextBox txtUserName;
        protected Qualatec.Base.Control.TextBox txtPassWord;
        protected Qualatec.Base.Control.TextBox Secode;
        protected Qualatec.Base.Control.Button btnSubmit;
        protected Qualatec.Base.Control.Label ErrorInfo;
 
        protected void Page_Load(object sender, EventArgs e)
        {
            // This check runs on postbacks as well as first loads.
            if (CheckifLogin()) Redirect("Admin_Index.aspx");
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // This is the label used in CheckForm's error text. The password box is not among the
            // checked fields, so an empty password still reaches AdminUserLogin.
            string strErrInfo = "用户名、密码或验证码";
            if (PageAssist.CheckForm(txtUserName, ref strErrInfo) && PageAssist.CheckForm(Secode, ref strErrInfo))
            {
                string strUserName = Utils.ChkSQL(txtUserName.Text.Trim());
                string strPassWord = Utils.ChkSQL(txtPassWord.TextTrim);
                string stSecode = Secode.Text.Trim();
                // A missing session code, for example after the session has expired, stops the
                // attempt before any credentials are checked.
                if (Session["CheckCode"] == null)
                {
                    AlertDialog("你可能长时间未进行操作，请重新输入验证码！");
                    return;
                }
                string strCheckCode = Session["CheckCode"].ToString();
                // The code is removed before the comparison, so each code gets exactly one try.
                // After a wrong guess, the next submit finds no code and asks for a new one.
                Session.Remove("CheckCode");
                if (strCheckCode.ToLower() != stSecode.ToLower())
                {
                    AlertDialog("验证码错误！");
                    return;
                }

                if (AdminUserLogin(strUserName, strPassWord))
                {
                    Plugin.LogKeys.OperObject loginObject = Plugin.LogKeys.OperObject.Login;
                    SaveLog(loginObject, Plugin.LogKeys.OperResult.Succeed);//记录操作
                    // A referrer such as Admin_Index.aspx?x=1 sends the user back there. A
                    // referrer containing login.aspx, in any letter case, goes to the configured
                    // admin index instead.
                    if (!RequestHelper.GetUrlReferrer().ToLower().Contains("login.aspx"))
                    {
                        Redirect(RequestHelper.GetUrlReferrer());
                    }
                    else
                    {
                        Redirect(SYSConfig.AdminIndexPage);
                    }
                    return;
                }
                // Reached only when login failed.
                AlertDialog("用户名或密码错误！");
                SaveLog(Plugin.LogKeys.OperObject.Login, Plugin.LogKeys.OperResult.FAILED);//记录操作

            }
            else
            {
                AlertDialog(strErrInfo);
            }

        }
    }
}
