/*
 * Answers AJAX commands for nodes: deleting a node with its children, destroying a node with its
 * content, restoring a hidden node under a new parent, emptying the recycle bin of hidden nodes,
 * and setting a node's display order. Page_Load reads the action from ac and a node id from
 * nodeid, runs the permission check on that id, and hands any action containing "ajax" to
 * AjaxMethod. Each branch fills a JSON object with a result and a msg. The result is "1" for
 * success, "0" for failure, and "-1" for bad input or any other outcome. The object is serialized
 * into the response before End is called.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Collections.Generic;
using Newtonsoft.Json;
using Qualatec.Base.Common;
using Qualatec.Base;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;
using Qualatec.CMS.Common;
using Qualatec.CMS.Plugin;
using static Qualatec.CMS.Plugin.LogKeys;
using static Qualatec.CMS.Plugin.PermissionKeys;
using Qualatec.CMS.Web.UI;
namespace Qualatec.CMS.Web.Admin
{
    public partial class Node_control : Qualatec.CMS.Web.UI.BaseAdmin
    {
        /// <summary>
        /// Node id taken from the nodeid parameter. Page_Load permission-checks it, and
        /// ajax_restore uses it as the new parent, where it is reached as this.m_id because
        /// AjaxMethod's local m_id shadows it.
        /// </summary>
        protected int m_id = 0;
        protected NodeInfo m_NodeInfo = new NodeInfo();
        protected NodeManage m_NodeManage = new NodeManage();
        protected string m_strAction = "";
        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionEnum.Node_List;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            m_strAction = RequestHelper.RequestString("ac");
            m_id = RequestHelper.RequestInt("nodeid");
            // Ids of 0 or less skip the check. Destroy and set sort value read their id from this
            // same nodeid parameter, so this check covers them, while delete and restore check
            // their own ids inside AjaxMethod.
            if (m_id > 0) AlertForNoPermission(CheckIsHavePermission(m_id));
            // An action without "ajax" does nothing further in this handler.
            if (m_strAction.IndexOf("ajax") > -1)
            {
                AjaxMethod();
            }
        }

        private void AjaxMethod()
        {
            JavaScriptObject json = new JavaScriptObject();
            int m_id = 0;
            EnumSubmitResult eEnumSubmitResult;
            if (m_strAction == "ajax_del")
            {
                // Delete takes its target from the id parameter, not nodeid, so it runs its own
                // permission check below.
                m_id = RequestHelper.RequestInt("id");
                if (m_id > 0)
                {
                    AlertForNoPermission(CheckIsHavePermission(m_id));
                    eEnumSubmitResult = m_NodeManage.DeleteNodeAndChildrenById(m_id);
                    // The log entry is written whatever the result. In the switch, any result
                    // other than Success or Failed adds no keys, so the response then carries
                    // neither result nor msg.
                    SaveLog(OperObject.Node, OperResult.Node_Delete);
                    switch (eEnumSubmitResult)
                    {
                        case EnumSubmitResult.Success:
                            json.Add("result", "1");
                            json.Add("msg", "删除成功");
                            break;
                        case EnumSubmitResult.Failed:
                            json.Add("result", "0");
                            json.Add("msg", "删除失败");
                            break;
                    }
                }
                else
                {
                    json.Add("result", "-1");
                    json.Add("msg", "参数有误");
                }
            }
            else if (m_strAction == "ajax_destroy")
            {
                m_id = RequestHelper.RequestInt("nodeid");
                // Any nonzero value turns a flag on (for example, delfile=2 gives true). The three
                // flags are passed unchanged to DestroyNodeAndContetnById.
                bool m_delFile = RequestHelper.RequestInt("delfile") == 0 ? false : true;
                bool m_delAttr = RequestHelper.RequestInt("delattr") == 0 ? false : true;
                bool m_delImg = RequestHelper.RequestInt("delimg") == 0 ? false : true;
                if (m_id > 0)
                {
                    eEnumSubmitResult = m_NodeManage.DestroyNodeAndContetnById(m_id, m_delFile, m_delAttr, m_delImg);
                    SaveLog(OperObject.Node, OperResult.Node_DestroyNode);
                    switch (eEnumSubmitResult)
                    {
                        case EnumSubmitResult.Success:
                            json.Add("result", "1");
                            json.Add("msg", "删除成功");
                            break;
                        case EnumSubmitResult.Failed:
                            json.Add("result", "0");
                            json.Add("msg", "删除失败");
                            break;
                    }
                }
                else
                {
                    json.Add("result", "-1");
                    json.Add("msg", "参数有误");
                }
            }
            else if (m_strAction == "ajax_restore")
            {
                // The node being restored comes from restorenodeid, while its new parent is the
                // page's nodeid.
                m_id = RequestHelper.RequestInt("restorenodeid");
                if (m_id > 0)
                {
                    AlertForNoPermission(CheckIsHavePermission(m_id));
                    m_NodeInfo = m_NodeManage.GetInfoById(m_id);
                    if (m_NodeInfo != null)
                    {
                        // The restored node is placed under this.m_id, the page's nodeid, not
                        // under the local m_id being restored. With no positive nodeid the parent
                        // becomes 0. Clearing IsHidde removes the node from the set that
                        // ajax_empty_recycle_bin collects.
                        m_NodeInfo.ParentId = this.m_id;
                        m_NodeInfo.IsHidde = false;
                        eEnumSubmitResult = m_NodeManage.Save(m_NodeInfo);
                        SaveLog(LogKeys.OperObject.Node, OperResult.Node_Restore);
                        switch (eEnumSubmitResult)
                        {
                            case EnumSubmitResult.Success:
                                json.Add("result", "1");
                                json.Add("msg", "恢复成功");
                                break;
                            case EnumSubmitResult.Failed:
                                json.Add("result", "0");
                                json.Add("msg", "恢复失败");
                                break;
                            default:
                                json.Add("result", "-1");
                                json.Add("msg", "恢复失败");
                                break;
                        }
                    }
                    else
                    {
                        json.Add("result", "-1");
                        json.Add("msg", "恢复失败,原因结点已经不存在了");
                    }
                }
                else
                {
                    json.Add("result", "-1");
                    json.Add("msg", "恢复失败,恢复的结点Id是0");
                }
            }
            else if (m_strAction == "ajax_empty_recycle_bin")
            {
                bool m_delFile = RequestHelper.RequestInt("delfile") == 0 ? false : true;
                bool m_delAttr = RequestHelper.RequestInt("delattr") == 0 ? false : true;
                bool m_delImg = RequestHelper.RequestInt("delimg") == 0 ? false : true;

                // Any exception from listing, checking or destroying lands in the bare catch and
                // reports result 0. Nodes already destroyed by then stay destroyed.
                try
                {
                    // The recycle bin is every node with IsHidde=1, in ascending id order.
                    List<NodeInfo> m_listNodeInfo = m_NodeManage.GetListByCondition(0, " and IsHidde=1", " NodeId asc");
                    // The permission check runs on every node in this first pass, before the
                    // second pass destroys any of them.
                    foreach (NodeInfo m_NodeInfo in m_listNodeInfo)
                    {
                        AlertForNoPermission(CheckIsHavePermission(m_NodeInfo.NodeId));
                    }
                    foreach (NodeInfo m_NodeInfo in m_listNodeInfo)
                    {
                        // The per-node results are not inspected, so result 1 is reported unless
                        // an exception is thrown.
                        m_NodeManage.DestroyNodeAndContetnById(m_NodeInfo.NodeId, m_delFile, m_delAttr, m_delImg);
                    }
                    SaveLog(OperObject.Node, OperResult.Node_EmptyRecycleBin);
                    json.Add("result", "1");
                    json.Add("msg", "清空回收站成功");
                }
                catch
                {
                    json.Add("result", "0");
                    json.Add("msg", "清空回收站失败");
                }
            }
            else if (m_strAction == "ajax_set_sortvalue")
            {
                m_id = RequestHelper.RequestInt("nodeid");
                // Any integer sortval, including 0 or a negative number, is stored unchanged as
                // DisplayOrder.
                int sortval = RequestHelper.RequestInt("sortval");
                if (m_id > 0)
                {
                    m_NodeInfo = m_NodeManage.GetInfoById(m_id);
                    if (m_NodeInfo != null)
                    {
                        m_NodeInfo.DisplayOrder = sortval;
                        eEnumSubmitResult = m_NodeManage.Save(m_NodeInfo);
                        SaveLog(LogKeys.OperObject.Node, OperResult.Node_SetSortvalue );
                        switch (eEnumSubmitResult)
                        {
                            case EnumSubmitResult.Success:
                                json.Add("result", "1");
                                json.Add("msg", "操作成功");
                                break;
                            case EnumSubmitResult.Failed:
                                json.Add("result", "0");
                                json.Add("msg", "操作失败");
                                break;
                            default:
                                json.Add("result", "-1");
                                json.Add("msg", "操作失败");
                                break;
                        }
                    }
                    else
                    {
                        json.Add("result", "-1");
                        json.Add("msg", "操作失败,原因结点已经不存在了");
                    }
                }
                else
                {
                    json.Add("result", "-1");
                    json.Add("msg", "操作失败,操作的结点Id是0");
                }
            }
            else
            {
                // An ajax action that matches no branch still answers result 1 with msg ok.
                json.Add("result", "1");
                json.Add("msg", "ok");
            }
            Response.Write(JavaScriptConvert.SerializeObject(json));
            End();
        }
    }
}
