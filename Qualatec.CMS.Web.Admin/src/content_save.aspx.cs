/*
 * Serves the admin form that adds a content item to a node, or edits one, with both the fixed
 * fields and the fields of the node's model. Page_Load reads nodeid and id from the query string
 * on every request. On the first request LoadBase caches the node and a cloned model field list in
 * view state, and BindData reads that list back, so LoadBase must run first. BindData fills the
 * form, stores the content and model in view state, and puts editor settings in the session. On
 * postback btnSubmit_Click rebuilds the record from those view-state entries and from posted
 * values keyed TableName_FieldName, the same ids BindFormElement gives each rendered input, then
 * saves, links uploaded files and may publish.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;
using Qualatec.CMS.Common;
using Qualatec.CMS.Plugin;
using Qualatec.Base;
using Qualatec.Base.Common;
using Qualatec.CMS.Web.UI;
using Newtonsoft.Json;
using Qualatec.CMS.Config;

namespace Qualatec.CMS.Web.Admin
{
    public class content_save : BaseAdmin
    {

        #region 页面控件
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl edit_panel;
        protected Qualatec.Base.Control.Repeater rptFormList;
        protected Qualatec.Base.Control.TextBox txtName;
        protected Qualatec.Base.Control.TextBox txtTemplate;
        /// <summary>
        /// Hidden template root. On save it is joined in front of txtTemplate. When editing an item
        /// that has a template, BindData sets it to strBaseTemplate.
        /// </summary>
        protected Qualatec.CMS.Controls.HiddenField txtTemplateRoot;
        protected Qualatec.Base.Control.TextBox txtHtmlName;
        protected Qualatec.Base.Control.TextBox txtUrl;
        protected Qualatec.Base.Control.TextBox txtSelfPSN;
        protected Qualatec.Base.Control.TextBox txtSelfUrl;
        protected Qualatec.Base.Control.TextBox txtExtraUrl;
        protected Qualatec.Base.Control.TextBox txtDisplayOrder;
        protected Qualatec.Base.Control.TextBox txtTopWeight;
        protected Qualatec.Base.Control.TextBox txtEliteWeight;
        protected Qualatec.Base.Control.TextBox txtSEOTitle;
        protected Qualatec.Base.Control.TextBox txtSEOKey;
        protected Qualatec.Base.Control.TextBox txtSEODescription;
        protected Qualatec.Base.Control.Button btnSubmit;
        protected System.Web.UI.HtmlControls.HtmlGenericControl tip_panel;
        #endregion


        #region 变量定义
        /// <summary>
        /// Node id from the nodeid query value, 0 when it is absent. LoadBase does nothing for
        /// values of 0 or below.
        /// </summary>
        protected int m_intNodeId = 0;
        /// <summary>
        /// Content id from the id query value. A value above 0 means edit; 0 means add. Page_Load,
        /// BindData and btnSubmit_Click all branch on it.
        /// </summary>
        protected int m_intId = 0;
        protected string m_strNodeName = "";
        protected NodeInfo m_NodeInfo = new NodeInfo();
        protected NodeManage m_NodeManage = new NodeManage();
        private ModelFieldManage m_ModelFieldManage = new ModelFieldManage();
        /// <summary>
        /// When adding, this fresh instance is filled and saved. When editing, btnSubmit_Click
        /// replaces it with the copy that BindData cached in view state.
        /// </summary>
        protected ContentInfo m_ContentInfo = new ContentInfo();
        protected ContentManage m_ContentManage = new ContentManage();
        private ModelInfo m_ModelInfo = new ModelInfo();
        /// <summary>
        /// These result fields are set only by btnSubmit_Click after SaveNewDoc returns.
        /// </summary>
        protected string m_strGoToURL = "";
        protected string m_strAddURL = "";
        protected string m_strMsg = "";
        protected string m_strContentTitle = "";
        protected string m_strURL = "";
        /// <summary>
        /// Template folder prefix. BindData strips it from stored template paths before showing
        /// them.
        /// </summary>
        protected string strBaseTemplate = SYSConfig.Admin_Templatepath;
        #endregion


        /// <summary>
        /// The AddContent permission is declared here and required for both adding and editing,
        /// since this one page does both.
        /// </summary>
        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionKeys.PermissionEnum.AddContent;
        }


        protected void Page_Load(object sender, EventArgs e)
        {

            // Read again on every postback, so btnSubmit_Click sees the same add or edit mode as
            // the first request.
            m_intNodeId = RequestHelper.RequestInt("nodeid", 0);
            m_intId = RequestHelper.RequestInt("id", 0);

            // Only new content passes the IsOverFlow result to AlertForNoPermissionAddContent.
            // Edits skip this check.
            if (!(m_intId > 0))
                AlertForNoPermissionAddContent(m_ContentManage.IsOverFlow());

            if (!IsPostBack)
            {
                // Order matters: BindData reads the "modelfieldlist" view-state entry that
                // LoadBase writes. On postback neither runs, and state comes back from view state.
                LoadBase();
                BindData();
            }
        }     

        #region 按钮提交事件


        /// <summary>
        ///  新闻表单  提交。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            //保存文档 

            if (m_intId > 0)
            {
                // Restores the record cached by BindData, so properties the form does not show
                // keep their loaded values. Only the update time and user are refreshed.
                m_ContentInfo = (ContentInfo)GetPageViewState("content");
                m_ContentInfo.UpdateTime = GetAdminAddTime;
                m_ContentInfo.UpdateUserId = mUserBaseInfo.UserBaseId;
                SaveLog(LogKeys.OperObject.ContentLog, LogKeys.OperResult.ContentEdited);
            }
            else
            {
                // A new item takes its node from the query string. Its add, publish and update
                // times all get the same GetAdminAddTime value, and PubStatus starts at 0.
                m_ContentInfo.NodeId = m_intNodeId;
                m_ContentInfo.AddTime = GetAdminAddTime;
                m_ContentInfo.AddUserId = mUserBaseInfo.UserBaseId;
                m_ContentInfo.PubTime = GetAdminAddTime;
                m_ContentInfo.PubStatus = 0;
                m_ContentInfo.UpdateTime = GetAdminAddTime;
                m_ContentInfo.UpdateUserId = mUserBaseInfo.UserBaseId;
                SaveLog(LogKeys.OperObject.ContentLog, LogKeys.OperResult.ContentNewAdded);
            }




            // Node cached by LoadBase, or again by BindData when editing. It is needed for image
            // downloads, URL creation and publishing below.
            m_NodeInfo = (NodeInfo)this.GetPageViewState("nodeinfo");

            m_ContentInfo.ExtraUrl = txtExtraUrl.TextFilterSQL; //  关联地址
            m_ContentInfo.HtmlName = txtHtmlName.TextFilterSQL;
            m_ContentInfo.Name = Utils.RemoveHtml(txtName.TextFilterSQL);//标题
            // Type, PubUserId, ReadLimit and Status are fixed values and overwrite any loaded
            // values on edit as well.
            m_ContentInfo.Type = 1;
            m_ContentInfo.PubUserId = 0;
            m_ContentInfo.ReadLimit = 0; // 内容权限标识
            m_ContentInfo.SEODescription = Utils.RemoveHtml(txtSEODescription.TextFilterSQL);//描述
            m_ContentInfo.SEOKey = Utils.RemoveHtml(txtSEOKey.TextFilterSQL); //关键词
            m_ContentInfo.SEOTitle = Utils.RemoveHtml(txtSEOTitle.TextFilterSQL); //标题

            m_ContentInfo.Status = 0; // 回收站
            // Example: root "tpl" and text "news/a.html" give "/tpl/news/a.html". An empty root
            // gives "//news/a.html", which the Replace turns into "/news/a.html".
            if (!txtTemplate.Text.IsEmpty())
                m_ContentInfo.Template = ("/" + txtTemplateRoot.Value + "/" + txtTemplate.TextFilterSQL).Replace("//","/").RemoveHtml();
            else
                m_ContentInfo.Template = "";
           
            


          
            // Weights and order come from free text through ToInt.
            m_ContentInfo.TopWeight = txtTopWeight.Text.ToInt();
            m_ContentInfo.EliteWeight = txtEliteWeight.Text.ToInt();
            m_ContentInfo.DisplayOrder = txtDisplayOrder.Text.ToInt();
            m_ContentInfo.SelfPSN = txtSelfPSN.TextFilterSQL;
            m_ContentInfo.SelfURL = txtSelfUrl.TextFilterSQL;

            // Only BindData's edit branch puts "model" into view state.
            m_ModelInfo = (ModelInfo)GetPageViewState("model");

            // 必须是 认为主表是 第一个。  如果真那样使用也没问题。 
            List<ModelFieldInfoWithTableName> list = (List<ModelFieldInfoWithTableName>)this.GetPageViewState("modelfieldlist");


            // ExtendTableName is taken from the table of the first field in the list. That list is
            // the one LoadBase cached or BindData refreshed.
            bool IsFirst = false;
            string strFieldName = string.Empty;
            foreach (ModelFieldInfoWithTableName oTempInfo in list)
            {

                if (!IsFirst)
                {
                    m_ContentInfo.ExtendTableName = oTempInfo.TableName;
                    IsFirst = true;
                }

                // Key of the posted input. It matches the control id built in BindFormElement,
                // e.g. table "news" and field "body" give "news_body".
                strFieldName = oTempInfo.TableName + "_" + oTempInfo.FieldName.ToString();              

                // A field that was not posted keeps its existing DefaultValue: the clone's default
                // when adding, or the loaded column value when editing. It is still passed to
                // SaveNewDoc.
                if (Request[strFieldName] == null)
                    continue;
                // String columns are cut to FieldLength by CutStringWithByte and then
                // SQL-filtered. bit and int values go through ParseInt and back to a string. Every
                // other type is only SQL-filtered.
                if (oTempInfo.FieldTypeStr == "varchar" || oTempInfo.FieldTypeStr == "nvarchar")
                    //当FIELDLENGTH小于10时 替换中文问题  
                    oTempInfo.DefaultValue = StringHelper.CutStringWithByte(Request[strFieldName], oTempInfo.FieldLength).SQLFilter();
                else if (oTempInfo.FieldTypeStr == "bit" || oTempInfo.FieldTypeStr == "int")
                    oTempInfo.DefaultValue = TypeHelper.ParseInt(Request[strFieldName].ToString()).ToString();
                else
                    oTempInfo.DefaultValue = Request[strFieldName].SQLFilter();

                
                // A title field overrides the name taken from txtName. If several fields are
                // flagged, the last one in the list wins.
                if (oTempInfo.IsTitleField)
                {
                    m_ContentInfo.Name = Utils.RemoveHtml(oTempInfo.DefaultValue);
                    m_strContentTitle = m_ContentInfo.Name;
                }

                // Runs only for main fields, and only when chkPicLocating is posted and parses as
                // true. DownContentURLFile receives the value, the node, the watermark flag and a
                // location, and its result replaces the field value.
                if (oTempInfo.IsMainField && Request["chkPicLocating"] != null && TypeHelper.ParseBool(Request["chkPicLocating"].ToString()))
                {
                        bool waterpic = false;
                        // Default watermark location when no chkPicWaterSelect value is posted.
                        CMSImageHelper.WaterPicLocation t = CMSImageHelper.WaterPicLocation.BottomRight;
                        waterpic = Request["chkPicWater"] != null && TypeHelper.ParseBool(Request["chkPicWater"].ToString());
                        //是否给图片添加 水印 
                        if (Request["chkPicWaterSelect"] != null)
                        {
                            int intpicwater = 5;
                            intpicwater = RequestHelper.RequestInt("chkPicWaterSelect");
                            // Keeps the location in 1..5. For example, 7 or 0 becomes 5, while 3
                            // stays 3 and Enum.ToObject maps it to the member with value 3.
                            if (intpicwater <= 0 || intpicwater > 5)
                                intpicwater = 5;
                            t = (CMSImageHelper.WaterPicLocation)Enum.ToObject(typeof(CMSImageHelper.WaterPicLocation), intpicwater);
                        }
                 
                        oTempInfo.DefaultValue = m_ContentManage.DownContentURLFile(oTempInfo.DefaultValue, m_NodeInfo, waterpic, t).SQLFilter();
                }



            }
            // The form is hidden and the tip panel shown before the save, whatever its result.
            edit_panel.Visible = false;
            tip_panel.Visible = true;
            // The same call handles both add and edit. The list carries each model field's value,
            // and the ContentId read below comes from m_ContentInfo after this call.
            EnumSubmitResult t1 = m_ContentManage.SaveNewDoc(m_ContentInfo, list);

            ContentUpFileManage oUpFileManage = new ContentUpFileManage();
            //这个是保存 编辑器里的 地址。 

            foreach (ModelFieldInfoWithTableName oTempInfo in list.FindAll(oTempInfo => !string.IsNullOrEmpty( oTempInfo.DefaultValue) && (oTempInfo.FieldInputPicker == FieldInputPickerType.ImgPicker || oTempInfo.FieldInputPicker == FieldInputPickerType.AttachPicker)) )
            {
                var oT = oUpFileManage.GetInfoByFileRoot(oTempInfo.DefaultValue);
                if (oT != null)
                {
                    oT.ContentId = m_ContentInfo.ContentId;
                    oUpFileManage.Save(oT);
                }
            }

            // Files uploaded through the editor are linked to the content under the
            // PageAssist.EditorUpLoadFieldKey key.
            oUpFileManage.SaveEditorUpLoadFile(PageAssist.EditorUpLoadFieldKey, m_NodeInfo, m_ContentInfo.ContentId, mUserBaseInfo.UserBaseId);

            m_strNodeName = m_NodeInfo.Name;
            // The edit link reuses nodeid and adds the saved id, so following it reopens this item
            // in edit mode.
            m_strGoToURL = "content_save.aspx?nodeid=" + m_intNodeId + "&id=" + m_ContentInfo.ContentId;
            // Captured before m_intId is overwritten with the saved id, so the relation step below
            // can still tell a new document from an edit.
            bool IsNewDoc = m_intId == 0;
            m_intId = m_ContentInfo.ContentId;
            m_strAddURL = "content_save.aspx?nodeid=" + m_intNodeId;
            if (t1 == EnumSubmitResult.Success)
            {
                // The URL built from node and content is assigned to the in-memory record and
                // exposed through m_strURL.
                m_ContentInfo.Url = m_ContentManage.CreateURL(m_NodeInfo, m_ContentInfo);
                m_strURL = m_ContentInfo.Url;
                // Publishes the page at once when the node has IsAuoPub set and a ContentPubTypeId
                // other than 3.
                if (m_NodeInfo.IsAuoPub && m_NodeInfo.ContentPubTypeId != 3)
                {
                    Qualatec.CMS.Publish.PublishAccess.PubOneContentPage(m_ContentInfo.ContentId);
                }
                // Only new documents in nodes whose NodeTypeId is 1 are linked into every node
                // that GetVirualNode returns. Each linked copy is published when that target node
                // also auto-publishes with a ContentPubTypeId other than 3.
                if (IsNewDoc && m_NodeInfo.NodeTypeId == 1)//新增 才修改 相关栏目
                {
                    List<NodeInfo> oRelationNode = m_NodeManage.GetVirualNode(m_NodeInfo.NodeId);
                    foreach (var oTempNode in oRelationNode)
                    {

                        bool IsSucc = false;
                        string strMsg = "";
                        List<ContentInfo> TargetListContent = m_ContentManage.CreateVirtualLink(m_NodeInfo.NodeId, oTempNode.NodeId, m_ContentInfo.ContentId.ToString(), out IsSucc, out strMsg);

                        if (IsSucc && oTempNode.IsAuoPub && oTempNode.ContentPubTypeId != 3)
                        {

                            foreach (var oContentInfo in TargetListContent)
                                Qualatec.CMS.Publish.PublishAccess.PubOneContentPage(oContentInfo.ContentId);

                        }



                    }

                }
                // Success appends to the message, while failure replaces it.
                m_strMsg += "发布文档添加成功";
            }
            else
                m_strMsg = "发布文档添加失败";

        }




        #endregion

        #region inner method

        /// <summary>
        /// 初始化函数。 
        /// </summary>
        public void LoadBase()
        {
            // With no node id nothing reaches view state, so BindData then finds no field list and
            // shows its alert.
            if (m_intNodeId <= 0)
                return;

            // A missing node and a hidden node both lead to the error page.
            if ((m_NodeInfo = m_NodeManage.GetInfoById(m_intNodeId)) != null && !m_NodeInfo.IsHidde)
            {
                m_strNodeName = m_NodeInfo.Name;

                //模型实体缓存到 ViewState 中
                InitPageViewState("nodeinfo", m_NodeInfo);
                //多表类
                List<ModelFieldInfoWithTableName> listmodelfield = new List<ModelFieldInfoWithTableName>();

                //使用深copy 的原因 是给原数据缓存赋副本，而副本修改属性时，不影响原值 即对传进的参数没有影响。
                //C#深copy和浅copy 
                foreach (ModelFieldInfoWithTableName oTempInfo in m_ModelFieldManage.GetWithTableNameListByModelId(m_NodeInfo.ModelId))
                {
                    // Clones are cached so that later writes to DefaultValue change only this
                    // page's copies.
                    listmodelfield.Add(oTempInfo.Clone() as ModelFieldInfoWithTableName);
                }
                InitPageViewState("modelfieldlist", listmodelfield);
                this.edit_panel.Visible = true;//前端控制可见。
            }
            else
            {
                Redirect("../error.aspx?msg=结点不存在");
            }

        }


        /// <summary>
        /// 绑定表单数据。
        /// 根据Action模式进行判断 编辑或增加 CMS多模型表 的数据信息。
        /// </summary>
        public void BindData()
        {


            // Null when LoadBase did not cache a list, e.g. for a missing nodeid.
            List<ModelFieldInfoWithTableName> list = (List<ModelFieldInfoWithTableName>)this.GetPageViewState("modelfieldlist");
            if (list == null)
            {
                this.ExecuteJsWidthEnd("alert('请重新进入本页面');");
                return;
            }
            //新增
            if (m_intId <= 0)
            {

                // Adding: the cloned fields are bound with their model defaults.
                this.rptFormList.DataSource = list;
                rptFormList.DataBind();

            }//编辑
            else
            {

                string str_template;
                DataSet oDatatable;
                DataRow dr;

                m_ContentInfo = m_ContentManage.GetInfoById(m_intId);
             
                // Edit continues only for an existing item whose PubStatus is not -1 and whose
                // NodeId is positive. Otherwise the user is sent to the error page.
                if (m_ContentInfo != null && m_ContentInfo.PubStatus != -1 && m_ContentInfo.NodeId > 0)
                { 
                    // Cached for btnSubmit_Click, which updates this copy instead of loading the
                    // record again.
                    this.InitPageViewState("content", m_ContentInfo);

                    m_NodeInfo = (NodeInfo)this.GetPageViewState("nodeinfo");
                    // Falls back to the content's own node when view state holds none.
                    if (m_NodeInfo == null)
                        m_NodeInfo= m_NodeManage.GetInfoById(m_ContentInfo.NodeId);


                    txtExtraUrl.Text = m_ContentInfo.ExtraUrl;
                    txtHtmlName.Text = m_ContentInfo.HtmlName;
                    txtName.Text = m_ContentInfo.Name; //标题
                    txtSEODescription.Text = m_ContentInfo.SEODescription;//描述
                    txtSEOKey.Text = m_ContentInfo.SEOKey; //关键词
                    txtSEOTitle.Text = m_ContentInfo.SEOTitle; //标题

                    txtEliteWeight.Text = m_ContentInfo.EliteWeight.ToString();
                    txtTopWeight.Text = m_ContentInfo.TopWeight.ToString();
                    txtDisplayOrder.Text = m_ContentInfo.DisplayOrder.ToString();
                    txtSelfPSN.Text = m_ContentInfo.SelfPSN;
                    txtSelfUrl.Text = m_ContentInfo.SelfURL;


                    txtUrl.Text = m_ContentInfo.Url;

                    //设置 显示  只需由相对路径 所以要分解 显示出来。 
                    str_template = m_ContentInfo.Template;

                    // A stored template that starts with strBaseTemplate is cut to its remaining
                    // part for display. The root field is set whenever a template exists.
                    if (!str_template.IsEmpty())
                    {
                        if (str_template.StartsWith(strBaseTemplate))//只截取相对路径
                        {
                            str_template = str_template.Substring(str_template.IndexOf(strBaseTemplate) + 10);
                        }
                        this.txtTemplateRoot.Value = strBaseTemplate;
                    }
                    txtTemplate.Text = str_template;




                    // The model fields and editor panel are bound only when a node is known.
                    if (m_NodeInfo != null)
                    {
                        m_strNodeName = m_NodeInfo.Name;
                        this.edit_panel.Visible = true;
                        InitPageViewState("nodeinfo", m_NodeInfo);





                        m_ModelInfo = new ModelManage().GetInfoById(m_NodeInfo.ModelId);
                        //模型实体缓存到 ViewState 中
                        InitPageViewState("model", m_ModelInfo);


                        //获取记录信息。填充表单
                        oDatatable = m_ContentManage.GetDataSet(m_ModelInfo.TableName, "", " and " + m_ModelInfo.TableName + "id=" + m_ContentInfo.ExtendId, "");
                        // The extend row is looked up by the content's ExtendId. Without a row,
                        // the fields keep their cloned defaults.
                        if (oDatatable.Tables.Count > 0 && oDatatable.Tables[0].Rows.Count > 0)
                        {

                            //获取模型中具体内容信息。 
                            dr = oDatatable.Tables[0].Rows[0];


                            foreach (ModelFieldInfoWithTableName mi in list)
                            {
                                // Fields with no matching column in the row keep their defaults.
                                if (!oDatatable.Tables[0].Columns.Contains(mi.FieldName))
                                    continue;
                                // bit columns become "1" or "0", and a null bit gives "0". Other
                                // columns use ToString, so a DBNull gives an empty string.
                                if (mi.FieldTypeStr == "bit")
                                    mi.DefaultValue = !dr.IsNull(mi.FieldName) && Convert.ToBoolean(dr[mi.FieldName]) ? "1" : "0";
                                else
                                    mi.DefaultValue = dr[mi.FieldName].ToString();
                            }

                        }



                        // The list is cached again with the loaded values, so btnSubmit_Click
                        // starts from them.
                        InitPageViewState("modelfieldlist", list);
                        InitPageViewState("modelfieldds", oDatatable);
                        //绑定表单输入信息列表
                        this.rptFormList.DataSource = list;
                        rptFormList.DataBind();
                    }





                }
                else
                    Redirect("../error.aspx?msg=要修改的信息不存在");


            }



            //设置编辑器 使用到的参数
            if (m_NodeInfo != null)
            {


                // Editor settings: NodeId, WaterPic, savepath and nodeid. They are stored in the
                // session under the fixed key "jsNode".
                JavaScriptObject jsNode = new JavaScriptObject();
                jsNode.Add("NodeId",m_NodeInfo.NodeId);

                jsNode.Add("WaterPic", m_NodeInfo.WaterPic);

                // Only when both SourcePSN and SourceUrl are set is the save path built from the
                // source PSN path plus RootReg of SourceRootReg at the current time. Otherwise it
                // is the default resource PSN path plus "/".
                if (m_NodeInfo.SourcePSN != "" && m_NodeInfo.SourceUrl != "")//则使用原始站点的绝对url存储结构 ， 相对路径 与 备份站点一样 
                {
                    //相对url
                    var strSavePath = new Qualatec.CMS.Business.PSNManage().GetPSNPathByPSN(m_NodeInfo.SourcePSN) + "/" + new Qualatec.CMS.Business.NodeManage().RootReg(m_NodeInfo.SourceRootReg, DateTime.Now);
                    // Collapses a doubled slash at the join, e.g. "/upload/" + "/" + "img/"
                    // becomes "/upload/img/".
                    strSavePath = strSavePath.Replace("//", "/");
                    jsNode.Add("savepath", strSavePath);
                }
                else
                {
                    var strSavePath = new Qualatec.CMS.Business.PSNManage().GetPSNPathByPSN(SYSConfig.DefaultResourcePSN) + "/";
                    strSavePath = strSavePath.Replace("//", "/");
                    jsNode.Add("savepath", strSavePath);


                }
                // The node id is added under both "NodeId" and "nodeid".
                jsNode.Add("nodeid", m_NodeInfo.NodeId);

                Session.Add("jsNode", jsNode);

            }
        }

        #endregion

        #region  自定义 控件函数

        //这个函数是放在表单中的 判断相应的功能 所以我们进行描述。
        /// <summary>
        /// 绑定表单元素的描述。
        /// 表单元素类型， 表单元素长度范围，表单元素值类型判断规则 。
        /// 
        /// 1.根据表单元素类型 生成替换图片。
        /// 2.并设置 表单元素的 描述 与 判断规则
        /// 3. 当为数值类型 时，文本框输入时  自动判断。
        /// </summary>
        /// <param name="FieldName"></param>
        /// <param name="FieldTypeStr"></param>
        /// <param name="DefaultValue"></param>
        /// <param name="FieldLength"></param>
        /// <param name="FormInputTypeId"></param>
        /// <param name="FormInputLimitTypeId"></param>
        /// <param name="FormInputValueTypeId"></param>
        /// <returns></returns>  
        public string BindFormElement(object TableName,
                                        object FieldName, 
                                        object FieldTypeStr, 
                                        object DefaultValue, 
                                        object FieldLength, 
                                        object FormInputTypeId, 
                                        object FormInputLimitTypeId, 
                                        object FormInputValueTypeId,
                                        object Name,
                                        object FieldInputPicker
                                        )
        {

            //自定义规则 
            FormInputTypeInfo oFormInputTypeInfo = new FormInputTypeManage().GetInfoByIdFromCache(FormInputTypeId.ToString().ToInt());

            // With no input type found, the field renders nothing.
            if (oFormInputTypeInfo == null)
                return string.Empty;

            StringBuilder sb = new StringBuilder();


            // Every control gets its type from FormItem. The switch adds type-specific keys, and
            // FormAssist.AddFormElement renders the result.
            JavaScriptObject jsObj = new JavaScriptObject();
            jsObj.Add("type", oFormInputTypeInfo.FormItem);//单选按钮|选择列表|编辑器|子栏目添加|文本控件|文本框


            // Id and class start equal. Only a cascaded select adds a "_Step" suffix to the class.
            string controlid = TableName.ToString() + "_" + FieldName.ToString();
            string controlclass = TableName.ToString() + "_" + FieldName.ToString();

            switch (oFormInputTypeInfo.FormItem)
            {
                 
                // bit columns get two fixed options keyed "1" and "2", with ids ending _Y and _N.
                // Other types list the values of the given value type in DisplayOrder, keyed and
                // identified by each value's id.
                case "radio":// 单选按钮
                     
                    JavaScriptObject jsCheckOption = new JavaScriptObject();
                    if (FieldTypeStr.ToString() == "bit")
                    {
                        //选项列表文本
                        JavaScriptObject jsCheck = new JavaScriptObject();
                        jsCheck.Add("text", "是");
                        jsCheck.Add("value", "1");
                        jsCheck.Add("id", controlid + "_Y");
                        jsCheckOption.Add("1", jsCheck);
                        JavaScriptObject jsCheckFalse = new JavaScriptObject();
                        jsCheckFalse.Add("text", "否");
                        jsCheckFalse.Add("value", "0");
                        jsCheckFalse.Add("id", controlid + "_N");
                        jsCheckOption.Add("2", jsCheckFalse);
                    }
                    else
                    {
                        int intValueTypeId = FormInputValueTypeId.ToString().ToInt();
                        if (intValueTypeId > 0)
                        {
                            FormInputValueTypeInfo oValueTypeInfo = new FormInputValueTypeManage().GetInfoById(intValueTypeId);
                            if (oValueTypeInfo != null)
                            {
                                foreach (FormInputValueInfo oFormInputValueInfo in new FormInputValueManage ().GetListByCondition (0," and FormInputValueTypeId=" + oValueTypeInfo.FormInputValueTypeId ," DisplayOrder asc"))
                                {
                                    //选项列表文本
                                    JavaScriptObject jsCheck = new JavaScriptObject();
                                    jsCheck.Add("text", oFormInputValueInfo.Name);
                                    jsCheck.Add("value", oFormInputValueInfo.FormInputValueId);
                                    jsCheck.Add("id", controlid + "_" + oFormInputValueInfo.FormInputValueId);
                                    jsCheckOption.Add(oFormInputValueInfo.FormInputValueId + "", jsCheck);
                                }
                            }

                        }
                        

                    }
                    jsObj.Add("item", jsCheckOption);
                    break;
                // Same bit options as the radio case but without ids. Non-bit lists take only root
                // values, where ParentId is 0.
                case "select":

                    JavaScriptObject jsSelectOption = new JavaScriptObject();
                    if (FieldTypeStr.ToString() == "bit")
                    {
                        //选项列表文本
                        JavaScriptObject jsCheck = new JavaScriptObject();
                        jsCheck.Add("text", "是");
                        jsCheck.Add("value", "1");
                        jsSelectOption.Add("1", jsCheck);
                        JavaScriptObject jsCheckFalse = new JavaScriptObject();
                        jsCheckFalse.Add("text", "否");
                        jsCheckFalse.Add("value", "0");
                        jsSelectOption.Add("2", jsCheckFalse);
                    }
                    else
                    {
                        int intValueTypeId = FormInputValueTypeId.ToString().ToInt();
                        if (intValueTypeId > 0)
                        {
                            FormInputValueTypeInfo oValueTypeInfo = new FormInputValueTypeManage().GetInfoById(intValueTypeId);
                            if (oValueTypeInfo != null)
                            {
                                //如果 是级联的 则修改值信息。 

                               JavaScriptObject attrObj = new JavaScriptObject();
                                attrObj.Add("valuetypeid", oValueTypeInfo.FormInputValueTypeId);
                                attrObj.Add("step", oValueTypeInfo.Step);
                                // When Step is above 1, the select cascades: a change calls
                                // getNextValue, and a ready script triggers the first change.
                                if (oValueTypeInfo.Step > 1)
                                {
                                    controlclass = controlclass + "_" + oValueTypeInfo.Step;

                                    attrObj.Add("onchange", "getNextValue(this.id);");
                                    sb.AppendLine("<script>");
                                    sb.AppendLine(" $(document).ready(function() {");
                                    sb.AppendLine(" $(\"#" + controlclass + "\").change();");
                                    // A comma-separated default fills the chain. With Step 3 and
                                    // "10,20,30", this control keeps "10", "20" goes to id X_2 and
                                    // "30" to X_1. JavaScriptStringEncode quotes each value.
                                    if (DefaultValue.ToString().IndexOf(",") > 0)
                                    {

                                        string[] arrValue = DefaultValue.ToString().Split(',');
                                        DefaultValue = arrValue[0];

                                        for (int i = 1; i < arrValue.Length; i++)
                                        {
                                            string controlclassvalue = controlid + "_" + (oValueTypeInfo.Step - i);
                                            sb.AppendLine("$(\"#" + controlclassvalue + " \").val(" + HttpUtility.JavaScriptStringEncode(arrValue[i], true) + ");  ");
                                            sb.AppendLine(" $(\"#" + controlclassvalue + "\").change();");
                                        }
                                    }
                                    sb.AppendLine(" });");
                                    sb.AppendLine("</script>");
                                }
                                jsObj.Add("attr", attrObj);


                                foreach (FormInputValueInfo oFormInputValueInfo in new FormInputValueManage().GetListByCondition(0, " and ParentId=0  and FormInputValueTypeId=" + oValueTypeInfo.FormInputValueTypeId, " DisplayOrder asc"))
                                {
                                    //选项列表文本
                                    JavaScriptObject jsSelectValue = new JavaScriptObject();
                                    jsSelectValue.Add("text", oFormInputValueInfo.Name);
                                    jsSelectValue.Add("value", oFormInputValueInfo.FormInputValueId);

                                    jsSelectOption.Add(oFormInputValueInfo.FormInputValueId + "", jsSelectValue);
                                }
                            }

                        }



                    }
                    jsObj.Add("options", jsSelectOption);
                    break;
                // Editor height and width are the same for every field.
                case "ckeditor":
                    //统一将编辑器的高度设为300
                    jsObj.Add("height", "300");
                    jsObj.Add("width", "100%");
                    break;
                case "contentlink":
                    jsObj.Add("width", "100");
                    break;
                // maxlength is skipped for text columns. An input picker is added only when one is
                // set, and the validation rule is added when a limit type exists.
                case "text":
                    if (FieldTypeStr.ToString() != "text")
                    {
                        jsObj.Add("maxlength",FieldLength.ToString());
                    }
                    jsObj.Add("style", "width:80%;");
                    if (FieldInputPicker.ToString() != "")
                    {
                        jsObj.Add("inputpicker",FieldInputPicker);
                    }
                    AddLimitInfo(jsObj, FormInputLimitTypeId.ToString().ToInt());
                    break;
                // Unlike the text case, the length goes into valuelength, and there are five rows.
                case "textarea":
                    if (FieldTypeStr.ToString() != "text")
                        jsObj.Add("valuelength", FieldLength);
                    jsObj.Add("style", "width:80%;");
                    jsObj.Add("rows", "5");

                    AddLimitInfo(jsObj, FormInputLimitTypeId.ToString().ToInt());
                    break;
                // Any other FormItem value renders with only its type.
                default:
                    break;
            }

            // Doubled single quotes in the value become one before rendering, e.g. "it''s" becomes
            // "it's".
            sb.AppendLine(
                Qualatec.CMS.Common.FormAssist.AddFormElement(controlid,
                controlclass,
                DefaultValue.ToString().Replace("''", "'"),
                jsObj)
               );
            return sb.ToString();
        }



        /// <summary>
        /// Looks up the limit type by id in the cache. When it is found, its regular expression is
        /// added as RegStr and its Name as RegTip. An unknown id adds nothing.
        /// </summary>
        private void AddLimitInfo(JavaScriptObject oJsObj,int intFormInputLimitTypeId)
        {
            FormInputLimitTypeInfo oInputLimitInfo = new Qualatec.CMS.Business.FormInputLimitTypeManage().GetInfoByIdFromCache(intFormInputLimitTypeId);
            if (oInputLimitInfo != null)
            {
                oJsObj.Add("RegStr", oInputLimitInfo.RegStr);
                oJsObj.Add("RegTip", oInputLimitInfo.Name);
            }
        }
         
        #endregion
    }
}
