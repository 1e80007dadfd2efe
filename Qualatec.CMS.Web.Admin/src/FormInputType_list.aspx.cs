/*
 * Admin page that lists form input types and adds or deletes them. SubPageInit sets the permission
 * key the base page works with. The first load clears the entry boxes and binds the list. The
 * delete and submit handlers each call LoadBase again, so the list shows the change and the boxes
 * are emptied.
 */
using System;
using System.Web.UI.WebControls;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;
using Qualatec.CMS.Config;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Common;
using Qualatec.Base.Common;


namespace Qualatec.CMS.Web.Admin
{
    public partial class FormInputType_list : UI.BaseAdmin
    {
        #region 私有字段
        protected string m_strTitle = "录入类型管理";
        private FormInputTypeManage m_FormInputTypeManage = new FormInputTypeManage();
        #endregion

        #region 私有方法

        protected override void SubPageInit()
        {
            this.m_SubPagePermission = PermissionKeys.PermissionEnum.ModelFieldType;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip this, so the text the user entered is still there for the click
            // handlers.
            if (!this.IsPostBack)
            {
                LoadBase();
            }
        }
        protected void lbtnDelete_Click(object sender, EventArgs e)
        {
            LinkButton obj = (LinkButton)sender;
            int intId = 0;
            // A non-numeric CommandArgument leaves intId at 0, and that 0 is passed to
            // DeleteInfoById.
            int.TryParse(obj.CommandArgument, out intId);
            this.SubmitAlertDelete( m_FormInputTypeManage.DeleteInfoById(intId));
            LoadBase();
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {

            // Both checks receive str by ref, and whatever it holds afterwards is the alert text.
            // Because of the ||, txtFormItem is not checked when txtName already fails.
            string str = "名称 、FORM元素名";
            if (!PageAssist.CheckForm(txtName, ref str) || !PageAssist.CheckForm(txtFormItem, ref str))
            {
                this.Alert(str);
            }
            else
            {

                FormInputTypeInfo oFormInputTypeInfo = new FormInputTypeInfo();
                oFormInputTypeInfo.AddTime = DateTime.Now;
                oFormInputTypeInfo.AddUserId = this.mUserBaseInfo.UserBaseId;
                // Each trimmed input has its HTML removed before it is stored.
                oFormInputTypeInfo.Description = Utils.RemoveHtml(txtDescription.TextTrim);
                oFormInputTypeInfo.Name = Utils.RemoveHtml(txtName.TextTrim);
                oFormInputTypeInfo.FormItem = Utils.RemoveHtml(txtFormItem.TextTrim);
                this.SubmitAlert(m_FormInputTypeManage.Save(oFormInputTypeInfo));
                LoadBase();

            }
        }
        #endregion
        #region 公共方法
        public void LoadBase()
        {
            this.txtDescription.Text = ""; ;
            this.txtName.Text = "";
            this.txtFormItem.Text = "";
            // No extra condition is given, and the rows come in ascending FormInputTypeId order.
            rptList.DataSource = m_FormInputTypeManage.GetListByCondition(0, "", " FormInputTypeId asc");
            rptList.DataBind();
        }
        #endregion
    }
}
