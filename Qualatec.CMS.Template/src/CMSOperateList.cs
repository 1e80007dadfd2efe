/*
 * Handles the general list template tag. ListCMSTagOperate turns the tag's attributes into a
 * parameter dictionary holding exactly one source key (nodeid, tableid or nodeguid) plus optional
 * num, orderby, where, ignore and cache settings. It may also replace the output with a template
 * file's text. SaveListCMSdbHashtable then lets ListPagePutRealCount record the total row count on
 * a dedicated list page, applies the shared where-clause additions, fetches rows from the chosen
 * source and stores them under the tag's return name. The same source key decides which count
 * query and which list query run.
 */
using System;
using System.Web;
using System.Data;
using Qualatec.CMS.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;
using Qualatec.Base.Common;
namespace Qualatec.CMS.Template
{
	public class CMSOperateList
	{
		#region 标签相关属性集合
		public static bool ListCMSTagOperate(System.Collections.Generic.Dictionary<string, string> oDictionary, ref string ReplaceHtml, ref bool isHaveData, PageInfo m_PageInfo)
		{
			string strReturn = oDictionary["return"];
			string strFile = "";
			System.Collections.Generic.Dictionary<string, string> oDicDataTableParam = new System.Collections.Generic.Dictionary<string, string>();
			// Source precedence is nodeguid first, then tableid, then nodeid. When none of the
			// three is given, the current page's node is used.
			if (!oDictionary.ContainsKey("nodeid") && !oDictionary.ContainsKey("tableid") && !oDictionary.ContainsKey("nodeguid")) oDicDataTableParam.Add("nodeid", m_PageInfo.NodeIdOut.ToString());
			else if (oDictionary.ContainsKey("nodeguid"))
			{
				oDicDataTableParam.Add("nodeguid", oDictionary["nodeguid"]);
				// An empty nodeguid falls back to the current node, so the dictionary still ends
				// up with exactly one source key.
				if (TypeHelper.IsEmpty(oDicDataTableParam["nodeguid"]))
				{
					oDicDataTableParam.Remove("nodeguid");
					oDicDataTableParam.Add("nodeid", m_PageInfo.NodeIdOut.ToString());
				}
			}
			else if (oDictionary.ContainsKey("tableid"))
			{
				// tableid is passed as written, even when it is empty.
				oDicDataTableParam.Add("tableid", oDictionary["tableid"]); //tableid
			}
			else
			{
				if (TypeHelper.IsEmpty(oDictionary["nodeid"])) oDicDataTableParam.Add("nodeid", m_PageInfo.NodeIdOut.ToString());
				else
				{
					string strNodeid = oDictionary["nodeid"];
					// Examples: self gives the current node, 3,5 is passed unchanged, and all-5
					// gives nodeid 5 plus the allsubnode flag. The comma test runs first, so
					// all-3,5 keeps its prefix and gets no flag.
					if (strNodeid == "self") oDicDataTableParam.Add("nodeid", m_PageInfo.NodeIdOut.ToString());
					else if (strNodeid.Contains(",")) oDicDataTableParam.Add("nodeid", oDictionary["nodeid"]);
					else if (strNodeid.IndexOf("all-") >= 0) //查找子栏目
					{
						oDicDataTableParam.Add("allsubnode", "true"); //全部子栏目查询标识
						strNodeid = strNodeid.Replace("all-", "");
						// A braced value such as all-{x} has its braces turned into brackets,
						// giving [x], which is resolved as a page variable.
						if (strNodeid.Contains("{"))
						{
							oDicDataTableParam.Add("nodeid", TagVarManage.GetVarValue(strNodeid.Replace("{", "[").Replace("}", "]"), m_PageInfo));
						}
						else oDicDataTableParam.Add("nodeid", strNodeid);
					}
					else
					{
						// Any other single value is resolved as a variable with braces turned into
						// brackets; for example, {nodeid} is looked up as [nodeid].
						oDicDataTableParam.Add("nodeid", TagVarManage.GetVarValue(strNodeid.Replace("{", "[").Replace("}", "]"), m_PageInfo));
					}
				}
			}
			if (oDictionary.ContainsKey("num"))
			{
				oDicDataTableParam.Add("num", TagVarManage.GetCMSTagVars(oDictionary["num"], m_PageInfo)); //调用数量
				// Called after num is added so checkifPage can read it from the dictionary.
				CMSOperate.checkifPage(oDicDataTableParam, strReturn, m_PageInfo);
			}
			if (oDictionary.ContainsKey("orderby"))
			{
				// orderby is copied raw, while where and ignore go through tag variable
				// resolution.
				oDicDataTableParam.Add("orderby", oDictionary["orderby"]); //排序
			}
			if (oDictionary.ContainsKey("where"))
			{
				oDicDataTableParam.Add("where", TagVarManage.GetCMSTagVars(oDictionary["where"], m_PageInfo));
			}
			if (oDictionary.ContainsKey("ignore"))
			{
				oDicDataTableParam.Add("ignore", TagVarManage.GetCMSTagVars(oDictionary["ignore"], m_PageInfo));//忽略当前栏目				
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
			// A missing tpl attribute or file leaves ReplaceHtml as the caller passed it.
			if (strFile != "") ReplaceHtml = strFile; 
			SaveListCMSdbHashtable(oDicDataTableParam, strReturn, ref isHaveData, m_PageInfo);
			return true;
		}
		/// <summary>
		/// 提取多功能列表页的项目
		/// </summary>
		/// <param name="oDicDataTableParam">采集参数字典数据</param>
		/// <param name="strReturn">模板解析后保存在系统缓冲池中的实际变量</param>
		public static void SaveListCMSdbHashtable(System.Collections.Generic.Dictionary<string, string> oDicDataTableParam, string strReturn, ref bool isHaveData, PageInfo m_PageInfo)
		{
			DataTable dt = new DataTable();
			string strNum = oDicDataTableParam.ContainsKey("num") ? oDicDataTableParam["num"].ToString() : "";
			string strOrderBy = oDicDataTableParam.ContainsKey("orderby") ? oDicDataTableParam["orderby"].ToString() : "";
			string strWhere = oDicDataTableParam.ContainsKey("where") ? oDicDataTableParam["where"].ToString() : "";
			string strIgnore = oDicDataTableParam.ContainsKey("ignore") ? oDicDataTableParam["ignore"].ToString() : "";
			bool blnCache = (oDicDataTableParam.ContainsKey("cache") && oDicDataTableParam["cache"] == "1");
			string sReturnkey = oDicDataTableParam.ContainsKey("returnkey") ? oDicDataTableParam["returnkey"].ToString() : "";
			// The count uses strWhere as the tag gave it. ListPagePubWhereAdd appends the shared
			// conditions only afterwards, for the list query itself.
			ListPagePutRealCount(oDicDataTableParam, strWhere, strIgnore, blnCache, m_PageInfo);
			CMSOperate.ListPagePubWhereAdd(ref strWhere,  m_PageInfo);
			// Only one of these three branches matches, because ListCMSTagOperate adds exactly one
			// source key. If none is present, dt stays the empty table created above.
			if (oDicDataTableParam.ContainsKey("nodeid"))
			{
				// The last argument asks for all subnodes when the all- prefix was used.
				dt = PageAccess.m_IDAL.GetListByNodeids(oDicDataTableParam["nodeid"], strNum, strOrderBy, strWhere, strIgnore,blnCache, sReturnkey, oDicDataTableParam.ContainsKey("allsubnode"));
			}
			if (oDicDataTableParam.ContainsKey("tableid")) //采用自定义模型，直接显示出来
			{
				dt = PageAccess.m_IDAL.GetListByTableId(oDicDataTableParam["tableid"], strNum, strOrderBy, strWhere, strIgnore, blnCache, sReturnkey);
			}
			if (oDicDataTableParam.ContainsKey("nodeguid"))
			{
				dt = PageAccess.m_IDAL.GetListByNodeGuid(oDicDataTableParam["nodeguid"], strNum, strOrderBy, strWhere, strIgnore, blnCache, sReturnkey);
			}
			TagUtil.SavemHashtable(strReturn, dt,  m_PageInfo);
			isHaveData = (dt != null && dt.Rows.Count != 0);
		}
		#region 只有【列表专用页】才得到查询的实际数量
		/// <summary>
		/// 只有【列表专用页】才得到查询的实际数量
		/// </summary>
		/// <param name="oDicDataTableParam">参数集合</param>
		/// <param name="strWhere">制定查找条件</param>
		/// <param name="strIgnore">忽略的栏目</param>
		/// <param name="blnCache">是否启用缓存</param>
		/// <param name="m_PageInfo">页面信息对象</param>
		public static void ListPagePutRealCount(System.Collections.Generic.Dictionary<string, string> oDicDataTableParam, string strWhere, string strIgnore, bool blnCache, PageInfo m_PageInfo)
		{

			// Runs only on a PageList template whose page-list tag is found and not yet marked as
			// operated; elsewhere the count is left alone. The count overloads take the same
			// where, ignore and cache inputs as the list query, but no num or order.
			if (m_PageInfo.TemplateTypeOut == EnumList.TemplateType.PageList && m_PageInfo.FindPageListTagInner && !m_PageInfo.PageListTagOperedOut)
			{
				if (oDicDataTableParam.ContainsKey("nodeid"))
				{
					m_PageInfo.ListPageContentRealCount = PageAccess.m_IDAL.GetListByNodeids(oDicDataTableParam["nodeid"], strWhere, strIgnore, blnCache, oDicDataTableParam.ContainsKey("allsubnode"));
				}
				if (oDicDataTableParam.ContainsKey("tableid"))
				{
					m_PageInfo.ListPageContentRealCount = PageAccess.m_IDAL.GetListByTableId(oDicDataTableParam["tableid"], strWhere, strIgnore, blnCache);
				}
				if (oDicDataTableParam.ContainsKey("nodeguid"))
				{
					m_PageInfo.ListPageContentRealCount = PageAccess.m_IDAL.GetListByNodeGuid(oDicDataTableParam["nodeguid"], strWhere, strIgnore, blnCache);
				}
			}
		}
		#endregion
		#endregion
	}
}
