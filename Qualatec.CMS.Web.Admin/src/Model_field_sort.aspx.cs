/*
 * Reorders the fields of one content model by swapping the DisplayOrder of two neighbouring
 * fields. The first load reads cid, keeps the model in view state and binds its fields into a list
 * box. The up and down handlers load the selected field and its neighbour, call SetOrder to swap
 * them, rebind the list and reselect the moved field. Submit only runs parent.reset() in the
 * browser.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;
namespace Qualatec.CMS.Web.Admin
{
    public partial class Model_field_sort : UI.BaseAdmin
    {
        #region 私有字段
        protected int m_cid = 0;
        protected string m_Title = "";
        protected ModelInfo m_ModelInfo = new ModelInfo();
        protected ModelManage m_ModelManage = new ModelManage();
        protected ModelFieldManage m_ModelFieldManage = new ModelFieldManage();
        #endregion

        #region 私有方法
        protected override void SubPageInit()
        {
            this.m_SubPagePermission = PermissionKeys.PermissionEnum.ModelFieldSort;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The version-limit check runs on every request, before loading or handling buttons.
            this.AlertForNoPermissionControl(Plugin.VersionLimit.ContentModelEdit);
            if (!IsPostBack)
            {
                LoadBase();
                BindData();
            }
        }
        protected void btnup_Click(object sender, EventArgs e)
        {

            // Page fields are reset on every request, so the title comes from the model that
            // LoadBase stored in view state.
            m_Title = ((ModelInfo)this.GetPageViewState("modelinfo")).Name;
            // Index 0 (top) and -1 (nothing selected) have no field above them.
            if (lbfiled.SelectedIndex <= 0)
                return;
            int index = lbfiled.SelectedIndex;
            SetOrder(m_ModelFieldManage.GetInfoById(TypeHelper.ParseInt(lbfiled.SelectedValue))
                , m_ModelFieldManage.GetInfoById(TypeHelper.ParseInt(lbfiled.Items[index - 1].Value)));
            BindData();
            // After the rebind the list shows the new order, so the highlight moves with the
            // field; for example, a field moved up from index 3 is now selected at index 2.
            lbfiled.SelectedIndex = -1;
            lbfiled.Items[index - 1].Selected = true;

        }

        protected void btndown_Click(object sender, EventArgs e)
        {
            m_Title = ((ModelInfo)this.GetPageViewState("modelinfo")).Name;
            // The last item has nothing below it.
            if (lbfiled.SelectedIndex >= lbfiled.Items.Count - 1)
                return;
            int index = lbfiled.SelectedIndex;
            SetOrder(m_ModelFieldManage.GetInfoById(TypeHelper.ParseInt(lbfiled.SelectedValue))
                , m_ModelFieldManage.GetInfoById(TypeHelper.ParseInt(lbfiled.Items[index + 1].Value)));
            BindData();
            lbfiled.SelectedIndex = -1;
            lbfiled.Items[index + 1].Selected = true;
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            ExecuteJs("parent.reset();");

        }
        #endregion

        #region 公共方法
        public void LoadBase()
        {
            // A missing or non-numeric cid leaves m_cid at 0, which leads to the alert below.
            int.TryParse(this.InitRequestViewState("cid"), out m_cid);
            m_ModelInfo = m_ModelManage.GetInfoById(m_cid);
            if (m_cid <= 0 || m_ModelInfo == null)
            {
                this.Alert("请通过正确的途径进入本页面");

            }
            else
            {
                m_Title = m_ModelInfo.Name ?? "";

                // Stored so that postback handlers can read the model name without another lookup.
                this.InitPageViewState("modelinfo", m_ModelInfo);
            }

        }
        public void BindData()
        {
            // m_cid starts at 0 on every request, so BindData reads it again when it runs after
            // the button handlers.
            int.TryParse(this.GetRequestViewState("cid"), out m_cid);

            // ModelFieldId breaks ties in DisplayOrder, for example when several fields are still
            // 0. This matches the ids SetOrder gives to such fields before it swaps them.
            this.lbfiled.DataSource = m_ModelFieldManage.GetListByCondition(0, " and ModelId=" + m_cid.ToString() + " ", "DisplayOrder,ModelFieldId");
            lbfiled.DataTextField = "Name";
            lbfiled.DataValueField = "ModelFieldId";
            this.lbfiled.DataBind();
            // With fewer than two fields there is nothing to swap.
            if (lbfiled.Items.Count <= 1)
            {
                btnup.Enabled = false;
                btndown.Enabled = false;
            }
            // On a fresh bind the first field is selected, so the move buttons act on something.
            if (lbfiled.SelectedIndex <= 0 && lbfiled.Items.Count > 0)
            {

                lbfiled.SelectedIndex = -1;
                lbfiled.SelectedIndex = 0;

            }
        }
        public void SetOrder(ModelFieldInfo oinfo1, ModelFieldInfo oinfo2)
        {
            if (oinfo1 != null && oinfo2 != null)
            {
                // A zero order is first replaced by the field's own id and saved. For example,
                // fields 7 and 9 both at 0 become 7 and 9 and then swap to 9 and 7; swapping 0
                // with 0 would change nothing.
                if (oinfo1.DisplayOrder == 0)
                {
                    oinfo1.DisplayOrder = oinfo1.ModelFieldId;
                    m_ModelFieldManage.Save(oinfo1);
                }
                if (oinfo2.DisplayOrder == 0)
                {
                    oinfo2.DisplayOrder = oinfo2.ModelFieldId;
                    m_ModelFieldManage.Save(oinfo2);
                }
                base.SaveLog(LogKeys.OperObject.ModelField, LogKeys.OperResult.Sort, oinfo1.ModelId.ToString());
                // The swap writes both records back, each with the other's previous order.
                int iDisplayOrder = oinfo1.DisplayOrder;
                oinfo1.DisplayOrder = oinfo2.DisplayOrder;
                oinfo2.DisplayOrder = iDisplayOrder;
                m_ModelFieldManage.Save(oinfo1);
                m_ModelFieldManage.Save(oinfo2);
            }


        }
        #endregion
    }
}
