/*
 * Lets an admin edit the sex and password on the record returned by m_IAdminUser.getUserBaseInfo.
 * Demo installations get an alert from Page_Load instead. Otherwise the first request fills the
 * form, and submit reloads that record, applies the sex choice and any new password as an MD5
 * hash, saves it and logs the change.
 */
namespace Qualatec.CMS.Web.Admin
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Qualatec.Base.Common;
    using Qualatec.CMS.Config;
    using Qualatec.CMS.Common;
    using Qualatec.CMS.Model;
    using Qualatec.CMS.Business;
    using Qualatec.CMS.Plugin;
    using Qualatec.CMS.UserManage;
    using Qualatec.CMS.Web.UI;

    public class UserSelf_save : Qualatec.CMS.Web.UI.BaseAdmin
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Qualatec.Base.Control.TextBox txtLogName;
        protected Qualatec.Base.Control.TextBox txtName;
        protected Qualatec.Base.Control.RadioButtonList rbtSex;
        protected Qualatec.Base.Control.TextBox txtPWD1;
        protected Qualatec.Base.Control.TextBox txtPWD2;
        protected Qualatec.Base.Control.Button btnSubmit;
        protected string m_title = "添加";
        protected AdminUserInfo mAdminUserBaseInfo = new AdminUserInfo();
        protected string strpwdInfo = "";

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (VersionLimit.IsDemo)
            {
                ExecuteJsWidthEnd("alert('当前Demo版本不支持个人信息修改!');");
                return;
            }

            if (!this.IsPostBack)
            {
                this.LoadBase();
            }
        }

        protected void btnSubmit_Click(object sender, System.EventArgs e)
        {
            mAdminUserBaseInfo = (AdminUserInfo)m_IAdminUser.getUserBaseInfo();
            strpwdInfo = "如果未输入，则不修改密码";

            // The first option (index 0) sets Sex to true and any other option sets it to false,
            // matching LoadBase, which selects by the lowercased boolean value.
            mAdminUserBaseInfo.Sex = (rbtSex.SelectedIndex > 0 ? false : true);
            // A record with no stored password gets the MD5 of the configured default new
            // password, so an empty hash is not saved.
            mAdminUserBaseInfo.LogPWD = TypeHelper.IsEmpty(mAdminUserBaseInfo.LogPWD) ? MD5.MD5Normal(SYSConfig.GetSettingP(SettingKeys.NewDefaultPwdKey)):mAdminUserBaseInfo.LogPWD;

            // Leaving the password box blank keeps the current hash, as strpwdInfo tells the user.
            if (!TypeHelper.IsEmpty(txtPWD1.Text.Trim()))
            {
                mAdminUserBaseInfo.LogPWD = MD5.MD5Normal(txtPWD1.Text.Trim());
            }
            SubmitAlert(m_IAdminUser.SaveUserInfo(mAdminUserBaseInfo));
            base.SaveLog(LogKeys.OperObject.System, LogKeys.OperResult.UpData, mAdminUserBaseInfo.UserBaseId.ToString());
        }

        public void LoadBase()
        {
            mAdminUserBaseInfo = (AdminUserInfo)m_IAdminUser.getUserBaseInfo();
            strpwdInfo = "如果未输入，则不修改密码";
            // Keeps the loaded record in page view state under the name model.
            InitPageViewState("model",mAdminUserBaseInfo);
            m_title = "编辑";
            this.txtLogName.Text = mAdminUserBaseInfo.LogName;
            this.txtName.Text = mAdminUserBaseInfo.Name;
            this.rbtSex.SelectedValue = mAdminUserBaseInfo.Sex.ToString().ToLower();
         
        }
		
    }
}
