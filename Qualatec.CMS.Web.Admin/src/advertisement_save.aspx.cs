/*
 * Creates or edits an advertisement. The "id" query value picks the mode: above zero edits that
 * record, and 0 or missing creates a new one. On a first load, LoadBase fills the expiry date and
 * time controls with a default one year ahead and stores upload settings in session; BindData then
 * overwrites those defaults from the stored record or proposes a page name. btnSubmit_Click
 * validates the inputs, enforces a unique page name, saves, regenerates the ad's script, links
 * editor uploads, logs, and returns to the list page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Qualatec.CMS.Web.Admin
{
    public partial class advertisement_save : UI.BaseAdmin
    {
        protected string m_Title = "广告信息保存";
        protected string m_strRefer = "advertisement_list.aspx";
        protected int intId = 0;
        protected CMS.Business.AdvscontentManage mAdvscontentManage = new Qualatec.CMS.Business.AdvscontentManage();
        protected CMS.Model.AdvscontentInfo mAdvscontentInfo = new Qualatec.CMS.Model.AdvscontentInfo();
        /// <summary>
        /// Logged as the associated data of each save.
        /// </summary>
        protected string m_ConfigTypeKey = CMS.Config.SYSConfig.AdsVar;
        protected string m_ParamKey = CMS.Config.SYSConfig.AdsParamTypeKey;
        /// <summary>
        /// Used after saving to attach files uploaded through the rich-text editor.
        /// </summary>
        private CMS.Business.ContentUpFileManage mContentUpFileManage = new Qualatec.CMS.Business.ContentUpFileManage();

        protected override void SubPageInit()
        {
            // Extra permission key for the base page, on top of the normal page permission.
            m_strPagePermissionExtraKey = "Plugin_Advertisement";
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            intId = Qualatec.Base.Common.RequestHelper.RequestInt("id");
            if (!IsPostBack)
            {
                LoadBase();
                BindData();
            }
        }
        /// <summary>
        /// Checks run in order and stop at the first empty field: page name, then name, then
        /// detail.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (txtPageName.Text.Trim() == "")
            {
                Alert("请输入生成文件名");
            }
            else if (txtName.Text.Trim() == "")
            {
                Alert("请输入广告名称");
            }
            else if (txtDetail.Text.Trim() == "")
            {
                Alert("请输入广告内容");
            }
            else
            {
                //判断文件名是否已存在
                CMS.Model.AdvscontentInfo advinfo = mAdvscontentManage.GetInfoByPageName(txtPageName.Text);
                // A record with the same page name blocks the save unless it is the record being
                // edited. For example, while editing id 5, a match on record 5 passes, but a match
                // on record 7 shows the alert.
                if (advinfo != null)
                {
                    if (intId > 0)
                    {
                        if (advinfo.AdID != intId)
                        {
                            Alert("输入生成文件名已存在，请修改");
                            return;
                        }
                    }
                    else
                    {
                        Alert("输入生成文件名已存在，请修改");
                        return;
                    }
                }
                if (intId > 0)
                {
                    // Each request builds a new page instance, so the record is reloaded here
                    // before the form values are copied onto it.
                    mAdvscontentInfo = mAdvscontentManage.GetInfoById(intId);
                    mAdvscontentInfo.UpdateTime = DateTime.Now;
                    mAdvscontentInfo.UpdateUserId = mUserBaseInfo.UserBaseId;
                }
                else
                {
                    // Only new records get the Add stamps; edits touch just the Update stamps.
                    mAdvscontentInfo = new CMS.Model.AdvscontentInfo();
                    mAdvscontentInfo.UpdateTime = DateTime.Now;
                    mAdvscontentInfo.UpdateUserId = mUserBaseInfo.UserBaseId;
                    mAdvscontentInfo.AddTime = DateTime.Now;
                    mAdvscontentInfo.AddUserId = mUserBaseInfo.UserBaseId;
                }

                mAdvscontentInfo.Detial = txtDetail.Text;
                mAdvscontentInfo.CustomersID = 0;
                // Only the value "1" counts as valid; any other selection stores false.
                mAdvscontentInfo.IsValid = rbtIsValid.SelectedValue == "1";
                mAdvscontentInfo.ShowModel = Qualatec.Base.Common.TypeHelper.ParseInt(rbtShowModel.SelectedValue);
                mAdvscontentInfo.Name = txtName.TextFilterSQL;
                mAdvscontentInfo.PageName = txtPageName.TextFilterSQL;
                mAdvscontentInfo.Redirect = txtRedirect.TextFilterSQL;
                try
                {
                    // Builds text such as "<date> 9:5:0" from the date box and the unpadded
                    // dropdown values. Any parse failure stores NullDateTime instead of rejecting
                    // the form.
                    mAdvscontentInfo.MaturityTime = Convert.ToDateTime(string.Format("{0} {1}:{2}:{3}", txtMaturityTime.Text,ddlHour.SelectedValue,ddlMinute.SelectedValue,ddlSecond.SelectedValue));
                }
                catch
                {
                    mAdvscontentInfo.MaturityTime = Qualatec.Base.GeneralData.NullDateTime;
                }

                //保存对象
                mAdvscontentManage.Save(mAdvscontentInfo);

                //{ 创建脚本
                mAdvscontentManage.UpdateAfterSave(mAdvscontentInfo, false);
                // Script generation runs after Save, working from the same saved object.
                mAdvscontentManage.UpdateJSFile(mAdvscontentInfo);
                // Editor uploads stored under EditorUpLoadFieldKey are linked to the current user
                // and the advertisement element.
                mContentUpFileManage.SaveEditorUpLoadFile(CMS.Common.PageAssist.EditorUpLoadFieldKey, mUserBaseInfo.UserBaseId, CMS.Common.AttributeType.EnumElement.Plugin_Advertisement);

                SaveLog(CMS.Plugin.LogKeys.OperObject.AdsContent, CMS.Plugin.LogKeys.OperResult.AssociatedData, m_ConfigTypeKey);
                // Shows the save result and then navigates to advertisement_list.aspx.
                SubmitAlertAndThisNewLocation(Qualatec.Base.EnumSubmitResult.Save, m_strRefer);
            }
        }

        private void LoadBase()
        {
            //{ 发布时间 2014/2/2 修改为广告前台过期时间

            DateTime dtMaturityTime = DateTime.Now.AddYears(1);
            // The default expiry is one year from now; BindData replaces it when an existing
            // record loads.
            txtMaturityTime.Text = dtMaturityTime.ToString("yyyy-MM-dd");
            ddlHour.Items.Clear();
            for (int i = 0; i < 24; i++)
            {
                string strValue = i < 10 ? "0" + i.ToString() : i.ToString();
                // The item text is zero-padded but the value is not, e.g. hour 7 shows "07" with
                // value "7", so Hour.ToString() below matches the value.
                ddlHour.Items.Add(new ListItem(strValue, i.ToString()));
            }
            ddlHour.SelectedValue = dtMaturityTime.Hour.ToString();
            ddlMinute.Items.Clear();
            for (int i = 0; i < 60; i++)
            {
                string strValue = i < 10 ? "0" + i.ToString() : i.ToString();
                ddlMinute.Items.Add(new ListItem(strValue, i.ToString()));
            }
            ddlMinute.SelectedValue = dtMaturityTime.Minute.ToString();
            ddlSecond.Items.Clear();
            for (int i = 0; i < 60; i++)
            {
                string strValue = i < 10 ? "0" + i.ToString() : i.ToString();
                ddlSecond.Items.Add(new ListItem(strValue, i.ToString()));
            }
            ddlSecond.SelectedValue = dtMaturityTime.Second.ToString();



            //} end

            //参数配置JS 开始
            Newtonsoft.Json.JavaScriptObject jsObject = new Newtonsoft.Json.JavaScriptObject();
            Qualatec.CMS.Business.PSNManage mPSNManage = new Qualatec.CMS.Business.PSNManage();
            string strPath = mPSNManage.GetPSNPathByPSN(Qualatec.CMS.Config.SYSConfig.AdvertisementUpLoadRoot);
            jsObject.Add("WaterPic", "");
            jsObject.Add("savepath", strPath);
            jsObject.Add("nodeid", "0");
            // Session.Add replaces any earlier "jsNode" entry, so each first load resets the
            // upload settings: no watermark, the advertisement upload path, and node "0".
            Session.Add("jsNode", jsObject);
            //参数配置JS 结束

            

            
        }
        /// <summary>
        /// Runs after LoadBase, so stored values overwrite the one-year default.
        /// </summary>
        private void BindData()
        {
            if (intId > 0)
            {
                mAdvscontentInfo = mAdvscontentManage.GetInfoById(intId);
                if (mAdvscontentInfo != null)
                {
                    txtDetail.Text = mAdvscontentInfo.Detial;
                    txtMaturityTime.Text = mAdvscontentInfo.MaturityTime.ToString("yyyy-MM-dd");
                    ddlHour.SelectedValue = mAdvscontentInfo.MaturityTime.Hour.ToString();
                    ddlMinute.SelectedValue = mAdvscontentInfo.MaturityTime.Minute.ToString();
                    ddlSecond.SelectedValue = mAdvscontentInfo.MaturityTime.Second.ToString();
                    txtPageName.Text = mAdvscontentInfo.PageName;
                    txtName.Text = mAdvscontentInfo.Name;
                    rbtIsValid.SelectedValue = mAdvscontentInfo.IsValid ? "1" : "0";
                    rbtShowModel.SelectedValue = (mAdvscontentInfo.ShowModel).ToString();
                    txtHits.Text = mAdvscontentInfo.Hits.ToString();
                    // The hit count row is shown only when editing.
                    trHits.Visible = true;
                    txtRedirect.Text = mAdvscontentInfo.Redirect;
                }
                else
                {
                    Alert("请通过正确的途径进入本页面");
                    ExecuteJs(@"window.location.href='" + m_strRefer + "'");
                    // Returning here skips the AdsEnable check below for an id that has no record.
                    return;
                }
            }
            else
            {
                // Proposes max id + 1 as the page name, e.g. 41 gives "42"; the uniqueness check
                // at submit still applies.
                txtPageName.Text = (mAdvscontentManage.GetMaxId() + 1).ToString();
                rbtShowModel.SelectedValue = CMS.Config.SYSConfig.AdvertisementTypeDefault;
            }

            // When ads are disabled in config, the form can be viewed but not submitted.
            btnSubmit.Enabled = CMS.Config.SYSConfig.AdsEnable;
        }
    }
}
