/*
 * Lists the selectable values of a form input type as a tree, in a dropdown and a repeater, and
 * deletes single values. The first request binds the type dropdown, which can be preselected from
 * the cid query value, and then calls LoadData. Changing the type and deleting a value both call
 * LoadData again to rebuild the value dropdown and the repeater. Index 0 of each dropdown is
 * always an inserted header item, so a SelectedIndex of 0 or less means nothing real is chosen.
 * LoadData and LoadPostBacrData share m_FormInputValueTypeInfo, m_strTitle, m_straddinfo and
 * m_listInfo.
 */
using System;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Qualatec.CMS.Config;
using Qualatec.CMS.Business;
using Qualatec.CMS.Model;
using Qualatec.CMS.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;
using Qualatec.Base;
using Qualatec.Base.Common;
using Qualatec.Base.Control;
using Qualatec.CMS.Web.UI;

namespace Qualatec.CMS.Web.Admin
{
    public partial class FormInputValueType_list : BaseAdmin
    {
        #region 加载页面时的权限控制
        /// <summary>
        /// 页面通用权限编号
        /// </summary>
        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionKeys.PermissionEnum.录入可选值管理;
        }
        #endregion
        //frminputvalue  的可选值

        protected string m_strTitle = "所有可选值";
        /// <summary>
        /// Header text for the type dropdown, and for the value dropdown while no type is chosen.
        /// </summary>
        protected string m_initSelect = "=====请选择类型=====";
        protected string m_straddinfo = "";
        protected string m_strFormInputValueType = "";
        protected FormInputValueTypeManage m_FormInputValueTypeManage = new FormInputValueTypeManage();
        protected FormInputValueManage m_FormInputValueManage = new FormInputValueManage();
        protected List<FormInputValueInfoWithLevel> m_listInfo = new List<FormInputValueInfoWithLevel>();
        protected FormInputValueTypeInfo m_FormInputValueTypeInfo = new FormInputValueTypeInfo();
        #region 加载页面时的权限控制
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                //初始化表单值的类型
                LoadBase();
                // Both dropdowns have just been bound, so these indexes are the preselected cid
                // type (or 0) and the value dropdown's index.
                LoadData(ddlFormInputValueType.SelectedIndex, ddlFormInputValue.SelectedIndex,false);
            }

        }
        #endregion

        protected void btnSubmit_Click(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Deletes the value whose id is in the clicked button's CommandArgument, then rebinds
        /// while keeping both dropdown positions.
        /// </summary>
        protected void lbtnDelete_Click(object sender, EventArgs e)
        {
            System.Web.UI.WebControls.LinkButton lb = (System.Web.UI.WebControls.LinkButton)sender;
            int TemInt = 0;
            // If the argument is not a number, TemInt stays 0 and 0 is the id passed to
            // DeleteInfoById.
            int.TryParse(lb.CommandArgument, out TemInt);

            // The indexes of both dropdowns are saved before the delete so that the rebind below
            // can select the same type and value again.
            InitPageViewState("typeIndex", ddlFormInputValueType.SelectedIndex);


            InitPageViewState("ValueIndex", ddlFormInputValue.SelectedIndex);


            SubmitAlertDelete(m_FormInputValueManage.DeleteInfoById(TemInt));
            // Rebinding with isTypeChangeg false makes LoadData set the type dropdown to the saved
            // index before it reloads the tree.
            LoadData(TypeHelper.ParseInt(GetPageViewState("typeIndex").ToString()) ,TypeHelper.ParseInt(GetPageViewState("ValueIndex").ToString()), false);


        }
        public void LoadBase()
        {
            // Types come back ordered by id ascending, which keeps their positions in the dropdown
            // stable.
            ddlFormInputValueType.DataSource = m_FormInputValueTypeManage.GetListByCondition(0, "", " FormInputValueTypeId asc");
            ddlFormInputValueType.DataTextField = "Name";
            ddlFormInputValueType.DataValueField = "FormInputValueTypeId";
            ddlFormInputValueType.DataBind();
            // The placeholder takes index 0 with value "0", so every real type starts at index 1.
            ddlFormInputValueType.Items.Insert(0, new System.Web.UI.WebControls.ListItem(m_initSelect, "0"));
            // A positive cid query value selects that type, which makes the first LoadData show
            // its values.
            if (RequestHelper.RequestInt("cid") > 0)
                ddlFormInputValueType.SelectedValue = RequestHelper.RequestString("cid");
        }
        //加载内容
        public void LoadData(int typeIndex, int ValueIndex,bool isTypeChangeg)
        {
            // For a user's type change the dropdown already shows the new choice, so only the
            // other callers push typeIndex into it.
            if(!isTypeChangeg)
            ddlFormInputValueType.SelectedIndex = typeIndex;
            // The header item, or no selection at all, clears the value dropdown and empties the
            // repeater, and nothing is queried.
            if (ddlFormInputValueType.SelectedIndex <= 0)
            {
                ddlFormInputValue.Items.Clear();
                ddlFormInputValue.Items.Insert(0, new System.Web.UI.WebControls.ListItem(m_initSelect, "-1"));
                rptList.DataSource = null;
                rptList.DataBind();
                return;
            }
            m_FormInputValueTypeInfo = m_FormInputValueTypeManage.GetInfoById(TypeHelper.ParseInt(ddlFormInputValueType.SelectedValue));
            m_strTitle = m_FormInputValueTypeInfo.Name;
            // Builds the suffix that shows the type's Step value next to the title.
            m_straddinfo = "(级数:" + m_FormInputValueTypeInfo.Step.ToString() + " )";
            m_listInfo = m_FormInputValueManage.GetFormInputValueListTree(m_FormInputValueTypeInfo.FormInputValueTypeId, 0, -1, "");
            foreach (FormInputValueInfoWithLevel Tem in m_listInfo)
            {
                // Name is changed on the list items themselves, so the dropdown and the repeater
                // both show the prefix that PageAssist.AppendStr builds from the item's Level.
                Tem.Name = PageAssist.AppendStr(Tem.Level, "——") + Tem.Name;
            }

            ddlFormInputValue.DataSource = m_listInfo;
            ddlFormInputValue.DataTextField = "Name";
            ddlFormInputValue.DataValueField = "FormInputValueId";
            ddlFormInputValue.DataBind();
            // The header item for the values repeats the chosen type's text and has the value "0".
            ddlFormInputValue.Items.Insert(0, new System.Web.UI.WebControls.ListItem("====" + ddlFormInputValueType.SelectedItem.Text + "====", "0"));
                // Clamps the saved index to the rebuilt list, for example a saved index of 5 with
                // three values plus the header (Count 4) selects index 3, the last item; after a
                // delete the list can be shorter than before.
                ddlFormInputValue.SelectedIndex = Math.Min(ValueIndex, ddlFormInputValue.Items.Count - 1);
            rptList.DataSource = m_listInfo;
            rptList.DataBind();
        }

        protected void ddlFormInputValueType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 selects the new type's header item in the value dropdown.
            LoadData(0,0, true);
        }

        /// <summary>
        /// PostBack下，重新加载列表，不重新查询，利用翻页数据
        /// </summary>
        public void LoadPostBacrData()
        {
            // Clears first, so the placeholder branch and the full rebind both start from an empty
            // value dropdown.
            ddlFormInputValue.Items.Clear();
            if (ddlFormInputValueType.SelectedIndex <= 0)
            {
                ddlFormInputValue.Items.Insert(0, new System.Web.UI.WebControls.ListItem(m_initSelect, "-1"));
                rptList.DataSource = null;
                rptList.DataBind();
                return;
            }
            m_FormInputValueTypeInfo = m_FormInputValueTypeManage.GetInfoById(TypeHelper.ParseInt(ddlFormInputValueType.SelectedValue));
            // If the chosen type is not found, the dropdown stays empty and the repeater keeps its
            // earlier data.
            if (m_FormInputValueTypeInfo == null)
                return;
            m_strTitle = m_FormInputValueTypeInfo.Name;
            m_straddinfo = "(级数:" + m_FormInputValueTypeInfo.Step.ToString() + " )";
            m_listInfo = m_FormInputValueManage.GetFormInputValueListTree(m_FormInputValueTypeInfo.FormInputValueTypeId, 0, -1, "");
            foreach (FormInputValueInfoWithLevel Tem in m_listInfo)
            {
                Tem.Name = PageAssist.AppendStr(Tem.Level, "——") + Tem.Name;
            }
            // The tree with prefixed names is saved in page view state, and both controls below
            // bind from that stored list.
            InitPageViewState("modellist", m_listInfo);
            ddlFormInputValue.DataSource = (List<FormInputValueInfoWithLevel>)GetPageViewState("modellist");
            ddlFormInputValue.DataTextField = "Name";
            ddlFormInputValue.DataValueField = "FormInputValueId";
            ddlFormInputValue.DataBind();
            ddlFormInputValue.Items.Insert(0, new System.Web.UI.WebControls.ListItem("====" + ddlFormInputValueType.SelectedItem.Text + "====", "0"));
            rptList.DataSource = (List<FormInputValueInfoWithLevel>)GetPageViewState("modellist");
            rptList.DataBind();

        }

    }
}
