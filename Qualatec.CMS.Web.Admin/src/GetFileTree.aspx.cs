/*
 * Writes a bare HTML fragment, a hidden ul of li entries, as one level of the admin menu tree; the
 * "name" request value chooses which level. Entries come from menu configuration, parameter types,
 * PSN records, models or child nodes. Directory entries carry a postname that matches a case label
 * here, and a param string with the pid or nid value those cases read. An unknown name gives an
 * empty list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Qualatec.Base.Common;
using System.Data.SqlClient;
using Qualatec.CMS.Config;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;
namespace Qualatec.CMS.Web.Admin
{
    public partial class GetFileTree : UI.BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Removes any buffered output so the response holds only the fragment.
            Response.ClearContent();
            // An expiry of -1, an absolute expiry one second in the past and no-cache together
            // make the browser request the tree level again each time.
            Response.Expires = -1;
            Response.ExpiresAbsolute = DateTime.Now.AddSeconds(-1);
            Response.CacheControl = "no-cache";

            string dir = RequestHelper.RequestString("name");
            // The list starts hidden through display:none.
            Response.Write("<ul class=\"jqueryFileTree\" style=\"display: none;\">\n");
            switch(dir)
            {
                // These three names share one branch, which writes one entry per MenuConfig row
                // for that head name. Each column is copied straight into its attribute.
                case "system":
               case "node":
                case "publish":
                    DataTable oDataTableSub = MenuConfig.GetLeftMenuByHeadName(dir);
                    foreach (DataRow dr in oDataTableSub.Rows)
                    {
                        Response.Write("\t<li  class=\"" + dr["menuclass"] + "\"><a name=\"" + dr["menuname"] + "\" menu=\"" + dr["menu"] + "\" postname=\"" + dr["postname"] + "\"  href=\"" + dr["link"] + "\"  target=\"" + dr["frameid"] + "\" >" + dr["menutitle"] + "</a></li>\n");
                    }
               
                    break;
                // Writes one file entry per parameter type, linking to Param_list with that type's
                // cid.
                case "system_Param"://参数
                    ParamTypeManage m_ParamType = new ParamTypeManage();
                    foreach (ParamTypeInfo oinfo in m_ParamType.GetListByCondition(0, "", " ParamTypeId "))
                    {
                        Response.Write("\t<li class=\"file\"><a name=\"system_ParamType\"   menu=\"true\" href=\"Param/Param_list.aspx?cid=" + oinfo.ParamTypeId + "\"  target=\"right\" param=\"&cid=" + oinfo.ParamTypeId + "\" > " + oinfo.Name + "</a></li>\n");
                    }
                    break;
                // Writes one file entry per PSN record, linking to its save page.
                case "system_PSN"://二级域名
                    PSNManage m_PSNManage = new PSNManage();
                    foreach (PSNInfo oinfo in m_PSNManage.GetListByCondition(0,"","psnid"))
                    {
                        Response.Write("\t<li class=\"file\"><a  href=\"Param/PSN_Save.aspx?id=" + oinfo.psnid + "\"  target=\"right\" >" + oinfo.Name + "</a></li>\n");
                    }
                    break;
                // A single directory entry whose postname "model_list" is the case below that
                // lists the models.
                case "model":
                    Response.Write("\t<li  class=\"directory collapsed\"><a name=\"model\" menu=\"true\"   postname=\"model_list\"  href=\"model/model_list.aspx\"  target=\"right\">模型管理</a></li>\n");
                    break;
                case "model_list":
                    ModelManage m_ModelManage=new ModelManage();
                    foreach(ModelInfo oinfo in m_ModelManage.GetListByCondition(0,"", " ModelId asc "))
                    {
                        Response.Write("\t<li  class=\"file\"><a  href=\"model/model_save.aspx?id=" + oinfo.ModelId + "\"  target=\"right\" rel=\"model/model_save.aspx?id=" + oinfo.ModelId + "\">" + oinfo.Name + "</a></li>\n");

                    }
                    break;
                case "node_list":
                    NodeManage m_NodeManage = new NodeManage();
                    // Without a pid this reads 0, which lists nodes whose ParentId is 0.
                    int intPid = RequestHelper.RequestInt("pid",0);
                    
                    
                    // For example, pid=5 lists the children of node 5 in DisplayOrder order. Each
                    // child's param "&pid=<NodeId>" passes its own id back into this case for the
                    // next level.
                    foreach (NodeInfo oinfo in m_NodeManage.GetListByCondition(0, " and  ParentId=" + intPid, "   DisplayOrder asc "))
                    {
                        NodeInfo node = oinfo;
                        
                        Response.Write("\t<li  class=\"directory collapsed\"><a name=\"node_children\"  postname=\"node_list\" menu=\"true\" nodeid=\"" + node.NodeId + "\" param=\"&pid="+node.NodeId+"\"  href=\"node/node_save.aspx?nodeid=" + node.NodeId + "\"  target=\"right\" >" + node.Name + "</a></li>\n");

                    }
                    break;
                case "pubnode_list":
                    NodeManage oNodeManage = new NodeManage();
                    // Same walk as node_list, but it reads nid and links each node to its content
                    // list for publishing.
                    int intNid = RequestHelper.RequestInt("nid", 0);


                    foreach (NodeInfo pubnode in oNodeManage.GetListByCondition(0, " and  ParentId=" + intNid, "   DisplayOrder asc "))
                    {
                        NodeInfo node = pubnode;

                        Response.Write("\t<li  class=\"directory collapsed\"><a name=\"pubnode_children\"  postname=\"pubnode_list\" menu=\"true\" nodeid=\"" + node.NodeId + "\" param=\"&nid=" + node.NodeId + "\"  href=\"publish/content_list.aspx?nodeid=" + node.NodeId + "\"  target=\"right\" >" + node.Name + "</a></li>\n");

                    }
                    break;

            }
            // The closing tag is written for every name, including ones no case matched.
            Response.Write("</ul>");
           }
    }
}
