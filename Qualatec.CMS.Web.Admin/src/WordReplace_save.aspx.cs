/*
 * Add-or-edit page for word replacement rules. On first load BindData fills the type radio list
 * and preselects the type given by cid, or else the first one. LoadBase then loads the rule for
 * the id stored through InitRequestViewState and overwrites the fields and the selection. On
 * submit the three required fields are checked and the rule is loaded or created, then filled from
 * the form. A log entry is written as an update or an add depending on the id, and the save result
 * is reported before moving on to WordReplace_list.aspx.
 */
namespace Qualatec.CMS.Web.Admin
{
    using System;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Qualatec.Base.Common;
    using Qualatec.Base.Control;
    using Qualatec.CMS.Business;
    using Qualatec.CMS.Common;
    using Qualatec.CMS.Config;
    using Qualatec.CMS.Model;
    using Qualatec.CMS.Plugin;
    using Qualatec.CMS.UserManage;
    using Qualatec.CMS.Web.UI;

    /// <summary>
    /// WordReplace_save 的摘要说明。
    /// </summary>
    public class WordReplace_save : BaseAdmin
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Qualatec.Base.Control.TextBox txtName;
        protected Qualatec.Base.Control.RadioButtonList rbtType;
        protected Qualatec.Base.Control.TextBox txtOldValue;
        protected Qualatec.Base.Control.TextBox txtNewValue;
        protected Qualatec.Base.Control.TextBox txtNodeids;
        protected Qualatec.Base.Control.Button btnSubmit;

        /// <summary>
        /// Stays true until LoadBase finds an existing record.
        /// </summary>
        protected bool m_IsAdd = true;
        protected int m_id = 0;
        protected int m_cid = 0;
        /// <summary>
        /// Holds the selected type's text. LoadBase sets it to the rule name and then replaces it
        /// with the type text.
        /// </summary>
        protected string m_Title = "";
        /// <summary>
        /// Shared by LoadBase and btnSubmit_Click; each of them replaces it with a fresh lookup
        /// result.
        /// </summary>
        WordReplaceInfo mWordReplaceInfo = new WordReplaceInfo();
        WordReplaceManage mWordReplaceManage = new WordReplaceManage();

        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionKeys.PermissionEnum.ModifyWordReplace;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // cid is read on every request but is used only by BindData on first load.
            this.m_cid = RequestHelper.RequestInt("cid");

            if (!IsPostBack)
            {
                // BindData must run first: LoadBase selects the stored type and reads
                // SelectedItem.Text, and that only works once the radio list has items.
                BindData();
                LoadBase();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Name, old value and new value are required; the node id list may be empty.
            string str = "名称、待替换文字或替换后的值";
            if (!PageAssist.CheckForm(this.txtName, ref str)
                || !PageAssist.CheckForm(this.txtOldValue, ref str)
                || !PageAssist.CheckForm(this.txtNewValue, ref str)
                )
            {
                Alert(str);
            }
            else
            {
                int.TryParse(GetRequestViewState("id"), out m_id);
                mWordReplaceInfo = mWordReplaceManage.GetInfoById(m_id);
                if (mWordReplaceInfo == null)
                {
                    mWordReplaceInfo = new WordReplaceInfo();
                }
                // Only the name is stripped of HTML. The old value, new value and node ids are
                // stored exactly as typed, without trimming.
                mWordReplaceInfo.WordReplaceName = Utils.RemoveHtml(txtName.Text);
                // The selected radio value is stored as the numeric type.
                mWordReplaceInfo.Type = TypeHelper.ParseInt(this.rbtType.SelectedValue);
                mWordReplaceInfo.OldValue = this.txtOldValue.Text;
                mWordReplaceInfo.NewValue = this.txtNewValue.Text;
                mWordReplaceInfo.Nodeids = this.txtNodeids.Text;
                // AddTime and AddUserId are reset on every save, updates included.
                mWordReplaceInfo.AddTime = this.GetAdminAddTime;
                mWordReplaceInfo.AddUserId = this.mUserBaseInfo.UserBaseId;

                // Both branches log against OperObject.Task; a positive id is logged as
                // SaveOrUpdate and any other id as Add.
                if (m_id > 0)
                {
                    SaveLog(LogKeys.OperObject.Task, LogKeys.OperResult.SaveOrUpdate);
                }
                else
                {
                    SaveLog(LogKeys.OperObject.Task, LogKeys.OperResult.Add);
                }
                SubmitAlertAndThisNewLocation(mWordReplaceManage.Save(mWordReplaceInfo), "WordReplace_list.aspx");
            }
        }

        public void LoadBase()
        {
            // A missing or non-numeric id gives 0, and the page then stays in add mode.
            int.TryParse(InitRequestViewState("id"), out m_id);

            mWordReplaceInfo = mWordReplaceManage.GetInfoById(m_id);
            if (mWordReplaceInfo != null)
            {
                m_IsAdd = false;
                m_Title = mWordReplaceInfo.WordReplaceName;
                this.txtName.Text = mWordReplaceInfo.WordReplaceName;
                this.rbtType.SelectedValue = mWordReplaceInfo.Type.ToString();
                this.txtOldValue.Text = mWordReplaceInfo.OldValue;
                this.txtNewValue.Text = mWordReplaceInfo.NewValue;
                this.txtNodeids.Text = mWordReplaceInfo.Nodeids;
                m_Title = this.rbtType.SelectedItem.Text;
            }
        }

        public void BindData()
        {
            // The type list is built from PageAssist using the admin root path.
            this.rbtType.DataSource = PageAssist.GetAllWordReplaceType(CMSConfig.AdminRoot);
            this.rbtType.DataBind();
            // A positive cid preselects the item with that value; for example, cid=2 selects the
            // item whose value is "2". Otherwise the first item is selected.
            if (this.m_cid > 0)
            {
                this.rbtType.SelectedValue = m_cid.ToString();
                m_Title = this.rbtType.SelectedItem.Text;
            }
            else
                this.rbtType.SelectedIndex = 0;
        }
    }
}
