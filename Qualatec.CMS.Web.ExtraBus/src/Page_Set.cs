/*
 * Serves node requests on first load. A type of nodeset, in any case and trimmed, re-saves the
 * node named by nodeid and writes back either its name or the text error as the whole reply. Any
 * other request builds a comma-separated list of visible node ids.
 */
using System;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Qualatec.Base.Common;
using System.Text;

using M = Qualatec.CMS.Model;
using B = Qualatec.CMS.Business;

namespace Qualatec.CMS.Web.ExtraBus
{
    public class Page_Set : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {  
                //是单个节点的保存操作
                if ((RequestHelper.RequestString("type")).Trim().ToLower() == "nodeset")
                {
                    //保存节点
                    SaveOneNode(RequestHelper.RequestInt("nodeid"));
                    return;
                }
                else
                {
                    LoadAllNode();
                }
            }
        }

        /// <summary>
        /// 保存节点
        /// </summary>
        protected void SaveOneNode(int intNodeId)
        {
            //清除输出缓冲，防止js输出div隐藏不生效
            Response.Buffer = true;
            // A past expiry, zero minutes and no-cache together keep browsers and proxies from
            // reusing this reply.
            Response.ExpiresAbsolute = System.DateTime.Now.AddSeconds(-1);
            Response.Expires = 0;
            Response.CacheControl = "no-cache";
            Response.ClearContent();

            B.NodeManage bll = new B.NodeManage();
            M.NodeInfo model = bll.GetInfoById(intNodeId);
            if (model == null || model.NodeId <= 0)
            {
                Response.Write("error");
                // Response.End stops the request here, so the save below is never reached for a
                // missing node.
                Response.End();
            }


            // The loaded node is saved back without changes, and the reply body is only its name
            // or error.
            if (bll.Save(model) is Qualatec.Base.EnumSubmitResult.OK)
            {
                Response.Write(model.Name);
                Response.End();
            }
            else
            {
                Response.Write("error");
                Response.End();
            }


        }



        protected string LoadAllNode()
        {
            StringBuilder sb = new StringBuilder();
            B.NodeManage newbll = new B.NodeManage();
            // Only nodes with IsHidde=0 and a null ParentPath or ArrChildId qualify, ordered by
            // DisplayOrder descending, then nodeid ascending.
            List<M.NodeInfo> newList = newbll.GetListByCondition(0, "  and IsHidde=0  and ( ParentPath is null or ArrChildId is null )  ", "  DisplayOrder desc  ,nodeid asc ");
            foreach (M.NodeInfo m in newList)
            {
                sb.Append(m.NodeId + ",");
            }
            if (sb.Length > 0)
            {
                // Drops the trailing comma: ids 5 and 3 give "5,3", and no rows give an empty
                // string.
                sb.Remove(sb.Length - 1, 1);
                return sb.ToString();
            }
            return "";
        }
    }
}
