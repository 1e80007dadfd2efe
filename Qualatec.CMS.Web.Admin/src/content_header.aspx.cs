/*
 * Loads the node shown in a content header view. Every request reads nodeid and contentid from the
 * query string. On first load, LoadBase loads the node and sets a bracketed node name for display;
 * for a node of type 2 it also loads the node named by InheritNodeID. A missing, hidden or
 * unspecified node redirects to the shared error page with a message. A delete link passes an
 * "id|table" argument to ContentManage and then reruns LoadBase.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Qualatec.Base;
using Qualatec.Base.Common;
using Qualatec.CMS.Model;
using Qualatec.CMS.Common;
using Qualatec.CMS.Business;
using Qualatec.CMS.Web.UI;
namespace Qualatec.CMS.Web.Admin
{
    public class content_header : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;

        protected bool m_IsAdd = true;
        protected int m_intNId = 0;
        protected int m_intId = 0;
        protected string m_strParentName = "";
        protected string m_strNodeName = "";

        protected NodeInfo m_NodeInfo = new NodeInfo();
        protected NodeInfo m_InheritNodeInfo = new NodeInfo();
        protected NodeManage m_NodeManage = new NodeManage();
        protected string m_strAction = "";
        protected int m_intRecordCount = 0;
        protected int m_intContentId = 0;
        protected override void SubPageInit()
        {
            m_SubPagePermission = Plugin.PermissionKeys.PermissionEnum.CanContentChange;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            m_intNId = RequestHelper.RequestInt("nodeid");
            m_intContentId = RequestHelper.RequestInt("contentid");
            if (!Page.IsPostBack)
            {
                LoadBase();
                BindData();
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
        }
        protected void lbtnDelete_Click(object sender, EventArgs e)
        {
            LinkButton btn = (LinkButton)sender;
            // CommandArgument has the form "id|table": for "15|ext_news" the id is 15 and the
            // table is ext_news. An argument without "|" throws when index 1 is read.
            string[] TryValue = btn.CommandArgument.ToString().Split("|"[0]);
            int m_intExtendId = TypeHelper.ParseInt(TryValue[0]);
            string m_strExtendTableName = btn.CommandArgument.ToString().Split("|"[0])[1];
            SubmitAlertDelete(new ContentManage().DeleteInfoByExtendId(m_intExtendId, m_strExtendTableName));
            // Only LoadBase runs after the delete; BindData is not called.
            LoadBase();
        }
        public void LoadBase()
        {
            if (m_intNId > 0)
            {
                m_NodeInfo = m_NodeManage.GetInfoById(m_intNId);
                // A hidden node is handled the same way as a missing one.
                if (m_NodeInfo != null && m_NodeInfo.IsHidde == false)
                {
                    m_strNodeName = "[" + m_NodeInfo.Name + "]";
                    // Only type 2 fills m_InheritNodeInfo; for every other type it stays the empty
                    // instance from its initializer.
                    if (m_NodeInfo.NodeTypeId == 2)
                    {
                        m_InheritNodeInfo = m_NodeManage.GetInfoById(m_NodeInfo.InheritNodeID);
                    }
                }
                else
                {
                    // Reset to an empty instance so that m_NodeInfo is not left null.
                    m_NodeInfo = new NodeInfo();
                    Redirect("../error.aspx?msg=结点不存在了");
                }

            }
            else
            {
                // A missing or zero nodeid ends up here.
                Redirect("../error.aspx?msg=参数不正确");
                return;
            }

        }
        public void BindData()
        {

        }

    }
}
