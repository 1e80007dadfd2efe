/*
 * Builds a read-only HTML table for one content item, for a user holding the EditInfoData
 * permission. Page_Load reads the query values on every request, but BindData runs only on the
 * first load. BindData loads the content record and then its extension row. For each model field
 * of the item's section, it reads the raw value and turns option ids into display names for radio,
 * select and checkbox inputs. It then adds fixed audit rows and leaves the finished markup in
 * strHtml.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Qualatec.Base.Common;
using Qualatec.CMS.Model;
using System.Data;
using Qualatec.CMS.Business;
using Qualatec.CMS.Plugin;
using static Qualatec.CMS.Plugin.PermissionKeys;
namespace Qualatec.CMS.Web.Admin
{
    public partial class content_view : Web.UI.BaseAdmin
    {
        #region 公共变量区
        /// <summary>
        /// Section id from the nodeid parameter; BindData only tests that it is positive.
        /// </summary>
        protected int m_intNId = 0;
        /// <summary>
        /// Content id from the id parameter; BindData looks the item up by this id.
        /// </summary>
        protected int m_intId = 0;
        protected string m_strAction = "";

        /// <summary>
        /// Stays empty unless BindData finishes the table. A new page instance starts each request,
        /// so on a postback, where BindData is skipped, it is empty again.
        /// </summary>
        protected string strHtml = "";
        #endregion
        #region 子页面初始化方法InitPage
        /// <summary>
        /// 子页面初始化方法InitPage，用于重载父类的InitPage方法
        /// </summary>
        protected override void SubPageInit()
        {
            // Names the permission this page requires.
            m_SubPagePermission = PermissionEnum.EditInfoData;
        }
        #endregion
        protected void Page_Load(object sender, System.EventArgs e)
        {
            m_intNId = RequestHelper.RequestInt("nodeid");
            m_strAction = RequestHelper.RequestString("ac");
            m_intId = RequestHelper.RequestInt("id");
            // Binding only on the first load means a postback response carries no table.
            if (!IsPostBack)
            {
                LoadBase();
                BindData();
            }
        }
        #region LoadBase加载系统参数
        public void LoadBase()
        {
        }
        #endregion
        #region BindData绑定内容数据
        /// <summary>
        /// BindData绑定内容数据
        /// </summary>
        public void BindData()
        {
            // The page shows nothing unless both nodeid and id are positive and the content item
            // exists; the nodeid value is never used to look anything up.
            if (m_intNId > 0)
            {
                if (m_intId > 0)
                {
                    // The item is found by id alone, so its own NodeId, not the request's nodeid,
                    // decides which fields are listed below.
                    Model.ContentInfo oInfo = new ContentManage().GetInfoById(m_intId);
                    if (oInfo != null)
                    {
                        string strBody = "";
                        string strValue = "";
                        // Fetches the item's own row from its extension table, found by the column
                        // named after the table with "id" appended.
                        DataSet ds = new Business.ContentManage().GetDataSet(oInfo.ExtendTableName, "", " and " + oInfo.ExtendTableName + "id=" + oInfo.ExtendId, "");
                        // Field definitions come from the section the item belongs to. A null list
                        // ends the method before any HTML is built, so even the audit rows are not
                        // shown.
                        List<ModelFieldInfoWithTableName> oCollInfo = new ModelFieldManage().GetWithTableNameListByNodeId(oInfo.NodeId);
                        if (oCollInfo == null)
                            return;
                        // When the extension row is missing, the field rows are skipped, but the
                        // audit rows are still shown.
                        if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                        {
                            // Only the first matching row is read, since the filter targets a
                            // single extension id.
                            DataRow dr = ds.Tables[0].Rows[0];
                            foreach (ModelFieldInfoWithTableName _oModelMappingExtendInfo in oCollInfo)
                            {
                                // Looked up once per field through the cache. A null result leaves
                                // isMarkup false and skips reading the column.
                                Model.FormInputTypeInfo oFormInputType = new FormInputTypeManage().GetInfoByIdFromCache(_oModelMappingExtendInfo.FormInputTypeId);
                                bool isMarkup = false;
                                if (oFormInputType != null)
                                {
                                    // Values from the rich text editor are written out as markup,
                                    // while every other value is HTML-encoded.
                                    isMarkup = oFormInputType.FormItem == Qualatec.CMS.Config.FormItemConfig.ckeditor;
                                    // The DataRow indexer throws if the field's column is not in
                                    // the extension table. A database null becomes an empty string
                                    // here.
                                    strValue = dr[_oModelMappingExtendInfo.FieldName].ToString();
                                    switch (oFormInputType.FormItem)
                                    {
                                        case Qualatec.CMS.Config.FormItemConfig.radio:
                                        case Qualatec.CMS.Config.FormItemConfig.select:
                                        case Qualatec.CMS.Config.FormItemConfig.checkbox:
                                            {
                                                // Loaded per field from the manager without the
                                                // cache; a null result leaves the raw stored text as
                                                // the shown value.
                                                Model.FormInputValueTypeInfo oFormInputValueType = new FormInputValueTypeManage().GetInfoById(_oModelMappingExtendInfo.FormInputValueTypeId);
                                                if (oFormInputValueType != null)
                                                {
                                                    // Step 1 stores one value id, and any step above 1
                                                    // stores several ids that are resolved together;
                                                    // Convert.ToInt32 throws when the stored text is not
                                                    // an integer.
                                                    if (oFormInputValueType.Step == 1)
                                                    {
                                                        if (strValue != "")
                                                        {
                                                            // For example, a stored "12" is shown as the name of
                                                            // value 12; if no such value exists, "12" itself is
                                                            // shown.
                                                            Model.FormInputValueInfo _oFormInputValue = new FormInputValueManage().GetInfoById(Convert.ToInt32(strValue));
                                                            if (_oFormInputValue != null)
                                                            {
                                                                strValue = _oFormInputValue.Name;
                                                            }
                                                        }
                                                    }
                                                    else if (oFormInputValueType.Step > 1)
                                                    {
                                                        if (strValue != "")
                                                        {
                                                            // The whole stored text is passed in unchanged, and
                                                            // whatever names it returns replace it.
                                                            strValue = new Business.FormInputValueManage().GetValueNameByIDs(strValue);
                                                        }
                                                    }
                                                }
                                                // Any form item other than these three keeps the raw
                                                // column text as its value.
                                                break;
                                            }
                                    }
                                }
                                strBody += "<tr class=\"tr_item\">";
                                // The field's display name is encoded, so label text cannot add
                                // markup.
                                strBody += "<th >" + HttpUtility.HtmlEncode(_oModelMappingExtendInfo.Name) + ":</th>";
                                // When the form input type cannot be found, the raw field is not
                                // read, so strValue keeps the previous field's value.
                                strBody += "<td>" + (isMarkup ? strValue : HttpUtility.HtmlEncode(strValue)) + "</td>";
                                strBody += "</tr>";
                            }
                        }

                        // The audit rows follow the model fields, and the user names are
                        // HTML-encoded before output.
                        string strB = "";
                        strB += "<tr  class=\"tr_item\">";
                        strB += "<th >发布时间:</th>";
                        // The three time values are written in their default string form without
                        // encoding.
                        strB += "<td>" + oInfo.PubTime + "</td>";
                        strB += "</tr>";
                        strB += "<tr  class=\"tr_item\">";
                        strB += "<th >创建日期:</th>";
                        strB += "<td>" + oInfo.AddTime + "</td>";
                        strB += "</tr>";
                        strB += "<tr class=\"tr_item\">";
                        strB += "<th >上次修改日期:</th>";
                        strB += "<td>" + oInfo.UpdateTime + "</td>";
                        strB += "</tr>";
                        strB += "<tr class=\"tr_item\">";
                        strB += "<th >创建用户:</th>";
                        // User ids are turned into names through the base page and then encoded.
                        strB += "<td>" + HttpUtility.HtmlEncode(GetAdminNameById(oInfo.AddUserId)) + "</td>";
                        strB += "</tr>";
                        strB += "<tr class=\"tr_item\">";
                        strB += "<th >上次修改用户:</th>";
                        strB += "<td>" + HttpUtility.HtmlEncode(GetAdminNameById(oInfo.UpdateUserId)) + "</td>";
                        strB += "</tr>";

                        // Model field rows come first and the audit rows last, all inside one
                        // table.
                        strHtml = "<table class=\"table_form\">" + strBody + strB + "</table>";
                    }
                }
            }
        }
        #endregion
    }
}
