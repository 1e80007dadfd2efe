/*
 * Drives static-page generation and unpublishing from the admin area. On the first request
 * LoadBase records where to return to. Given an "ac" action, it works out which nodes, content
 * items and extra publish entries are involved, then fills a script template in ltJS with those id
 * lists, a batch size and three flags; the cancel actions delete generated files at once instead.
 * The same page answers AjaxPostBack requests, where DoAjaxPostBack publishes one batch of nodes,
 * contents or extras and writes "OK". GetContentIds, SafeIdList and GetExtraids turn node and
 * content ids into filtered comma-separated id lists.
 */
using Qualatec.Base.Common;
using Qualatec.Base.Control;
using Qualatec.CMS.Business;
using Qualatec.CMS.Common;
using Qualatec.CMS.Model;
using Qualatec.CMS.UserManage;
using Qualatec.CMS.Web.UI;
using Qualatec.CMS.Config;
using Qualatec.CMS.Publish;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Qualatec.CMS.Controls;
using static Qualatec.CMS.Common.PubStatus;
using System.Web.UI;

namespace Qualatec.CMS.Web.Admin
{
	 public class admin_publish : BaseAdmin
	{
		protected HtmlForm form1;

		protected HtmlGenericControl spaceusedNode;

		protected HtmlGenericControl spaceusedExtraPub;

		protected HtmlGenericControl spaceusedContent;

		protected Qualatec.Base.Control.Button btnConcel;

		protected Qualatec.Base.Control.Literal ltJS;

		protected override void SubPageInit()
		{
			m_SubPagePermission = Qualatec.CMS.Plugin.PermissionKeys.PermissionEnum.生成页面;
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!base.IsPostBack)
			{
				LoadBase();
			}
		}

		protected void btnSubmit_Click(object sender, EventArgs e)
		{



			// Falls back to the main admin page when no return address was captured, when that
			// address points at the tree frame or back at this page, or when IsLocalUrl rejects
			// it.
			if ((ViewState["RequestUrl"] == null) ||
				ViewState["RequestUrl"].ToString().ToLower().Contains("lefttree.aspx") ||
				ViewState["RequestUrl"].ToString().ToLower().Contains("admin_publish.aspx") ||
				!IsLocalUrl(ViewState["RequestUrl"].ToString()))
			{
				this.Redirect("../Admin_Main.aspx");
			}
			else
				this.Redirect(ViewState["RequestUrl"].ToString());

		}

		/// <summary>
		/// Accepts only a URL that stays on this site. Absolute URLs must be http or https and use
		/// the current request's host, compared case-insensitively. Relative URLs must not begin
		/// with "//", "\" or "/\", which browsers resolve against another host. Example:
		/// "/Admin/list.aspx" passes and "//host/list.aspx" fails.
		/// </summary>
		private bool IsLocalUrl(string url)
		{
			if (string.IsNullOrEmpty(url))
				return false;
			// Any control character, such as a tab or newline, fails the check before parsing.
			foreach (char c in url)
			{
				if (char.IsControl(c))
					return false;
			}
			string value = url.Trim();
			Uri uri;
			if (!Uri.TryCreate(value, UriKind.RelativeOrAbsolute, out uri))
				return false;
			if (uri.IsAbsoluteUri)
				return (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
					&& string.Equals(uri.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase);
			return !value.StartsWith("//") && !value.StartsWith("\\") && !value.StartsWith("/\\");
		}
 
		
		public void LoadBase()
		{
			try
			{
				// With no Referer header UrlReferrer is null; the exception is swallowed and
				// RequestUrl stays unset unless "refer" supplies it.
				ViewState["RequestUrl"] = Request.UrlReferrer.ToString();
			}
			catch
			{ }


			// An explicit "refer" query value overrides the referrer.
			if (!TypeHelper.IsEmpty(RequestHelper.RequestString("refer")))
			{
				ViewState["RequestUrl"] = RequestHelper.RequestString("refer");
			}

			// Without "ac", an AjaxPostBack request is passed to DoAjaxPostBack, and any other
			// request clears the template so its unfilled placeholders are not sent.
			if (!TypeHelper.IsEmpty(RequestHelper.RequestString("ac")))
			{
				string nodeId = RequestHelper.RequestString("nodeid").Trim();
				int onceOperNum = 2;

				string strContentids = RequestHelper.RequestString("contentid").Trim();
				string strSybOper = RequestHelper.RequestString("ac").Trim();
				string strExtrasids = "";

				// Counts the non-empty ids in "contentid"; for example "3,,5" gives 2. When pages
				// or extras are published, this is replaced further down by a content count for
				// the nodes.
				int roundNum = 0;

				string[] contentids = strContentids.Split(',');

				foreach (string id in contentids)
				{
					if (!TypeHelper.IsEmpty(id))
						roundNum++;
				}


				bool pubPage = false;
				bool pubContent = false;
				bool pubExtra = false;

				int onceOper = TypeHelper.ParseInt(RequestHelper.RequestString("onceOper").Trim());
				// Batch size for each AJAX round: 2 unless a positive "onceOper" value is sent.
				onceOperNum = onceOper > 0 ? onceOper : onceOperNum;


				var action = strSybOper.Trim().ToLower();
				switch (action)
                {
					case "pubcontent":
						pubContent = true;
						break;

					case "pubnode":
						pubPage = true;
						break;
					case "puball":
						pubPage = true;
						pubContent = true;
						break;
					// The repub actions keep only the supplied contents already in state
					// EnumElement.已, or all such contents of nodeId when none are supplied, plus
					// their virtual-link documents.
					case "repubcontent":
						pubContent = true;
						strContentids = GetContentIds(strContentids, nodeId, EnumElement.已 );
						break;
					case "repubnode":
						pubPage = true;
						break;
					case "repuball":
						pubPage = true;
						pubContent = true;

						strContentids = GetContentIds(strContentids, nodeId, EnumElement.已 );
						break;
					// The cancel actions delete generated files right here and leave all three
					// flags false, so the script has nothing to publish.
					case "concelpubnode":
						Concelnodes(nodeId);
						break;
					case "concelpubcontent":
						ConcelContents(strContentids);
						break;
					case "concelpuball":
						// Content ids in state 已 are gathered first, because ConcelContents needs
						// them and resets each item to 未.
						strContentids = GetContentIds(strContentids, nodeId, EnumElement.已 );

						Concelnodes(nodeId);
						ConcelContents(strContentids);
						break;

					case "noderefresh":
						if (RequestHelper.RequestString("include_sub").Trim() == "1")
						{
							// For a single node with include_sub=1, the id is extended with every
							// node GetNodeListTree returns; if it returns 8 and 9 for node 5,
							// nodeId becomes "5,8,9".
							if (nodeId.Contains(",") == false)
							{
								string nodeids = nodeId + ",";
								List<NodeInfoWithLevel> list = new NodeManage().GetNodeListTree(TypeHelper.ParseInt(nodeId), 0, "");
								foreach (NodeInfoWithLevel Nmdl in list)
								{
									nodeids += Nmdl.NodeId.ToString() + ",";
								}
								if (!(nodeids.Length <= 0))
								{
									nodeids = StringHelper.ClearLastChar(nodeids);
									nodeId = nodeids;
								}
							}
						}
						// Each part is refreshed only when its own request flag equals "1".
						pubPage = RequestHelper.RequestString("refresh_index").Trim() == "1";
						pubContent = RequestHelper.RequestString("refresh_content").Trim() == "1";

						strContentids = GetContentIds("", nodeId, EnumElement.已 );

						pubExtra = RequestHelper.RequestString("refresh_extra").Trim() == "1";
						// Extras come from the raw "nodeid" value, not the expanded nodeId, and
						// GetExtraids returns "" for anything that is not a single positive id.
						if (pubExtra)
							strExtrasids = GetExtraids(RequestHelper.RequestString("nodeid").Trim());

						int iOnceOper = 0;
						int.TryParse(RequestHelper.RequestString("onceOper").Trim(), out iOnceOper);
						if (iOnceOper > 0)
							onceOperNum = iOnceOper;
						break;

					case "nodepub":
						if (RequestHelper.RequestString("include_sub").Trim() == "1")
						{
							if (nodeId.Contains(",") == false)
							{
								string nodeids = nodeId + ",";
								List<NodeInfoWithLevel> list = new NodeManage().GetNodeListTree(TypeHelper.ParseInt(nodeId), 0, "");
								foreach (NodeInfoWithLevel Nmdl in list)
								{
									nodeids += Nmdl.NodeId.ToString() + ",";
								}
								if (!(nodeids.Length <= 0))
								{
									nodeids = StringHelper.ClearLastChar(nodeids);
									nodeId = nodeids;
								}
							}
						}
						pubPage = true;
						pubContent = true;

						// nodepub selects contents in state 未, while the refresh actions select 已.
						strContentids = GetContentIds("", nodeId, EnumElement.未);
						break;

					case "refreshextra":
						if (!TypeHelper.IsEmpty(RequestHelper.RequestString("NodeAddionalPubId").Trim()))
						{
							strExtrasids = RequestHelper.RequestString("NodeAddionalPubId").Trim();
							pubExtra = true;
						}
						break;
					case "refreshextraall":
						if (!TypeHelper.IsEmpty(RequestHelper.RequestString("nodeid").Trim()))
						{
							strExtrasids = GetExtraids(RequestHelper.RequestString("nodeid").Trim());
							pubExtra = true;
						}
						break;
					case "allnodepub":
						// Without include_sub, every node whose ParentId is 0 is used and the
						// incoming nodeid is ignored. With it, only the nodes GetNodeListTree
						// returns are used, and the starting id itself is not added.
						if (RequestHelper.RequestString("include_sub").Trim() == "1")
						{
							string nodeids = "";
							List<NodeInfoWithLevel> list = new NodeManage().GetNodeListTree(TypeHelper.ParseInt(nodeId), 0, "");
							foreach (NodeInfoWithLevel Nmdl in list)
							{
								nodeids += Nmdl.NodeId.ToString() + ",";
							}
							if (!(nodeids.Length <= 0))
							{
								nodeids = StringHelper.ClearLastChar(nodeids);
								nodeId = nodeids;
							}
						}
						else
						{
							string nodeids = "";
							List<NodeInfo> list = new NodeManage().GetListByCondition(0, " and ParentId=0 ", "");
							foreach (NodeInfo Nmdl in list)
							{
								nodeids += Nmdl.NodeId.ToString() + ",";
							}
							if (!(nodeids.Length <= 0))
							{
								nodeids = StringHelper.ClearLastChar(nodeids);
								nodeId = nodeids;
							}
						}
                        // Only content pages are generated here; pubPage and pubExtra stay false.
                        strContentids = GetContentIds("", nodeId, EnumElement.未);

						/*全站生成默认更新内容页（会有内容动态页，栏目动态页，导读等动态页）*/
						pubContent = true;
						break;

					case "allnoderefresh":
						if (RequestHelper.RequestString("include_sub").Trim() == "1")
						{
							string nodeids = "";
							List<NodeInfoWithLevel> list = new NodeManage().GetNodeListTree(TypeHelper.ParseInt(nodeId), 0, "");
							foreach (NodeInfoWithLevel Nmdl in list)
							{
								nodeids += Nmdl.NodeId.ToString() + ",";
							}
							if (!(nodeids.Length <= 0))
							{
								nodeids = StringHelper.ClearLastChar(nodeids);
								nodeId = nodeids;
							}
						}
						else
						{
							string nodeids = "";
							List<NodeInfo> list = new NodeManage().GetListByCondition(0, " and ParentId=0 ", "");
							foreach (NodeInfo Nmdl in list)
							{
								nodeids += Nmdl.NodeId.ToString() + ",";
							}
							if (!(nodeids.Length <= 0))
							{
								nodeids = StringHelper.ClearLastChar(nodeids);
								nodeId = nodeids;
							}
						}

						pubPage = RequestHelper.RequestString("refresh_index").Trim() == "1";
						pubContent = RequestHelper.RequestString("refresh_content").Trim() == "1";

						strContentids = GetContentIds("", nodeId, EnumElement.已 );
						pubExtra = RequestHelper.RequestString("refresh_extra").Trim() == "1";
						// GetExtraids takes one node at a time, so the extras of each node in the
						// list are gathered and comma-joined, skipping nodes that have none.
						if (pubExtra)
							foreach (string strNodeid in nodeId.Split(','))
							{
								string strIds = GetExtraids(strNodeid);
								if (strIds != "") strExtrasids += (strExtrasids == "" ? "" : ",") + strIds;
							}

						break;
				}

				// Sections that will not run show the label "无" on the page.
				if (!pubPage)
					spaceusedNode.InnerText = "无";

				if (!pubExtra)
					spaceusedExtraPub.InnerText = "无";


				if (!pubContent)
					spaceusedContent.InnerHtml = "无";

				if (pubExtra || pubPage)
				{
					// Replaces the count with the number of contents in nodeId whose availability
					// is 可用 or 仅前台可用.
					roundNum = m_ContentManage.GetContentCount(nodeId, string.Format("{0},{1}", (int)(Qualatec.CMS.Model.EnumIsAbleType.可用), (int)(Qualatec.CMS.Model.EnumIsAbleType.仅前台可用)));
				}

				// ltJS.Text comes from the markup as a template whose placeholders {0} to {9} are
				// filled in this order. Strings are JavaScript-encoded and the booleans lowercased
				// to true or false so they read as script literals.
				ltJS.Text = string.Format(ltJS.Text, HttpUtility.JavaScriptStringEncode(nodeId), onceOperNum, HttpUtility.JavaScriptStringEncode(strContentids), HttpUtility.JavaScriptStringEncode(strSybOper), roundNum, HttpUtility.JavaScriptStringEncode(strExtrasids), pubPage.ToString().ToLower(), pubContent.ToString().ToLower(), pubExtra.ToString().ToLower(), SYSConfig.listPageCount);
				 
			}
			else if (!TypeHelper.IsEmpty(RequestHelper.RequestString("AjaxPostBack")))
			{
				DoAjaxPostBack();
			}
			else
				ltJS.Text = "";



		}

		public void DoAjaxPostBack()
		{
			// Drops the headers and content built so far so that the reply carries only "OK".
			Response.ClearHeaders();
			Response.ClearContent();

			string atype = RequestHelper.RequestString("type");
			string nodeids = RequestHelper.RequestString("nodeIds");
			string contentids = RequestHelper.RequestString("contentids");

			string nodeAddionalPubIds = RequestHelper.RequestString("Extras");

			// Type matching is case-sensitive ("Extra" is capitalised), and node and extra batches
			// are positioned by the "index" and "countNum" values. Any other type writes nothing
			// here.
			switch (atype)
			{
				case "node":
					PublishHtml.PubNode(nodeids, RequestHelper.RequestInt("index"), RequestHelper.RequestInt("countNum"));
					Response.Write("OK");
					End();
					break;
				case "content":
					PublishHtml.PubContent(contentids);
					Response.Write("OK");
					End();
					break;
				case "Extra":
					PublishHtml.PubExtra(nodeAddionalPubIds, RequestHelper.RequestInt("index"), RequestHelper.RequestInt("countNum"));
					Response.Write("OK");
					End();
					break;
			}
		}
		#region 发布相关

		/// <summary>
		/// Picks contents by node when strNodeids is given and strContentids is empty, and
		/// otherwise filters the given content ids; both paths keep only items whose PubStatus
		/// equals EnumPublish. Example: node "5" holding matching contents 10 and 11, for which
		/// GetVirtualLink returns 20, gives "10,11,20".
		/// </summary>
		public string GetContentIds(string strContentids, string strNodeids,EnumElement EnumPublish )
		{
			bool flag = true;
			if (TypeHelper.IsEmpty(strNodeids) || !TypeHelper.IsEmpty(strContentids))
			{
				flag = false;
			}
			else if (TypeHelper.IsEmpty(strContentids.Trim()))
			{
				flag = true;
			}

			if (flag)
			{
				// Ids pass through SafeIdList because they are pasted into the where-clause text.
				string strWhereCause = string.Format("and  NodeId in  ({0}) and PubStatus={1}", SafeIdList(strNodeids), (int)EnumPublish);

				List<ContentInfo> list = new ContentManage().GetListByCondition(0, strWhereCause, "");
				strContentids = "";
				foreach (ContentInfo mdl in list)
				{
					strContentids += mdl.ContentId.ToString() + ",";
				}
				if (!(strContentids.Length < 1))
					strContentids = strContentids.Remove(strContentids.Length - 1);

			}
			else
			{
				string strWhereCause = string.Format("and  contentid in  ({0}) and PubStatus={1}", SafeIdList(strContentids), (int)EnumPublish);

				List<ContentInfo> list = new ContentManage().GetListByCondition(0, strWhereCause, "");
				strContentids = "";
				foreach (ContentInfo mdl in list)
				{
					strContentids += mdl.ContentId.ToString() + ",";
				}
				if (!(strContentids.Length < 1))
					strContentids = strContentids.Remove(strContentids.Length - 1);
			}

			//根据上面的获得的ID 找出其中的虚拟文档
			if (strContentids != "")
			{
				string virConIds = "";
				// The ids GetVirtualLink returns for the selected items are appended after them.
				List<ContentInfo> vralist = m_ContentManage.GetVirtualLink(strContentids);
				foreach (ContentInfo mdl in vralist)
				{
					virConIds += mdl.ContentId.ToString() + ",";
				}
				if (!(virConIds.Length < 1))
					virConIds = virConIds.Remove(virConIds.Length - 1);

				if (virConIds != "")
				{
					strContentids += "," + virConIds;
				}

			}

			return strContentids;
		}

		/// <summary>
		/// Keeps only entries that parse as integers and rewrites them in plain form: " 7, x,09"
		/// becomes "7,9". Null input, or input with no valid entry, gives an empty string.
		/// </summary>
		private static string SafeIdList(string ids)
		{
			List<string> safeIds = new List<string>();
			if (ids != null)
			{
				foreach (string id in ids.Split(','))
				{
					int value;
					if (int.TryParse(id.Trim(), out value))
						safeIds.Add(value.ToString());
				}
			}
			return string.Join(",", safeIds);
		}


		/// <summary>
		/// Removes each node's generated index file, found at its HtmlPSN path joined with
		/// IndexName. Ids that are not positive numbers, or that match no node, are skipped.
		/// </summary>
		public void Concelnodes(string strNodeids)
		{
			int nodeId = 0;


			NodeInfo nodeMdl = new NodeInfo();
			NodeManage nodebll = new NodeManage();

			string[] strs = strNodeids.Split(',');
			foreach (string strId in strs)
			{
				// TryParse resets nodeId to 0 on failure, so a bad entry cannot reuse the previous
				// id.
				int.TryParse(strId, out nodeId);
				if (nodeId > 0)
				{
					nodeMdl = nodebll.GetInfoById(nodeId);
					if (nodeMdl != null)
					{
						string strfilePath = new PSNManage().GetPSNPathByPSN(nodeMdl.HtmlPSN);
						strfilePath = strfilePath + "/" + nodeMdl.IndexName;
						// Collapses the doubled slash produced when the PSN path already ends with
						// "/".
						strfilePath = strfilePath.Replace("//", "/");

						FileUtil.DeleteFile(strfilePath, true, "_");
					}
				}
			}




		}

		/// <summary>
		/// Deletes each content item's generated file and then records the item as state 未 through
		/// Save; unmatched or non-positive ids are skipped.
		/// </summary>
		public void ConcelContents(string strContentids)
		{
			int cntId = 0;
			ContentInfo cntMdl = new ContentInfo();
			ContentManage cntbll = new ContentManage();

			string[] strs = strContentids.Split(',');
			foreach (string strId in strs)
			{
				int.TryParse(strId, out cntId);
				if (cntId > 0)
				{
					cntMdl = cntbll.GetInfoById(cntId);
					if (cntMdl != null)
					{
						FileUtil.DeleteFile(cntbll.GetContentInfoPSNPath(cntMdl), true, "_");

						//修改数据库
						cntMdl.PubStatus = (int)EnumElement.未;
						cntbll.Save(cntMdl);


					}
				}
			}
		}

		/// <summary>
		/// Accepts exactly one node id; for example "5,8" fails to parse and yields "". Otherwise
		/// it returns that node's extra publish ids, comma-joined.
		/// </summary>
		public string GetExtraids(string strNodeid)
		{
			int nodeId = 0;
			int.TryParse(strNodeid, out nodeId);
			if (nodeId <= 0)
			{
				return "";
			}

			NodeAddionalPubManage bll = new NodeAddionalPubManage();
			// nodeId is an int here, so only digits are concatenated into the condition.
			List<NodeAddionalPubInfo> list = bll.GetListByCondition(0, " and  NodeId=" + nodeId.ToString() + " ", "");
			if (list == null || list.Count <= 0)
				return "";
			else
			{
				string strExtrasids = "";
				foreach (NodeAddionalPubInfo mdl in list)
					strExtrasids += mdl.NodeAddionalPubId.ToString() + ",";

				if (strExtrasids.Length > 0)
					strExtrasids = strExtrasids.Remove(strExtrasids.LastIndexOf(','));

				return strExtrasids;
			}

		}
		#endregion


		/// <summary>
		/// Field initializers run before any page event, so LoadBase and GetContentIds can use this
		/// manager even though it is declared last.
		/// </summary>
		ContentManage m_ContentManage = new ContentManage();
	}
}
