/*
 * Edits the permission set and node assignment of one admin user, chosen by the id parameter.
 * LoadBase loads the user, fills three checkbox groups from permission lists under parent ids 1, 4
 * and 8, and ticks the ones found in the user's PermissionIds string. The submit handler rebuilds
 * that string from the ticked boxes, saves it with the node ids, logs the change, and calls
 * LoadBase again to show the saved state. Both sides use one format in which every id is wrapped
 * by m_interval.
 */
using System;
using System.Collections.Generic;
using Qualatec.Base.Common;
using static Qualatec.CMS.Plugin.PermissionKeys;
using Qualatec.CMS.UserManage;
using Qualatec.CMS.Web.UI;

namespace Qualatec.CMS.Web.Admin
{
    public class UserBasePermission_save : BaseAdmin
    {
        protected int m_id =0;
        /// <summary>
        /// Login name shown on the page; it keeps this placeholder when no user is loaded.
        /// </summary>
        protected string m_logName = "不存在";
        protected AdminUserInfo mAdminUserBaseInfo = new AdminUserInfo();

        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionEnum.SystemManage_User;
        }

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Qualatec.Base.Control.CheckBoxList chkPluginList;
        protected Qualatec.Base.Control.CheckBoxList chkSysManageList;
        protected Qualatec.Base.Control.CheckBoxList chkNodeManageList;
        protected Qualatec.Base.Control.TextBox txtNodeids;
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
            // The user is reloaded from storage on every submit, so only PermissionIds and NodeIds
            // are changed on the saved object.
            int.TryParse(GetRequestViewState("id"), out m_id);
            mAdminUserBaseInfo = m_IAdminUser.getUserBaseInfo(m_id) as AdminUserInfo;
            if (null != mAdminUserBaseInfo)
            {
                // The string starts with the separator and each id is followed by it: ids 3 and 12
                // with separator S become S3S12S. CheckBoxManageListInit can then test S3S without
                // matching 13.
                string strPermissionids = m_interval;
                foreach (System.Web.UI.WebControls.ListItem item in chkSysManageList.Items)
                {
                    if (item.Selected) strPermissionids += item.Value + m_interval;
                }
                foreach (System.Web.UI.WebControls.ListItem item in chkPluginList.Items)
                {
                    if (item.Selected) strPermissionids += item.Value + m_interval;
                }
                foreach (System.Web.UI.WebControls.ListItem item in chkNodeManageList.Items)
                {
                    if (item.Selected) strPermissionids += item.Value + m_interval;
                }
                mAdminUserBaseInfo.PermissionIds = strPermissionids;
                // Compared before NodeIds is overwritten, so only a real change reloads the left
                // navigation frame.
                bool blnNodeChange = mAdminUserBaseInfo.NodeIds.Trim() != txtNodeids.Text.Trim();
                mAdminUserBaseInfo.NodeIds = txtNodeids.Text.Trim();
                // SubmitAlert reports the save result; the log entry below is written whatever
                // that result is.
                SubmitAlert(m_IAdminUser.SaveUserInfo(mAdminUserBaseInfo));
                if (blnNodeChange) ExecuteJs("top.frames[\"leftwin\"].window.location.reload(true);");
                SaveLog(Plugin.LogKeys.OperObject.UserInfoManage, Plugin.LogKeys.OperResult.Modify, m_id.ToString());
            }
            // Runs even when the user was not found, so LoadBase re-reads the id and shows its own
            // alert.
            LoadBase();
        }

        public void LoadBase()
        {
            // Nothing is loaded for a missing or non-positive id.
            int.TryParse(InitRequestViewState("id"), out m_id);
            if (m_id > 0)
            {
                mAdminUserBaseInfo = m_IAdminUser.getUserBaseInfo(m_id) as AdminUserInfo;
                if (null != mAdminUserBaseInfo)
                {
                    InitPageViewState("model", mAdminUserBaseInfo);
                    m_logName = mAdminUserBaseInfo.LogName;
                    txtNodeids.Text = mAdminUserBaseInfo.NodeIds;
                    CheckBoxManageListInit();
                }
                else
                {
                    string strTip = "该用户不存在！";
                    Alert(strTip, "UserBase_list.aspx");
                }
            }
        }

        /// <summary>
        /// Each group is cleared and refilled in one loop, so Items[i] is always the item just
        /// added for list[i].
        /// </summary>
        public void CheckBoxManageListInit()
        {
            string strInterval = m_interval;
            List<UserPermissionInfo> list = GetPermissionListByParentId(1);
            chkSysManageList.Items.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                chkSysManageList.Items.Add(new System.Web.UI.WebControls.ListItem(list[i].Description, list[i].UserRightCodeId.ToString()));
                // The id is wrapped in the separator before the test, matching the format
                // btnSubmit_Click writes.
                if (mAdminUserBaseInfo.PermissionIds.Contains(strInterval + list[i].UserRightCodeId.ToString() + strInterval))
                {
                    chkSysManageList.Items[i].Selected = true;
                }
            }
            list = GetPermissionListByParentId(4);
            chkPluginList.Items.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                chkPluginList.Items.Add(new System.Web.UI.WebControls.ListItem(list[i].Description, list[i].UserRightCodeId.ToString()));
                if (mAdminUserBaseInfo.PermissionIds.Contains(strInterval + list[i].UserRightCodeId.ToString() + strInterval))
                {
                    chkPluginList.Items[i].Selected = true;
                }
            }
            list = GetPermissionListByParentId(8);
            chkNodeManageList.Items.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                chkNodeManageList.Items.Add(new System.Web.UI.WebControls.ListItem(list[i].Description, list[i].UserRightCodeId.ToString()));
                if (mAdminUserBaseInfo.PermissionIds.Contains(strInterval + list[i].UserRightCodeId.ToString() + strInterval))
                {
                    chkNodeManageList.Items[i].Selected = true;
                }
            }
        }
    }
}
