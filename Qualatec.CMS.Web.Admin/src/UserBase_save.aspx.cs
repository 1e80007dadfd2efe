/*
 * Creates a new admin user or edits an existing one, depending on whether the id parameter names a
 * stored user. LoadBase fills the form for an edit. The submit handler checks the required names,
 * rejects a login name already in use, applies the password rule and writes a log entry. It then
 * saves, shows the result and moves to the user list.
 */
using System;
using Qualatec.Base;
using Qualatec.Base.Common;
using Qualatec.CMS.Common;
using static Qualatec.CMS.Plugin.PermissionKeys;
using Qualatec.CMS.UserManage;
using Qualatec.CMS.Web.UI;

namespace Qualatec.CMS.Web.Admin
{
    public class UserBase_save : BaseAdmin
    {
        protected int m_id = 0;
        protected string m_title = "添加";
        protected AdminUserInfo mAdminUserBaseInfo = new AdminUserInfo();
        /// <summary>
        /// Hint shown next to the password boxes; it switches to the "leave blank to keep" text
        /// once an existing user is edited.
        /// </summary>
        protected string strpwdInfo = "新增用户需指定密码";

        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionEnum.SystemManage_User;
        }


        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Qualatec.Base.Control.TextBox txtLogName;
        protected Qualatec.Base.Control.TextBox txtName;
        protected Qualatec.Base.Control.RadioButtonList rbtSex;
        protected Qualatec.Base.Control.TextBox txtPWD1;
        protected Qualatec.Base.Control.TextBox txtPWD2;
        protected Qualatec.Base.Control.Button btnSubmit;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadBase();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string strTip = "登录名 、用户昵称";
            // Nickname is checked before login name; CheckForm updates strTip through ref with the
            // message that Alert shows.
            if (!PageAssist.CheckForm(txtName, ref strTip) ||
                !PageAssist.CheckForm(txtLogName, ref strTip))
            {
                Alert(strTip);
                return;
            }
            int.TryParse(GetRequestViewState("id"), out m_id);
            mAdminUserBaseInfo = m_IAdminUser.getUserBaseInfo(m_id) as AdminUserInfo;
            // No stored user means a new one: the login name must not exist at all, and
            // LastLogTime starts at the current time.
            if (null == mAdminUserBaseInfo)
            {
                mAdminUserBaseInfo = new AdminUserInfo();
                strTip = "已存在[ {0} ]用户名";
                if (m_IAdminUser.GetUserListByCondition(0, " and LogName='" + Utils.ChkSQL(txtLogName.Text.Trim()) + "' ","").Count > 0)
                {
                    Alert(string.Format(strTip, Utils.ChkSQL(txtLogName.Text.Trim())));
                    return;
                }
                mAdminUserBaseInfo.LastLogTime = DateTime.Now;
            }
            else
            {
                // For an edit, uniqueness is checked only when the login name changes, so saving
                // under the same name is allowed.
                if (mAdminUserBaseInfo.LogName.Trim() != txtLogName.Text.Trim())
                {
                    strTip = "已存在[ {0} ]用户名";
                    if (m_IAdminUser.GetUserListByCondition(0, " and LogName='" + Utils.ChkSQL(txtLogName.Text.Trim()) + "' ","").Count > 0)
                    {
                        Alert(string.Format(strTip, Utils.ChkSQL(txtLogName.Text.Trim())));
                        return;
                    }
                }
            }
            strpwdInfo = "如果未输入，则不修改密码";

            mAdminUserBaseInfo.LogName = txtLogName.Text;
            mAdminUserBaseInfo.Name = txtName.Text;
            // Index 0, or no selection at all, stores true.
            mAdminUserBaseInfo.Sex = (rbtSex.SelectedIndex <= 0);

            // A user without a stored password hash must get one now; for an existing user, a
            // blank box keeps the current hash.
            if (TypeHelper.IsEmpty(mAdminUserBaseInfo.LogPWD) && TypeHelper.IsEmpty(txtPWD1.Text.Trim()))
            {
                Alert("新增用户需指定密码");
                return;
            }

            mAdminUserBaseInfo.LogPWD = (TypeHelper.IsEmpty(mAdminUserBaseInfo.LogPWD) ? MD5.MD5Normal("123456") : mAdminUserBaseInfo.LogPWD);
            // A typed password replaces the hash with MD5.MD5Normal of the trimmed text.
            if (!TypeHelper.IsEmpty(txtPWD1.Text.Trim())) mAdminUserBaseInfo.LogPWD = MD5.MD5Normal(txtPWD1.Text.Trim());

            // Logging happens before SaveUserInfo, so it records the attempt whatever the save
            // outcome.
            if (m_id > 0)
            {
                //修改
                SaveLog(Plugin.LogKeys.OperObject.UserInfoManage, Plugin.LogKeys.OperResult.Modify, m_id.ToString());
            }
            else
            {
                //新增
                SaveLog(Plugin.LogKeys.OperObject.UserInfoManage, Plugin.LogKeys.OperResult.Add, mAdminUserBaseInfo.UserBaseId.ToString());
            }
            if (m_IAdminUser.SaveUserInfo(mAdminUserBaseInfo))
            {
                SubmitAlertAndThisNewLocation(EnumSubmitResult.Success, "UserBase_list.aspx");
            }
            else
            {
                SubmitAlertAndThisNewLocation(EnumSubmitResult.Fail, "UserBase_list.aspx");
            }
        }

        public void LoadBase()
        {
            int.TryParse(InitRequestViewState("id"), out m_id);
            if (m_id > 0)
            {
                mAdminUserBaseInfo = m_IAdminUser.getUserBaseInfo(m_id) as AdminUserInfo;
                if (null != mAdminUserBaseInfo)
                {
                    strpwdInfo = "如果未输入，则不修改密码";
                    InitPageViewState("model", mAdminUserBaseInfo);
                    m_title = "编辑";
                    txtLogName.Text = mAdminUserBaseInfo.LogName;
                    txtName.Text = mAdminUserBaseInfo.Name;
                    // The bool becomes "true" or "false", which must match a radio item value.
                    rbtSex.SelectedValue = mAdminUserBaseInfo.Sex.ToString().ToLower();
                }
            }
        }
    }
}
