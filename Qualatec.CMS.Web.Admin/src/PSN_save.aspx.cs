/*
 * Adds or edits a site record: name, type, time zone, URL, root directory, description and XML. On
 * first load, the type and time-zone drop-downs are filled. For an existing id, the form fields
 * are also filled and the record is cached in view state; for a new record, the add-limit check
 * runs instead. Submit requires name, URL and root, reloads the record, copies the form values
 * onto it, and creates a root directory that starts with "/" if it is missing. For an existing
 * site whose URL changed, PSNManage updates the dependent URLs before the save. The result is
 * logged and the browser returns to PSN_list.aspx.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Qualatec.Base;
using Qualatec.Base.Common;
using Qualatec.Base.Control;
using Qualatec.CMS.Model;
using Qualatec.CMS.Common;
using Qualatec.CMS.Config;
using Qualatec.CMS.Business;
using Qualatec.CMS.Web.UI;

namespace Qualatec.CMS.Web.Admin
{
    public class PSN_save : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox txtName;
        protected DropDownList ddlType;
        protected DropDownList ddlTime;
        protected TextBox txtRoot;
        protected TextBox txtUrl;
        protected Qualatec.CMS.Controls.HiddenField hidURL;
        protected TextBox txtDescription;
        protected TextBox txtXML;
        protected Button btnSubmit;

        protected bool m_IsAdd = true;
        protected int m_id = 0;
        protected string m_Title = "";
        private PSNInfo mPSNInfo = new PSNInfo();
        private PSNManage mPSNManage = new PSNManage();

        protected override void SubPageInit()
        {
            m_SubPagePermission = Plugin.PermissionKeys.PermissionEnum.AddChangeDeletePSN;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                LoadBase();
                BindData();
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Only the name, URL and root boxes are required; the description may be left empty.
            string strErrtmp = "站点名称 、域名、目录 或描述";
            if (PageAssist.CheckForm(txtName, ref strErrtmp) && PageAssist.CheckForm(txtUrl, ref strErrtmp) && PageAssist.CheckForm(txtRoot, ref strErrtmp))
            {
                int.TryParse(GetRequestViewState("id"), out m_id);
                PSNInfo oPSNInfoOld = null;
                if (m_id > 0)
                {
                    // Reloads from storage instead of using the view-state copy. If the stored
                    // record is gone, a new PSNInfo is used and the URL update is skipped.
                    mPSNInfo = mPSNManage.GetInfoById(m_id);
                    if (mPSNInfo == null)
                    {
                        mPSNInfo = new PSNInfo();
                    }
                    else
                    {
                        // This view-state copy holds the values shown at first load and is used
                        // only for comparing the old URL.
                        oPSNInfoOld = (PSNInfo)GetPageViewState("model");
                    }
                }
                mPSNInfo.Name = Utils.RemoveHtml(txtName.TextTrim);
                mPSNInfo.Type = TypeHelper.ParseInt(ddlType.SelectedValue);
                mPSNInfo.TimeZoneId = TypeHelper.ParseInt(ddlTime.SelectedValue);
                mPSNInfo.Url = txtUrl.Text;
                mPSNInfo.Root = txtRoot.Text;
                // Only a root starting with "/" is mapped to disk. For example, "/site2" goes
                // through Server.MapPath and is created if absent, while "site2" is stored with no
                // directory check.
                if (mPSNInfo.Root.IndexOf("/") == 0)
                {
                    if (FileUtil.CheckPathAndCreate(Server.MapPath(mPSNInfo.Root), true) == false)
                    {
                        Alert("保存失败，\n原因：目录不存在，创建目录出错。");
                        return;
                    }

                }
                mPSNInfo.Description = txtDescription.Text;
                mPSNInfo.Xml = txtXML.Text;
                //更新站点对应的栏目地址
                if (oPSNInfoOld != null)
                {
                    // Trailing slashes are trimmed only on edits. A URL ending in "//" loses both
                    // slashes, and the trimmed value is what gets compared and saved.
                    while (mPSNInfo.Url.Trim().EndsWith("/"))
                    {
                        mPSNInfo.Url = mPSNInfo.Url.Trim().Remove(mPSNInfo.Url.Trim().Length - 1);
                    }
                    if (oPSNInfoOld.Url != mPSNInfo.Url)
                    {
                        // Runs before Save, and only when the URL really changed.
                        this.mPSNManage.UpdateUrl(oPSNInfoOld, mPSNInfo);
                    }
                }
                EnumSubmitResult _result = mPSNManage.Save(mPSNInfo);
                if (m_id > 0) SaveLog(Plugin.LogKeys.OperObject.CMSPSN, Plugin.LogKeys.OperResult.Edit, m_id.ToString());
                else SaveLog(Plugin.LogKeys.OperObject.CMSPSN, Plugin.LogKeys.OperResult.Add, mPSNInfo.psnid.ToString());
                SubmitAlertAndThisNewLocation(_result, "PSN_list.aspx");
            }
            else
            {
                Alert(strErrtmp);
            }

        }
        public void LoadBase()
        {
            // Stores the request id for later postbacks; 0 means a new site.
            int.TryParse(InitRequestViewState("id"), out m_id);
        
                if (m_id > 0)
                {
                    mPSNInfo = mPSNManage.GetInfoById(m_id);
                    if (mPSNInfo != null)//修改
                    {
                        // Cached so that btnSubmit_Click can compare the old URL.
                        InitPageViewState("model", mPSNInfo);
                        m_IsAdd = false;
                        m_Title = mPSNInfo.Name;
                        txtName.Text = mPSNInfo.Name;
                        ddlType.SelectedValue = mPSNInfo.Type.ToString();
                        ddlTime.SelectedValue = mPSNInfo.TimeZoneId.ToString();
                        txtUrl.Text = mPSNInfo.Url;
                        hidURL.Value = mPSNInfo.Url;
                        txtRoot.Text = mPSNInfo.Root;
                        txtDescription.Text = mPSNInfo.Description;
                        txtXML.Text = mPSNInfo.Xml.ToString();
                    }
                    
                }
                else
                    AlertForNoPermissionAddPSN(mPSNManage.IsOverFlow());
                
            
            
        }
        public void BindData()
        {
            // Type options come from the admin-root configuration, and time zones are ordered by
            // TimeZoneId.
            ddlType.DataSource = PageAssist.GetAllPSNType(CMSConfig.AdminRoot);
            ddlType.DataBind();

            TimeZoneManage timeZoneManage = new TimeZoneManage();
            ddlTime.DataSource = timeZoneManage.GetListByCondition(0, "", "TimeZoneId");
            ddlTime.DataBind();
        }
    }
}
