/*
 * Handles the extra-publish template tag. It picks a node id, copies the cache settings and can
 * swap in a template file's text. It then loads that node's extra publish rows from the data layer
 * and stores them under the tag's return name on the page.
 */
using System.Web;
using System.Data;
using System.Collections.Generic;
using Qualatec.CMS.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;
using Qualatec.Base.Common;
namespace Qualatec.CMS.Template
{
	public class CMSOperateExtraPublish
	{
		#region 额外发布字段列表集合
		public static bool ExtraPublishCMSTagOperate(Dictionary<string, string> oDictionary, ref string ReplaceHtml, ref bool isHaveData, PageInfo m_PageInfo)
		{
			string strReturn = oDictionary["return"];
			string strFile = "";
			Dictionary<string, string> oDicDataTableParam = new Dictionary<string, string>();
			if (oDictionary.ContainsKey("nodeid") && !TypeHelper.IsEmpty(oDictionary["nodeid"]))
			{
				oDicDataTableParam.Add("nodeid", oDictionary["nodeid"]);
			}
			else oDicDataTableParam.Add("nodeid", m_PageInfo.NodeIdOut.ToString());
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
			SaveExtraPublishCMSdbHashtable(oDicDataTableParam, strReturn, ref isHaveData, m_PageInfo);
			// Returns true in every case, even when the table is empty; isHaveData reports whether
			// rows were found.
			return true;
		}
		/// <summary>
		/// 提取额外发布的项目
		/// </summary>
		/// <param name="oDicDataTableParam">采集参数字典数据</param>
		public static void SaveExtraPublishCMSdbHashtable(Dictionary<string, string> oDicDataTableParam, string strReturn, ref bool isHaveData, PageInfo oPageInfo)
		{
			DataTable dt = new DataTable();
			// Only a cache value of 1 turns caching on, and returnkey defaults to an empty string.
			bool blnCache = (oDicDataTableParam.ContainsKey("cache") && oDicDataTableParam["cache"] == "1");
			string sReturnkey = oDicDataTableParam.ContainsKey("returnkey") ? oDicDataTableParam["returnkey"].ToString() : "";
			dt = PageAccess.m_IDAL.GetExtraPublish(oDicDataTableParam["nodeid"], blnCache, sReturnkey);
			TagUtil.SavemHashtable(strReturn, dt, oPageInfo);
			isHaveData = (dt != null && dt.Rows.Count != 0);
		}
		#endregion
	}
}
