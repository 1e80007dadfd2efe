/*
 * Handles small admin actions named by the ac query parameter. On the first request, "viewindex"
 * redirects to the index page of the given node or, without a node, to the site's index page. Any
 * other action does nothing.
 */
using System;
using Qualatec.Base.Common;
using Qualatec.CMS.Business;
using Qualatec.CMS.Web.UI;

namespace Qualatec.CMS.Web.Admin
{
    public class admin_extrapublish : BaseAdmin
    {
        protected string m_strAction = "";
        protected int m_intNodeId = 0;
        protected int m_intPublishID = 0;
        protected int m_intContentId = 0;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Parameters are read on every request, including postbacks; ac is lowercased so
            // matching ignores case.
            m_strAction = RequestHelper.RequestString("ac").ToLower();
            m_intNodeId = RequestHelper.RequestInt("nodeid");
            m_intPublishID = RequestHelper.RequestInt("PublishID");
            m_intContentId = RequestHelper.RequestInt("contentid");
            if (!IsPostBack)
            {
                LoadBase();
                BindData();
            }
        }

        private void LoadBase()
        {
        }
        private void BindData()
        {
            if (m_strAction == "viewindex")
            {
                if (m_intNodeId > 0)
                {
                    Redirect(new NodeManage().GetNodeIndexPage(m_intNodeId));
                }
                else
                {
                    string strIndexUrl = Config.SYSConfig.SiteURL;
                    // Joins SiteURL and IndexURL with one slash: "a/" gives "a/" plus IndexURL,
                    // and "a" gives "a/" plus IndexURL. An empty SiteURL takes this first branch,
                    // because LastIndexOf returns -1, which equals Length - 1.
                    if (strIndexUrl.LastIndexOf("/") == strIndexUrl.Length - 1)
                    {
                        strIndexUrl += Config.SYSConfig.IndexURL;
                    }
                    else
                    {
                        strIndexUrl = Config.SYSConfig.SiteURL + "/" + Config.SYSConfig.IndexURL;
                    }
                    Redirect(strIndexUrl);
                }
            }
        }
    }
}
