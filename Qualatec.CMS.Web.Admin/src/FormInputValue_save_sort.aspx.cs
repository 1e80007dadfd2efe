/*
 * Lets an admin reorder the sibling values of one form input value by moving them up or down in a
 * list box. LoadBase loads the value named by the "id" request value, alerts when it is missing,
 * and caches it in view state as "modelinfo". BindData then lists every value that shares its
 * FormInputValueTypeId and ParentId, ordered by DisplayOrder and then by id. Each move swaps the
 * DisplayOrder of two neighbours through SetOrder, saves both, rebinds and selects the moved item
 * again. The submit button saves nothing itself; it only resets the parent frame.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Qualatec.CMS.Web.UI;
using Qualatec.CMS.Plugin;
using static Qualatec.CMS.Plugin.PermissionKeys;
using Qualatec.CMS.Common;
using Qualatec.CMS.Business;
using Qualatec.CMS.Model;
using Qualatec.Base.Common;

namespace Qualatec.CMS.Web.Admin
{
    /// <summary>
    /// 表单输入项值分组排序
    /// </summary>
    public partial class FormInputValue_save_sort : BaseAdmin
    {
        #region 表单提交事件
        protected int  m_id =0;
        protected string m_Title = "";
        protected FormInputValueInfo m_FormInputValueInfo = new FormInputValueInfo();
        protected FormInputValueManage m_FormInputValueManage = new FormInputValueManage();
        #endregion

        #region 页面逻辑

        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionEnum.Seting;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadBase();
                BindData();
            }
        }
        #region 绑定页面内容
        /// <summary>
        /// 加载界面基本内容
        /// </summary>
        public void LoadBase()
        {

            // InitRequestViewState keeps the id so that BindData can read it back with
            // GetRequestViewState on later postbacks.
            int.TryParse(InitRequestViewState("id"), out m_id);
            m_FormInputValueInfo = m_FormInputValueManage.GetInfoById(m_id);
            if (m_id <= 0 || m_FormInputValueInfo == null)
            {
                Alert("请通过正确的途径进入本页面");
                return;
            }

            m_Title =m_FormInputValueInfo .Name ?? "";

            // Later postbacks read the model from view state instead of the database, so BindData
            // filters by the same type and parent on every request.
            InitPageViewState("modelinfo", m_FormInputValueInfo);

        }
        /// <summary>
        /// 绑定
        /// </summary>
        public void BindData()
        {
            int.TryParse(GetRequestViewState("id"), out m_id);
            m_FormInputValueInfo =(FormInputValueInfo) GetPageViewState("modelinfo");

            // The filter keeps siblings only, those with the same type and the same parent, and
            // both values come from the cached model rather than from the request.
            string strWhere = string.Format(" AND FormInputValueTypeId={0} AND ParentId={1} ", m_FormInputValueInfo.FormInputValueTypeId, m_FormInputValueInfo.ParentId);

            // Sorting by DisplayOrder and then by FormInputValueId gives a fixed order when orders
            // tie, so items still at DisplayOrder 0 list by id, in line with the 0 fallback in
            // SetOrder.
            lbfiled.DataSource = m_FormInputValueManage.GetListByCondition(0, strWhere, " DisplayOrder,FormInputValueId ");
            lbfiled.DataTextField = "Name";
            lbfiled.DataValueField = "FormInputValueId";
            lbfiled.DataBind();
        }
        #endregion

        #region 按钮处理
        protected void btnup_Click(object sender, EventArgs e)
        {
            // The first item cannot move up. With no selection, SelectedIndex is -1, which also
            // returns here.
            if (lbfiled.SelectedIndex <= 0) return;
            int index = lbfiled.SelectedIndex;

            // Swaps the selected item with the one just above it, fetching both fresh from the
            // database. Example: ids 5 and 7, both at DisplayOrder 0, list as 5, 7; moving 7 up
            // first sets their orders to 7 and 5, then swaps them, so 7 gets 5, 5 gets 7, and the
            // rebound list reads 7, 5.
            SetOrder(m_FormInputValueManage.GetInfoById(TypeHelper.ParseInt(lbfiled.SelectedValue)), m_FormInputValueManage.GetInfoById(TypeHelper.ParseInt(lbfiled.Items[index - 1].Value)));

            // Rebinding rebuilds the items from the saved orders, so the moved item is selected
            // again at its new index below.
            BindData();

            lbfiled.SelectedIndex = index - 1;
        }
     

        protected void btndown_Click(object sender, EventArgs e)
        {
            // The last item cannot move down, and an empty list also returns here because Count -
            // 1 is then -1.
            if (lbfiled.SelectedIndex >= (lbfiled.Items.Count - 1)) return;
            int index = lbfiled.SelectedIndex;

            SetOrder(m_FormInputValueManage.GetInfoById(TypeHelper.ParseInt(lbfiled.SelectedValue)), m_FormInputValueManage.GetInfoById(TypeHelper.ParseInt(lbfiled.Items[index + 1].Value)));

            BindData();

            lbfiled.SelectedIndex = index + 1;
        }


        //保存
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The orders were already saved by each move, so finishing only resets the parent
            // frame through script.
            ExecuteJs("parent.reset();");
        }

        /// <summary>
        /// Swaps the DisplayOrder values of two items and saves both. If either item is null,
        /// nothing changes. A DisplayOrder of 0 is first replaced by the item's id, as Model_field_sort does.
        /// </summary>
        public void SetOrder(FormInputValueInfo oinfo1, FormInputValueInfo oinfo2)
        {
            if (oinfo1 != null && oinfo2 != null)
            {
                if (oinfo1.DisplayOrder == 0) oinfo1.DisplayOrder = oinfo1.FormInputValueId;
                if (oinfo2.DisplayOrder == 0) oinfo2.DisplayOrder = oinfo2.FormInputValueId;
                int order = oinfo1.DisplayOrder;
                oinfo1.DisplayOrder = oinfo2.DisplayOrder;
                oinfo2.DisplayOrder = order;

                m_FormInputValueManage.Save(oinfo1);
                m_FormInputValueManage.Save(oinfo2);
            }
        }
        #endregion

        #endregion
    }
}
