/*
 * Shows the node tree below a parent node for selection, binding the list returned by
 * NodeManage.GetNodeListTree to a repeater on the first request.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Qualatec.CMS.Config;using Qualatec.CMS.Web.UI;using Qualatec.CMS.Business;
using Qualatec.Base.Common;

namespace Qualatec.CMS.Web.Admin
{
    public partial class SelNodeTree : BaseAdmin
    {
        protected int m_intParentId = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            // pid is re-read on every request and defaults to 0 when it is absent.
            m_intParentId = RequestHelper.RequestInt("pid",0);
            if (!IsPostBack)
            {
                this.LoadBase();
                this.LoadData();
            }
        }

        //加载
        public void LoadBase()
        {
             // A new NodeManage is created for each load, and the tree is built from
             // m_intParentId, so pid decides where the tree starts.
             List<Qualatec.CMS.Model.NodeInfoWithLevel> nodeList = new NodeManage().GetNodeListTree(m_intParentId, 0, "", true);
             rptList.DataSource = nodeList;
             rptList.DataBind();
        }

        //加载数据
        public void LoadData()
        {

        }
    }
}
