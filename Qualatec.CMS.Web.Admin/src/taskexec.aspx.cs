/*
 * Endpoint that publishes static HTML for a node, a single content item or an extra target, and
 * answers with JSON. LoadBase reads nodeid, contentid, ac, Extras, index and countNum from the
 * request, calls the matching PublishHtml method for ac, writes an object with msg, an index for
 * nodes and result 1 or 0, then ends the response. ExeQuery copies the same request values into a
 * string array and starts ExecMethord on a new thread. That thread repeats the dispatch using only
 * the copied values.
 */
namespace Qualatec.CMS.Web.Admin
{
    using System;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Qualatec.Base.Common;
    using Qualatec.Base.Control;
    using Qualatec.CMS.Business;
    using Qualatec.CMS.Common;
    using Qualatec.CMS.Config;
    using Qualatec.CMS.Model;
    using Qualatec.CMS.Plugin;
    using Qualatec.CMS.Web.UI;
    using Qualatec.CMS.Controls;
    using Newtonsoft.Json;
    using Qualatec.CMS.Publish;

    /// <summary>
    /// taskexec 的摘要说明。
    /// </summary>
    public class admin_taskexec : BasePage 
    {
        /// <summary>
        /// Static, so a single instance is shared by every request and by the worker threads.
        /// </summary>
        static NodeManage mNodeManage = new NodeManage();
        private ContentManage m_ContentManage = new ContentManage();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadBase();
            }
        }

        public void LoadBase()
        {
            // nodeid, contentid and ac are trimmed; Extras is used as received.
            string nodeid = RequestHelper.RequestString("nodeid").Trim();
            string contentid = RequestHelper.RequestString("contentid").Trim();
            string ac = RequestHelper.RequestString("ac").Trim();
            string extra = RequestHelper.RequestString("Extras");
            int intNodeId = 0;
            int.TryParse(nodeid, out intNodeId);
            NodeInfo NodeInfo = mNodeManage.GetInfoById(intNodeId);
            if (NodeInfo == null)
                NodeInfo = new NodeInfo();
            Newtonsoft.Json.JavaScriptObject p = new Newtonsoft.Json.JavaScriptObject();
            bool result = true;
            // ac must match exactly, so "Extra" needs its capital E. Any other value gives result
            // 0 with a fixed message.
            switch (ac) //执行结点生成
            {
                case "node":
                    // Node publishing takes the node id as a string plus index and countNum, and
                    // the response echoes index back.
                    result = PublishHtml.PubNode(nodeid, 
                        RequestHelper.RequestInt("index")
                        , RequestHelper.RequestInt("countNum"));
                    p.Add("msg",nodeid);
                    p.Add("index", RequestHelper.RequestInt("index"));
                    break;
                case "content": //执行内容生成
                    result = PublishHtml.PubContent(contentid);
                    p.Add("msg", contentid);
                    break;
                case "Extra":
                    result = PublishHtml.PubExtra(extra, 
                        RequestHelper.RequestInt("index")
                        , RequestHelper.RequestInt("countNum"));
                    p.Add("msg", extra);
                    break;
                default:
                    result = false;
                    p.Add("msg","没有操作");
                    break;
            }
            // A node request might answer, for example, {"msg":"12","index":3,"result":1}.
            p.Add("result", result ? 1 : 0);
            Response.Write(JavaScriptConvert.SerializeObject(p));
            // End stops the page after the JSON, so nothing else is written to the response.
            End();
        }

        public void ExeQuery() {
            string ac = RequestHelper.RequestString("ac").Trim();
            // Only the three known actions start a thread; any other ac does nothing.
            if (ac == "node" || ac == "content" || ac == "Extra") {
                // The array order is fixed: the positions 0 to 5 must match the reads at the start
                // of ExecMethord.
                string[] sendDatas = new string[] { 
                    RequestHelper.RequestString("nodeid").Trim(),
                RequestHelper.RequestString("contentid").Trim(),
                RequestHelper.RequestString("ac").Trim(),
                RequestHelper.RequestString("Extras").Trim(),
                RequestHelper.RequestInt("index").ToString(),
                RequestHelper.RequestInt("countNum").ToString()
                };
                // The thread is started and not waited for, so ExeQuery returns before publishing
                // finishes.
                System.Threading.Thread NewThread = new System.Threading.Thread(ExecMethord);
                NewThread.Start(sendDatas);
            }
        }

        public  void ExecMethord(object oOBj)
        {
            // Without this catch, an unhandled exception on a manually started thread would
            // terminate the worker process.
            try
            {
                string[] sendDatas = oOBj as string[];
                string nodeid = sendDatas[0];
                string contentid = sendDatas[1];
                string ac = sendDatas[2];
                string extra = sendDatas[3];
                // These int.Parse calls receive strings made from RequestInt results, so they hold
                // integer text.
                int indexCurrentDoing = int.Parse(sendDatas[4]);
                int putMessageCount = int.Parse(sendDatas[5]);

                int intNodeId = 0;
                int.TryParse(nodeid, out intNodeId);
                NodeInfo NodeInfo = mNodeManage.GetInfoById(intNodeId);
                if (NodeInfo == null)
                    NodeInfo = new NodeInfo();
                Newtonsoft.Json.JavaScriptObject p = new Newtonsoft.Json.JavaScriptObject();
                bool result = true;
                switch (ac) //执行结点生成
                {
                    case "node":
                        result = PublishHtml.PubNode(nodeid,
                            indexCurrentDoing, putMessageCount);
                        p.Add("msg", nodeid);
                        p.Add("index", indexCurrentDoing);
                        break;
                    case "content": //执行内容生成
                        result = PublishHtml.PubContent(contentid);
                        p.Add("msg", contentid);
                        break;
                    case "Extra":
                        result = PublishHtml.PubExtra(extra,
                            indexCurrentDoing, putMessageCount);
                        p.Add("msg", extra);
                        break;
                    default:
                        result = false;
                        p.Add("msg", "没有操作");
                        break;
                }
                p.Add("result", result ? 1 : 0);
            }
            catch (Exception)
            {
                // 后台线程中的异常不再向外抛出
            }
        }

    }
}
