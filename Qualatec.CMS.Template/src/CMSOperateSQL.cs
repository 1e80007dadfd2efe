/*
 * Handles a template tag whose data comes from a SQL query written in the template. The query,
 * with tag variables resolved, goes into a parameter dictionary together with optional num and
 * cache settings, and a template file may replace the output. SaveSQLCMSdbHashtable runs the query
 * and stores the table under the tag's return name. On a dedicated list page, it first records the
 * query's total count for paging.
 */
using System.Data;
using System.Web;
using System.Collections.Generic;
using Qualatec.CMS.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;
using Qualatec.Base.Common;

namespace Qualatec.CMS.Template
{
	public class CMSOperateSQL
	{
		#region 用SQL语句取数据列表集合
		/// <summary>
		/// Returns false, with no change to the outputs, when the query attribute is missing or
		/// empty.
		/// </summary>
		public static bool SQLCMSTagOperate(Dictionary<string, string> oDictionary, ref string ReplaceHtml, ref bool isHaveData, PageInfo m_PageInfo)
		{
			string strReturn = oDictionary["return"];
			string strFile = "";
			Dictionary<string, string> oDicDataTableParam = new Dictionary<string, string>();
			if (oDictionary.ContainsKey("query") && !TypeHelper.IsEmpty(oDictionary["query"]))
			{
				oDicDataTableParam.Add("query", TagVarManage.GetCMSTagVars(oDictionary["query"], m_PageInfo));
			}
			else return false;
			if (oDictionary.ContainsKey("num") && !TypeHelper.IsEmpty(oDictionary["num"]))
			{
				oDicDataTableParam.Add("num", TagVarManage.GetCMSTagVars(oDictionary["num"], m_PageInfo));
				// num must be in the dictionary before checkifPage runs.
				CMSOperate.checkifPage(oDicDataTableParam, strReturn, m_PageInfo);
			}
			if (oDictionary.ContainsKey("cache"))
			{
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
			if (strFile != "") ReplaceHtml = strFile;  //表示有CMS标签渲染模板;
			SaveSQLCMSdbHashtable(oDicDataTableParam, strReturn, ref isHaveData, m_PageInfo);
			return true;
		}
		/// <summary>
		/// 提取SQL语句专用列表的项目
		/// </summary>
		/// <param name="oDicDataTableParam">采集参数字典数据</param>
		/// <param name="strReturn">模板解析后保存在系统缓冲池中的实际变量</param>
		public static void SaveSQLCMSdbHashtable(Dictionary<string, string> oDicDataTableParam, string strReturn, ref bool isHaveData, PageInfo m_PageInfo)
		{
			DataTable dt = new DataTable();
			string strQuery = oDicDataTableParam["query"];
			string strNum = oDicDataTableParam.ContainsKey("num") ? oDicDataTableParam["num"].ToString() : "";
			bool blnCache = (oDicDataTableParam.ContainsKey("cache") && oDicDataTableParam["cache"] == "1");
			string sReturnkey = oDicDataTableParam.ContainsKey("returnkey") ? oDicDataTableParam["returnkey"].ToString() : "";
			// Unlike the other list tags, no shared where-clause is added here; the query runs
			// exactly as resolved.
			ListPagePutRealCountForSQL(strQuery, blnCache, sReturnkey, m_PageInfo);
			dt = PageAccess.m_IDAL.GetDatabySQLQuery(strQuery, strNum, blnCache, sReturnkey);
			TagUtil.SavemHashtable(strReturn, dt, m_PageInfo);
			isHaveData = (dt != null && dt.Rows.Count != 0);
		}
		public static void ListPagePutRealCountForSQL(string strQuery, bool blnCache, string strReturnkey, PageInfo m_PageInfo)
		{
			// The count is set only for a PageList template whose page-list tag has not yet been
			// processed. It uses the same cache key as the list query.
			if (m_PageInfo.TemplateTypeOut == EnumList.TemplateType.PageList && m_PageInfo.FindPageListTagInner && !m_PageInfo.PageListTagOperedOut)
			{
				m_PageInfo.ListPageContentRealCount = PageAccess.m_IDAL.GetCountbySQLQuery(strQuery, blnCache, strReturnkey);
			}
		}
		#endregion
	}
}
