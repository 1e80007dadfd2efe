/*
 * Routes upload requests by the "type" query value, matched case-insensitively, and does so only
 * on a first (non-postback) request. "img_picker" goes to admin_img_picker.aspx and "attach" goes
 * to admin_attach.aspx. Any other type leaves the page in place.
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
    public partial class admin_upload : UI.BaseAdmin
    {
        protected string m_strType = "";
        protected int m_intNodeId = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            m_strType = Qualatec.Base.Common.RequestHelper.RequestString("type");
            m_intNodeId = Qualatec.Base.Common.RequestHelper.RequestInt("nodeid");
            if (!IsPostBack)
            {
                LoadBase();
                BindData();
            }
        }
        public void LoadBase()
        {
            string strMode = "";
            switch (m_strType.ToLower())
            {
                case ("img_picker"):
                    strMode = Qualatec.Base.Common.RequestHelper.RequestString("mode");
                    // The node id is passed through, and the incoming "mode" value is passed on
                    // under the name "model".
                    base.Transfer("admin_img_picker.aspx?nodeid=" + m_intNodeId + "&model=" + strMode);

                    break;
                case ("attach"):
                    strMode = Qualatec.Base.Common.RequestHelper.RequestString("mode");
                    base.Transfer("admin_attach.aspx?nodeid=" + m_intNodeId + "&model=" + strMode);
                    break;
            }
        }
        public void BindData()
        {
        }
    }
}
