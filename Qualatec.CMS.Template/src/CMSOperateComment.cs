/*
 * Handles a comment-list template tag. It copies the tag's attributes into a parameter dictionary,
 * resolving indexid, start, num and hiddenip through the page's tag variables, and can swap in a
 * template file's text. SaveCommentCMSdbHashtable then reads that dictionary and lets
 * RecPagePutRealCount record the total comment count on a dedicated comment list page. It applies
 * the shared where-clause additions, queries the data layer and stores the table under the tag's
 * return name on the page. ReplaceHtml and isHaveData carry the results back to the caller.
 */
using System.Web;
using Qualatec.CMS.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;
using Qualatec.Base.Common;
using System.Data;

namespace Qualatec.CMS.Template
{
	public class CMSOperateComment
	{
		#region 留言列表集合
		/// <summary>
		/// Returns false when indexid is missing or empty, leaving ReplaceHtml and isHaveData
		/// unchanged. Otherwise it returns true, even when no rows are found. oDictionary must
		/// contain a return key, or the indexer throws.
		/// </summary>
		public static bool CommentCMSTagOperate(System.Collections.Generic.Dictionary<string, string> oDictionary, ref string ReplaceHtml, ref bool isHaveData, PageInfo m_PageInfo)
		{
			string strReturn = oDictionary["return"];
			string strFile = "";
			System.Collections.Generic.Dictionary<string, string> oDicDataTableParam = new System.Collections.Generic.Dictionary<string, string>();
			if (oDictionary.ContainsKey("indexid") && !TypeHelper.IsEmpty(oDictionary["indexid"]))
			{
				oDicDataTableParam.Add("indexid", TagVarManage.GetCMSTagVars(oDictionary["indexid"], m_PageInfo));
			}
			else return false;
			if (oDictionary.ContainsKey("start") && !TypeHelper.IsEmpty(oDictionary["start"]))
			{
				oDicDataTableParam.Add("start", TagVarManage.GetCMSTagVars(oDictionary["start"], m_PageInfo));
			}
			if (oDictionary.ContainsKey("num") && !TypeHelper.IsEmpty(oDictionary["num"]))
			{
				oDicDataTableParam.Add("num", TagVarManage.GetCMSTagVars(oDictionary["num"], m_PageInfo));
				// Runs only after num has been added, so checkifPage finds it in the dictionary.
				CMSOperate.checkifPage(oDicDataTableParam, strReturn, m_PageInfo);
			}
			if (oDictionary.ContainsKey("hiddenip") && !TypeHelper.IsEmpty(oDictionary["hiddenip"]))
			{
				oDicDataTableParam.Add("hiddenip", TagVarManage.GetCMSTagVars(oDictionary["hiddenip"], m_PageInfo));
			}
			if (oDictionary.ContainsKey("cache"))
			{
				// cache and returnkey are copied as written, without variable resolution. Later,
				// only the value 1 turns caching on.
				oDicDataTableParam.Add("cache", oDictionary["cache"]); //是否缓存模板
			}
			if (oDictionary.ContainsKey("returnkey"))
			{
				oDicDataTableParam.Add("returnkey", oDictionary["returnkey"]);//缓存KEY
			}
			if (oDictionary.ContainsKey("tpl"))
			{
				string strFileMapPath = Util.GetMapPath(IncludeTagOperate.GetFileRoot(oDictionary["tpl"], m_PageInfo.CurrentFolderOut));
				if (FileHelper.FileExists(strFileMapPath))
				{
					strFile = IncludeTagOperate.ReadFile(strFileMapPath);
				}
			}
			// When tpl is absent or its file does not exist, strFile stays empty and ReplaceHtml
			// keeps the caller's value.
			if (strFile != "") ReplaceHtml = strFile;  //表示有CMS标签渲染模板;
			SaveCommentCMSdbHashtable(oDicDataTableParam, strReturn, ref isHaveData, m_PageInfo);
			return true;
		}
		/// <summary>
		/// 提取留言列表的项目
		/// </summary>
		/// <param name="oDicDataTableParam">采集参数字典数据</param>
		/// <param name="strReturn">模板解析后保存在系统缓冲池中的实际变量</param>
		public static void SaveCommentCMSdbHashtable(System.Collections.Generic.Dictionary<string, string> oDicDataTableParam, string strReturn, ref bool isHaveData, PageInfo oPageInfo)
		{
			DataTable dt = new DataTable();
			string strIndexId = oDicDataTableParam["indexid"];
			string strStart = oDicDataTableParam.ContainsKey("start") ? oDicDataTableParam["start"].ToString() : "";
			string strNum = oDicDataTableParam.ContainsKey("num") ? oDicDataTableParam["num"].ToString() : "";
			// Only the exact value 1 hides IPs; any other value, such as true, leaves them shown.
			bool blnHiddenip = (oDicDataTableParam.ContainsKey("hiddenip") && oDicDataTableParam["hiddenip"] == "1");
			bool blnCache = (oDicDataTableParam.ContainsKey("cache") && oDicDataTableParam["cache"] == "1");
			string sReturnkey = oDicDataTableParam.ContainsKey("returnkey") ? oDicDataTableParam["returnkey"].ToString() : "";
			string strWhere = oDicDataTableParam.ContainsKey("where") ? oDicDataTableParam["where"].ToString() : "";
			// The count is taken before ListPagePubWhereAdd changes strWhere, and it is looked up
			// by indexid alone.
			RecPagePutRealCount(oDicDataTableParam, strWhere, blnCache, oPageInfo);
			CMSOperate.ListPagePubWhereAdd(ref strWhere,  oPageInfo);
			dt = PageAccess.m_IDAL.GetCommentList(strIndexId, strStart, strNum, blnHiddenip, blnCache, sReturnkey, strWhere);
			TagUtil.SavemHashtable(strReturn, dt, oPageInfo);
			// False both for a null table and for one with zero rows.
			isHaveData = (dt != null && dt.Rows.Count != 0);
		}
		#region 只有【留言列表专用页】才得到查询的实际数量
		/// <summary>
		/// 只有【留言列表专用页】才得到查询的实际数量
		/// </summary>
		/// <param name="oDicDataTableParam">参数集合</param>
		/// <param name="strWhere">制定查找条件</param>
		/// <param name="blnCache">是否启用缓存</param>
		/// <param name="m_PageInfo">页面信息对象</param>
		public static void RecPagePutRealCount(System.Collections.Generic.Dictionary<string, string> oDicDataTableParam, string strWhere, bool blnCache, PageInfo m_PageInfo)
		{
			// Sets the count only on a RecPageList template that has a page-list tag while
			// PageListTagOperedOut is still false. On every other page it does nothing.
			if (m_PageInfo.TemplateTypeOut == EnumList.TemplateType.RecPageList && m_PageInfo.FindPageListTagInner && !m_PageInfo.PageListTagOperedOut)
			{
				m_PageInfo.ListPageContentRealCount = PageAccess.m_IDAL.GetCommentCount(oDicDataTableParam["indexid"]);
			}
		}
		#endregion
		#endregion
	}
}
