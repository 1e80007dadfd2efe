/*
 * Code-behind for the admin page that creates or edits a content node, and can also move an
 * existing node under a new parent. Page_Load reads the request parameters and checks permissions,
 * and it rebuilds the parent-tree options on every request. On the first GET only, LoadBase fills
 * the lookup lists and BindData copies one of three sources into the form: the stored node, a base
 * node's settings, or defaults. When editing, BindData keeps the loaded NodeInfo in page view
 * state; btnSubmit_Click reads it back, lays the form values over it, validates by publish type
 * and saves through NodeManage. After saving it runs the template plugins, resets resource PSNs if
 * the resource publish point changed, and opens the publish list by script.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using Qualatec.CMS.Common;
using Qualatec.CMS.Model;
using static Qualatec.CMS.Plugin.PermissionKeys;
using static Qualatec.CMS.Plugin.LogKeys;
using Qualatec.CMS.Business;
using Qualatec.CMS.Config;
using Qualatec.CMS.Publish;
using Qualatec.CMS.Web.UI;
using Qualatec.Base.Common;
using Qualatec.Base;
using Qualatec.Base.Control;
using Qualatec.CMS.Plugin;
namespace Qualatec.CMS.Web.Admin
{
    public partial class Node_Save : BaseAdmin
    {
        protected Boolean m_IsAdd = true;                                //新增还是编辑结点
        protected int m_pid = 0;                                         //父结点Id
        protected int m_id = 0;                                          //当前编辑的结点Id
        protected string m_strParentName = string.Empty;                 //父结点名称
        protected string m_strNodeName = string.Empty;                   //当前编辑的结点名称
        /// <summary>
        /// Node being edited or built. BindData replaces it on the first GET, and btnSubmit_Click
        /// refills it from view state or the database before saving.
        /// </summary>
        protected NodeInfo m_NodeInfo = new NodeInfo();
        protected NodeManage m_NodeManage = new NodeManage();
        protected string m_strAction = string.Empty;
        protected int m_intNewPid = 0;                                   //移动到该父结点Id
        protected int m_intBaseId = 0;                                   //需要新增基本属性的结点Id
        /// <summary>
        /// HTML option markup for the parent-node tree, appended by LoadTree. It starts empty on
        /// each request because the page object is new each time.
        /// </summary>
        protected string strOptions = string.Empty;
        /// <summary>
        /// Base template directory from configuration. It is prefixed to template paths on save and
        /// stripped from them on load, so users type paths relative to it.
        /// </summary>
        protected string strBaseTemplate = SYSConfig.Admin_Templatepath;
        /// <summary>
        /// 实现父类抽象方式，用于设置本子类界面访问必须的权限
        /// </summary>
        protected override void SubPageInit()
        {
            //设置访问子页面需要的权限，权限值必需在父结点中包含，否则无权访问该子页面
            this.m_SubPagePermission = PermissionKeys.PermissionEnum.Modify;
        }

        /// <summary>
        /// 页面主加载处理函数
        /// </summary>
        /// <param name="sender">事件发送者对象</param>
        /// <param name="e">Page加载参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            m_strAction = RequestHelper.RequestString("ac");
            m_id = RequestHelper.RequestInt("nodeid");
            m_pid = RequestHelper.RequestInt("pid");
            // The default of -1 means no move was requested; 0 is a valid target, used for a move
            // to the top level.
            m_intNewPid = RequestHelper.RequestInt("newpid", -1);
            m_intBaseId = RequestHelper.RequestInt("baseid"); 

            //检验是否有访问当前结点的权限（通过PSN权限）
            if (m_id > 0)
            {
                // When editing, the check is against the node itself. When adding, it is against
                // the node count limit and then the chosen parent.
                AlertForNoPermission(CheckIsHavePermission(m_id));
            }
            else
            {
                //新建结点才检查是否超出最大结点数
                AlertForNoPermissionAddNode(m_NodeManage.IsOverFlow());
                //检验是否有访问父结点的权限
                if (m_pid > 0)
                {
                    AlertForNoPermission(CheckIsHavePermission(m_pid));
                }
            }

            // Runs on postbacks too, because strOptions is not kept in view state and must be
            // rebuilt for every render.
            LoadTree();//加载树

            // Form filling runs only on the first GET, so a postback keeps what the user typed and
            // the view-state copy of the node.
            if (!IsPostBack)
            {
             
                LoadBase();

                BindData();
            }
        }

        /// <summary>
        /// 绑定结点类型和结点模型
        /// </summary>
        protected void ddlNodeTypeId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Type "1" nodes pick their own model. Type "2" nodes inherit from another node, so
            // the inherit row replaces the model row. Any other value leaves both rows as they
            // are.
            if (this.ddlNodeTypeId.SelectedValue == "1")
            {
                this.tr_ddlInheritNodeID.Visible = false;
                this.tr_ddlModelId.Visible = true;
            }
            else if (this.ddlNodeTypeId.SelectedValue == "2")
            {
                this.tr_ddlInheritNodeID.Visible = true;
                this.tr_ddlModelId.Visible = false;
            }
        }

        /// <summary>
        /// 提交按钮事件
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            //发布方式是否被修改
            bool blImsPubManageChanged = false;
            // These flags are computed before the form values overwrite m_NodeInfo, so each
            // comparison sees the stored value, not the submitted one.
            bool blIsPSNChange = false;
            bool blIsResourceChange = false;
            // Keeps the resource PSN as it was before this submit; ResetAllPSN needs the old value
            // after the new one is saved.
            string hisResourcePSN = string.Empty;
            //实例化Node 数据模型
            if (m_id > 0) //修改
            {
                // Prefers the NodeInfo that BindData put in view state, and falls back to the
                // database only if it is missing.
                if (GetPageViewState("NodeInfo") != null)
                {
                    m_NodeInfo = (NodeInfo)GetPageViewState("NodeInfo");
                }
                else
                {
                    m_NodeInfo = m_NodeManage.GetInfoById(m_id);
                }
                if (m_NodeInfo == null)
                {
                    //当前要操作的结点可能不存在了，跳转
                    Redirect("../error.aspx?msg=您所操作的结点不存在");
                    return;
                }
                m_NodeInfo.UpdateTime = DateTime.Now;
                m_NodeInfo.UpdateUserId = mUserBaseInfo.UserBaseId;
                SaveLog(OperObject.ContentNode, OperResult.Edit_Success);
            }
            else
            {//新增
                // A new node takes its parent from the pid query value; the node type can be
                // chosen only here, because BindData locks it when editing.
                if (m_NodeInfo == null)
                    m_NodeInfo = new NodeInfo();

                m_NodeInfo.ParentId = m_pid;
                m_NodeInfo.AddTime = DateTime.Now;
                m_NodeInfo.AddUserId = mUserBaseInfo.UserBaseId;
                m_NodeInfo.UpdateTime = DateTime.Now;
                m_NodeInfo.UpdateUserId = mUserBaseInfo.UserBaseId;
                m_NodeInfo.NodeTypeId = TypeHelper.ParseInt(this.ddlNodeTypeId.SelectedValue);
                if (m_NodeInfo.NodeTypeId == 2)//如果虚拟结点
                {
                    // A virtual node takes its model from the node it inherits. The inherited node
                    // must exist and be of type 1, otherwise the save stops with an alert.
                    m_NodeInfo.InheritNodeID = RequestHelper.RequestInt("ddlInheritNodeID");
                    NodeInfo inheritnodeinfo = m_NodeManage.GetInfoById(m_NodeInfo.InheritNodeID);
                    if (inheritnodeinfo != null && inheritnodeinfo.NodeTypeId == 1)
                    {
                        m_NodeInfo.ModelId = inheritnodeinfo.ModelId;
                    }
                    else
                    {
                        Alert("虚结点只能继承实结点");
                        return;
                    }
                }
                else
                {
                    m_NodeInfo.ModelId = TypeHelper.ParseInt(this.ddlModelId.SelectedValue);
                }
                SaveLog(OperObject.ContentNode, OperResult.Add_Success);
            }
            // The workflow id is set to 1 on every save, whatever the node had before.
            m_NodeInfo.ContentWorkFlowId = 1;                 
            // HTML is removed from the keyword before storing.
            m_NodeInfo.KeyWord = Utils.RemoveHtml(this.txtKeyWord.Text);
            
            //判断发布方式是否修改
            blImsPubManageChanged = (m_NodeInfo.NodeId> 0 && m_NodeInfo.ContentPubTypeId != TypeHelper.ParseInt(this.rbtnContentPubTypeId.SelectedValue));
            // Built as "/" + base + "/" + relative path with double slashes collapsed. For
            // example, base "templates" and input "/news/d.html" give "/templates//news/d.html",
            // which becomes "/templates/news/d.html".
            m_NodeInfo.DetailTemplate = ("/"+strBaseTemplate + "/" + this.txtDetailTemplate.TextFilterSQL).Replace("//","/");
            m_NodeInfo.HtmlNameReg = this.txtHtmlNameReg.TextFilterSQL;
            //判断PSN 是否改变
            blIsPSNChange = (m_NodeInfo.NodeId > 0 && m_NodeInfo.HtmlPSN != this.txtHtmlPSN.TextFilterSQL);
            blIsResourceChange = (m_NodeInfo.NodeId > 0 && m_NodeInfo.SourcePSN != this.txtSourcePSN.TextFilterSQL);
            hisResourcePSN = m_NodeInfo.SourcePSN;

            // When a publish point is entered, the configured node index page is copied into that
            // PSN's physical directory under the same file name, overwriting any existing file.
            if (!TypeHelper.IsEmpty(txtHtmlPSN.TextFilterSQL))
            {
                //定义首页地址变量
                string IndexPath = string.Empty;
                //将发布点PSN路径换成绝对路径
                string absolutePSNPath = string.Empty;
                //从配置文件中抽取首页相对路径
                Match match_path = CommonRegex.MatchHttpUrl(SYSConfig.NodeIndexPage);
                //将首页相对路径换成绝对路径
                if(match_path.Success)
                    IndexPath = Server.MapPath(match_path.Groups["root"].Value);
                else
                    IndexPath = Server.MapPath(SYSConfig.NodeIndexPage);
                //获取绝对路径转换后的发布点路径
                absolutePSNPath = Server.MapPath(new PSNManage().GetPSNPathByPSN(this.txtHtmlPSN.TextFilterSQL));
                string indexfileName = System.IO.Path.GetFileName(IndexPath);
                FileUtil.CopyFile(IndexPath, System.IO.Path.Combine(absolutePSNPath, indexfileName), true);
                m_NodeInfo.HtmlPSN = this.txtHtmlPSN.TextFilterSQL;
            }
            m_NodeInfo.HtmlRootReg = this.txtHtmlRootReg.TextFilterSQL;
            m_NodeInfo.HtmlUrl = this.txtHtmlUrl.Text;
            m_NodeInfo.IndexTemplate = ("/" + strBaseTemplate + "/" + this.txtIndexTemplate.TextFilterSQL).Replace("//", "/");
            // Both template paths are checked only after the base prefix has been added, so the
            // check covers the full stored value.
            if (!IsTemplatePathInBase(m_NodeInfo.IndexTemplate) || !IsTemplatePathInBase(m_NodeInfo.DetailTemplate))
            {
                Alert("模板路径不正确");
                return;
            }
            m_NodeInfo.Name = this.txtName.Text;
            m_NodeInfo.SourcePSN = this.txtSourcePSN.Text;
            m_NodeInfo.SourceRootReg = this.txtSourceRootReg.Text;
            m_NodeInfo.SourceUrl = this.txtSourceUrl.Text;
            m_NodeInfo.ContentPubTypeId = TypeHelper.ParseInt(this.rbtnContentPubTypeId.SelectedValue);
            m_NodeInfo.IsAuoPub = (this.rblIsAuoPub.SelectedValue == "1" ? true : false);
            m_NodeInfo.Editor = this.ddlEditor.SelectedValue;
            m_NodeInfo.Pager = this.ddlPager.SelectedValue;
            m_NodeInfo.IndexName = this.txtIndexName.Text;
            m_NodeInfo.WaterPic = TxtWaterpic.Text.Trim();
            m_NodeInfo.IndexPortalURL = this.txtIndexPortalURL.Text;
            m_NodeInfo.ContentPortalURL = this.txtContentPortalURL.Text;
            //判断页面选择的发布方式(静态或动态)
            if (m_NodeInfo.ContentPubTypeId == 1)
            {
                if (CheckIfEmptyAndAlert("请设置发布点",m_NodeInfo.HtmlPSN)) return;
                if (CheckIfEmptyAndAlert("请设置发布点URL", m_NodeInfo.HtmlUrl)) return;
                if (CheckIfEmptyAndAlert("请设置结点首页文件名", m_NodeInfo.IndexName)) return;
                m_NodeInfo.Url = new PSNManage().GetPSNURLByPSNUrl(m_NodeInfo.HtmlUrl) + "/" + m_NodeInfo.IndexName;
                if (CheckIfEmptyAndAlert("请设置首页模板", m_NodeInfo.IndexTemplate)) return;
                if (CheckIfEmptyAndAlert("请设置内容页模板", m_NodeInfo.DetailTemplate)) return;
                if (CheckIfEmptyAndAlert("请设置资源发布URL", m_NodeInfo.SourceUrl)) return;
                if (CheckIfEmptyAndAlert("请设置资源发布点", m_NodeInfo.SourcePSN)) return;
                if (CheckIfEmptyAndAlert("内容页面名命规则不能为空",m_NodeInfo.HtmlNameReg ))    return;
                if (!CommonRegex.MatchExtFile(m_NodeInfo.HtmlNameReg).Success)
                {
                    Alert("请填写正确的内容页面名命规则后缀");
                    return;
                }
            }
            else if (m_NodeInfo.ContentPubTypeId == 2)
            {
                if (CheckIfEmptyAndAlert("请设置首页模板", m_NodeInfo.IndexTemplate)) return;
                if (CheckIfEmptyAndAlert("请设置内容页模板", m_NodeInfo.DetailTemplate)) return;
                if (CheckIfEmptyAndAlert("请设置结点首页入口URL", m_NodeInfo.IndexPortalURL)) return;
                if (CheckIfEmptyAndAlert("请设置内容入口URL", m_NodeInfo.ContentPortalURL)) return;
                if (CheckIfEmptyAndAlert("请设置资源发布点和资源发布URL", m_NodeInfo.SourcePSN, m_NodeInfo.SourceUrl)) return;
                // PageName takes the node id, so a new node is saved first to obtain its id before
                // its URL is computed; the second Save below then stores that URL.
                if (m_NodeInfo.NodeId == 0)
                {
                    m_NodeManage.Save(m_NodeInfo);
                    m_NodeInfo.Url = m_NodeManage.PageName(m_NodeInfo.IndexPortalURL, 0, m_NodeInfo.NodeId, 0, 1, m_NodeInfo.AddTime);
                }
                else
                {
                    m_NodeInfo.Url = m_NodeManage.PageName(m_NodeInfo.IndexPortalURL, 0, m_NodeInfo.NodeId, 0, 1, m_NodeInfo.AddTime);
                }
            }
            bool isadd = m_NodeInfo.NodeId <= 0;//是否新加的结点
            // When the publish type or PSN of an existing node changed, the save result is not
            // alerted. Instead, the main panel is swapped for the reset panel telling the user
            // that republishing is needed.
            if (blImsPubManageChanged || blIsPSNChange)
            {
                m_NodeManage.Save(m_NodeInfo);
                //发布方式修改后需重新发布
                tipmsg.InnerHtml = "因为发布模式或PSN修改";
                panel_main.Visible = false;
                panel_reset.Visible = true;
            }
            else
            {
                SubmitAlert(m_NodeManage.Save(m_NodeInfo));
            }
            //执行模板文件其他插件保存逻辑
            using (PluginAssistForTemplate ppt = new PluginAssistForTemplate())
            {
                // Template plugins save their per-node settings after the node itself, because
                // they need the node's id.
                ppt.NodeTemplateSaveEvent += new PluginAssistForTemplate.delSaveNodeTemplate(RecomManage.NodeTemplateSave);
                ppt.SavePluginTemplate(m_NodeInfo.NodeId);
            }
            if (blIsResourceChange)
            {
                // Receives the node's new state and the resource PSN captured before the form
                // values were applied.
                m_NodeManage.ResetAllPSN(m_NodeInfo, hisResourcePSN);
            }
            // A new node also reloads the left frame so the tree shows it; both cases then open
            // the node's publish list.
            if (isadd)
            {
                ExecuteJs("top.frames[\"leftwin\"].window.location.reload(true);top.mainwin_Open('../publish/admin_publish_list.aspx?nodeid=" + m_NodeInfo.NodeId + "');");
            }
            else
            {
                ExecuteJs("top.mainwin_Open('../publish/admin_publish_list.aspx?nodeid=" + m_NodeInfo.NodeId + "');");
            }

        }
        /// <summary>
        /// 加载界面需要的相关数据
        /// </summary>
        public void LoadBase()
        {
            // Only a new child node shows a parent breadcrumb. Passing the parent's own name makes
            // the parent the last item of the chain.
            if (m_pid > 0 && m_id == 0)
            {
                NodeInfo pnode = m_NodeManage.GetInfoById(m_pid);
                if (pnode != null)
                {
                    m_strParentName = getNodeParentName(pnode.Name, pnode.ParentId);
                }
            }

            using (PluginAssistForTemplate ppt = new PluginAssistForTemplate())
            {
                ppt.NodeTemplateShowEvent += new PluginAssistForTemplate.delNodeTemplateHander(RecomManage.NodeTemplateShow);
                // Plugins render their template settings into ltTemplate for this node; m_id is 0
                // when adding.
                ppt.InitPluginTemplate(this.ltTemplate, m_id);
            }

            this.ddlModelId.DataSource = new ModelManage().GetListByCondition(0, "", " ModelId asc");
            this.ddlModelId.DataBind();

            this.ddlNodeTypeId.DataSource = new NodeTypeManage().GetListByCondition(0, "", " NodeTypeId asc");
            this.ddlNodeTypeId.DataBind();
            // The first node type and the first publish type are selected by default; BindData may
            // overwrite them.
            this.ddlNodeTypeId.SelectedIndex = 0;

            this.rbtnContentPubTypeId.DataSource = new ContentPubTypeManage().GetListByCondition(0, "", " ContentPubTypeId asc");
            this.rbtnContentPubTypeId.DataBind();
            this.rbtnContentPubTypeId.SelectedIndex = 0;

            // Both root naming rule lists use the same source list.
            this.ddlSourceRootReg.DataSource = PageAssist.SourceRootReg;
            this.ddlSourceRootReg.DataBind();

            this.ddlHtmlRootReg.DataSource = PageAssist.SourceRootReg;
            this.ddlHtmlRootReg.DataBind();

            this.ddlEditor.DataSource = SYSConfig.GetDataSource("ContentEditor","//items");
            this.ddlEditor.DataBind();
            this.ddlPager.DataSource = SYSConfig.GetDataSource("ContentPager", "//items");
            this.ddlPager.DataBind();

        }
        /// <summary>
        /// 树型结构菜单
        /// </summary>
        private void LoadTree()
        {

            List<NodeInfoWithLevel> tlist = new NodeManage().GetNodeListTree(0, 0, "");
            // A null result is treated as an empty tree, which leaves strOptions empty.
            if (tlist == null)
                tlist = new List<NodeInfoWithLevel>();

            foreach (NodeInfoWithLevel ninfo in tlist)
            {
                // The requested parent is preselected. Names are HTML-encoded, and indentation
                // comes from PageAssist.AppendStr driven by the node's Level.
                if (ninfo.NodeId == m_pid)
                {
                    //子结点的父节点等于选择当前的结点的ID
                    strOptions += "<option value=\"" + ninfo.NodeId + "\" selected=\"selected\">" + PageAssist.AppendStr(ninfo.Level, "&nbsp;&nbsp;&nbsp;&nbsp;") + " -" + Server.HtmlEncode(ninfo.Name) + "</option>";
                }
                else
                {
                    strOptions += "<option value=\"" + ninfo.NodeId + "\">" + PageAssist.AppendStr(ninfo.Level, "&nbsp;&nbsp;&nbsp;&nbsp;") + " -" + Server.HtmlEncode(ninfo.Name) + "</option>";
                }
            }

        }

        /// <summary>
        /// 加载列表数据
        /// </summary>
        public void BindData()
        {
            if (m_id > 0)
            {
                m_IsAdd = false;
                // A missing or hidden node sends the user to the error page; the empty NodeInfo is
                // there so later page code does not see null.
                m_NodeInfo = m_NodeManage.GetInfoById(m_id);
                if (m_NodeInfo == null || m_NodeInfo.IsHidde)
                {
                    m_NodeInfo = new NodeInfo();
                    this.Redirect("../error.aspx?msg=您所查找的结点不存在");
                    return;
                }
                // A move is requested when newpid is 0 or more. Permission on the target is
                // checked only for a real node, so a move to the top level (0) skips it. After
                // moving, the page alerts and reloads itself for the same node.
                if (m_intNewPid >= 0)
                {
                    if (m_intNewPid > 0)
                    {
                        AlertForNoPermission(CheckIsHavePermission(m_intNewPid));
                    }
                    m_NodeManage.MoveNodeToNewParentId(this.m_id, m_intNewPid);
                    ExecuteJsWidthEnd("alert('移动成功');window.location.href='Node_save.aspx?nodeid=" + m_id + "';");
                }
                // Stores the loaded node so btnSubmit_Click can update it without another database
                // read.
                this.InitPageViewState("NodeInfo", m_NodeInfo);
                

                // With the node's own name as the starting text, the breadcrumb ends with this
                // node.
                m_strParentName = getNodeParentName(m_NodeInfo.Name, m_NodeInfo.ParentId);
                m_strNodeName = m_NodeInfo.Name;
                // If the stored path starts with the base template path, that prefix is removed so
                // the box shows only the relative part; otherwise the stored value is shown
                // unchanged.
                if (!TypeHelper.IsEmpty(m_NodeInfo.DetailTemplate) &&
                   m_NodeInfo.DetailTemplate.StartsWith(strBaseTemplate))
                {
                    this.txtDetailTemplate.Text = m_NodeInfo.DetailTemplate.Substring(strBaseTemplate.Length);
                }
                else
                    this.txtDetailTemplate.Text = m_NodeInfo.DetailTemplate;
                this.txtDetailTemplateRoot.Value = strBaseTemplate;

                this.txtHtmlNameReg.Text = m_NodeInfo.HtmlNameReg;
                this.txtHtmlPSN.Text = m_NodeInfo.HtmlPSN;
                this.txtHtmlRootReg.Text = m_NodeInfo.HtmlRootReg;
                this.ddlHtmlRootReg.SelectedValue = m_NodeInfo.HtmlRootReg;
                this.txtHtmlUrl.Text = m_NodeInfo.HtmlUrl;

                if (!TypeHelper.IsEmpty(m_NodeInfo.IndexTemplate) &&
                    m_NodeInfo.IndexTemplate.StartsWith(strBaseTemplate))
                {
                    this.txtIndexTemplate.Text = m_NodeInfo.IndexTemplate.Substring(strBaseTemplate.Length);
                }
                else
                    this.txtIndexTemplate.Text = m_NodeInfo.IndexTemplate;
                this.txtIndexTemplateRoot.Value = strBaseTemplate;

                this.txtKeyWord.Text = m_NodeInfo.KeyWord;
                // Keyword, model and node type are shown but cannot be changed when editing an
                // existing node.
                this.txtKeyWord.Enabled = false;
                this.txtName.Text = m_NodeInfo.Name;

                this.txtSourcePSN.Text = m_NodeInfo.SourcePSN;
                this.txtSourceRootReg.Text = m_NodeInfo.SourceRootReg;
                this.ddlSourceRootReg.SelectedValue = m_NodeInfo.SourceRootReg;
                this.txtSourceUrl.Text = m_NodeInfo.SourceUrl;

                this.rbtnContentPubTypeId.SelectedValue = m_NodeInfo.ContentPubTypeId.ToString();
                this.ddlModelId.SelectedValue = m_NodeInfo.ModelId.ToString();
                this.ddlModelId.Enabled = false;
                tr_ddlModelId.Visible = true;
                this.ddlNodeTypeId.SelectedValue = m_NodeInfo.NodeTypeId.ToString();
                this.ddlNodeTypeId.Enabled = false;
                this.rblIsAuoPub.SelectedValue = m_NodeInfo.IsAuoPub ? "1" : "0";
                this.ddlEditor.SelectedValue = m_NodeInfo.Editor;
                this.ddlPager.SelectedValue = m_NodeInfo.Pager;
                this.txtIndexName.Text = m_NodeInfo.IndexName;
                this.txtIndexPortalURL.Text = m_NodeInfo.IndexPortalURL;
                this.txtContentPortalURL.Text = m_NodeInfo.ContentPortalURL;
                this.TxtWaterpic.Text=m_NodeInfo.WaterPic;
            }
            else
            {
                // With baseid, an existing node's settings are used as a starting point for the
                // new node. Without it, defaults are used: root rules from the first list items
                // and portal URLs from configuration.
                if (m_intBaseId > 0)
                    m_NodeInfo = m_NodeManage.GetInfoById(m_intBaseId);
                else
                {
                    m_NodeInfo = new NodeInfo();
                    txtSourceRootReg.Text = ddlSourceRootReg.SelectedValue;
                    txtHtmlRootReg.Text = ddlHtmlRootReg.SelectedValue;
                    m_NodeInfo.IndexPortalURL = SYSConfig.listAutoPage;
                    m_NodeInfo.ContentPortalURL = SYSConfig.ContentAutoPage;
                }
                m_strNodeName = m_NodeInfo.Name;

                this.txtHtmlNameReg.Text=m_NodeInfo.HtmlNameReg;
                this.txtHtmlPSN.Text = m_NodeInfo.HtmlPSN;
                this.txtHtmlRootReg.Text =m_NodeInfo.HtmlRootReg;
                this.txtHtmlUrl.Text=m_NodeInfo.HtmlUrl;
                if (!TypeHelper.IsEmpty(m_NodeInfo.IndexTemplate) &&
                    m_NodeInfo.IndexTemplate.StartsWith(strBaseTemplate))
                {
                    this.txtIndexTemplate.Text = m_NodeInfo.IndexTemplate.Substring(strBaseTemplate.Length);
                }
                else
                    this.txtIndexTemplate.Text = m_NodeInfo.IndexTemplate;
                this.txtIndexTemplateRoot.Value = strBaseTemplate;

                if (!TypeHelper.IsEmpty(m_NodeInfo.DetailTemplate) &&
                   m_NodeInfo.DetailTemplate.StartsWith(strBaseTemplate))
                {
                    this.txtDetailTemplate.Text = m_NodeInfo.DetailTemplate.Substring(strBaseTemplate.Length);
                }
                else
                    this.txtDetailTemplate.Text = m_NodeInfo.DetailTemplate;
                this.txtDetailTemplateRoot.Value = strBaseTemplate;

              
                this.txtSourcePSN.Text = m_NodeInfo.SourcePSN;
                this.txtSourceRootReg.Text = m_NodeInfo.SourceRootReg;
                this.txtSourceUrl.Text = m_NodeInfo.SourceUrl;
                
                this.rbtnContentPubTypeId.SelectedValue = m_NodeInfo.ContentPubTypeId.ToString();
                this.ddlModelId.SelectedValue=m_NodeInfo.ModelId.ToString();
                this.txtIndexName.Text = m_NodeInfo.IndexName;
                this.txtIndexPortalURL.Text = m_NodeInfo.IndexPortalURL;
                this.txtContentPortalURL.Text = m_NodeInfo.ContentPortalURL;
                // New nodes start as type "1", so the model row is visible and the inherit row
                // stays as it was.
                this.ddlNodeTypeId.SelectedValue = "1";
                this.tr_ddlNodeTypeId.Visible = true;
                this.tr_ddlModelId.Visible = true;
                m_IsAdd = true;
            }
        }

        /// <summary>
        /// Rejects a template path if any segment, split on '/' or '\\' and trimmed, is two or more
        /// dots only. For example, "/templates/../x.html" has the segment "..", so it returns
        /// false. A single "." or a name like "a.b" passes, and null passes.
        /// </summary>
        private static bool IsTemplatePathInBase(string path)
        {
            if (path == null) return true;
            foreach (string segment in path.Split('/', '\\'))
            {
                string s = segment.Trim();
                if (s.Length >= 2 && s.Trim('.').Length == 0) return false;
            }
            return true;
        }

        /// <summary>
        /// Builds an ancestor breadcrumb by recursion, putting each parent's name before the text
        /// so far with an HTML-encoded arrow between them. For example, node C under B under A
        /// gives "A -&gt; B -&gt; C". It stops at a ParentId of 0 or less, or at a parent that
        /// cannot be found.
        /// </summary>
        private string getNodeParentName(string name, int id)
        {
            if (id <= 0) return name;
            NodeInfo info = m_NodeManage.GetInfoById(id);
            if (info != null)
            {
                // If the text so far is empty, the parent's name is used alone, without an arrow.
                name = info.Name + (TypeHelper.IsEmpty(name) ? "" : "&nbsp;-&gt;&nbsp;" + name);
                if (info.ParentId > 0)
                {
                    name = getNodeParentName(name, info.ParentId);
                }
            }
            return name;
        }
    }
}
