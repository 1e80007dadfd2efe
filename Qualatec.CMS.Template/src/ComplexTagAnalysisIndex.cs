/*
 * Dispatches one matched complex template tag to its handler based on the TagName group of the
 * regex match, passing along the StringBuilder, the match and the page state.
 */
using System;
using System.Web;
using System.Text;
using System.Text.RegularExpressions;
using Qualatec.CMS.Plugin;


namespace Qualatec.CMS.Template
{
	public class ComplexTagAnalysisIndex
	{
		public static void ComplexTagAnalysisIndexControl(StringBuilder strBuilderHtml, Match oMatch, PageInfo oPageInfo)
		{
			// The name is trimmed and lower-cased, so CMS and cms match alike. Any other name is
			// ignored and the HTML is left unchanged.
			switch (oMatch.Groups["TagName"].Value.Trim().ToLower())
			{
				case "include":
					IncludeTagOperate.MainControl(strBuilderHtml, oMatch, oPageInfo);
					break;
				case "cms":
					CMSOperate.CMSTagOperate(strBuilderHtml, oMatch, oPageInfo);
					break;
				case "if":
					TagIfManage.IfTagOperate(strBuilderHtml, oMatch, oPageInfo);
					break;
				case "op":
					TagOpManage.OpTagOperate(strBuilderHtml, oMatch, oPageInfo);
					break;
				case "var":
					TagVarManage.VarTagOperate(strBuilderHtml, oMatch, oPageInfo);
					break;
				case "loop":
					TagLoopManage.LoopTagOperate(strBuilderHtml, oMatch, oPageInfo);
					break;
			} //end switch
		}
	}

}
