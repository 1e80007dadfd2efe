/*
 * Builds the HTML pager for content split across pages: numbered links, the current page in bold
 * brackets, and previous and next links.
 */
using System;
using System.Web;
using Qualatec.CMS.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;
using Qualatec.Base.Common;
namespace Qualatec.CMS.Template
{
	public class ContentPage
	{
		#region 内容分页 翻页 格式
		/// <summary>
		/// Returns an empty string for one page or fewer. The dynamicaccess type fills the {page}
		/// placeholder in strPagename with the page number. Any other type builds static file names
		/// from strPagename, GetPageNameNum and strPageExtName.
		/// </summary>
		public static string GetContentPaging(string strPageingType, int intIndexPage, int intPageCount, string strPagename, string strPageExtName)
		{
			if (intPageCount <= 1) return "";
			string strLink = "";
			string strStylePreLink = "<b><a href='{0}' >{1}</a></b>"; //样式
			string strStyleNextLink = "<b><a href='{0}' >{1}</a></b>";
			string strLi = "<a href='{0}'>{1}</a>&nbsp;";
			// Previous is omitted on page 1 and next on the last page, leaving those slots empty.
			bool IsHavePre = intIndexPage > 1;
			bool IsHaveNext = intIndexPage < intPageCount;
			switch (strPageingType)
			{
				case "dynamicaccess":
					for (int k = 1; k <= intPageCount; k++)
					{
						if (k == intIndexPage) strLink += String.Format("<b>[{0}]</b>&nbsp;", intIndexPage);
						else
						{
							strLink += String.Format(strLi, strPagename.Replace("{page}", k.ToString()), k.ToString());
						}
					}
					strStylePreLink = IsHavePre ? String.Format(strStylePreLink, strPagename.Replace("{page}", (intIndexPage - 1).ToString()), "上一页") : "";
					strStyleNextLink = IsHaveNext ? String.Format(strStyleNextLink, strPagename.Replace("{page}", (intIndexPage + 1).ToString()), "下一页") : "";
					strLink = String.Format("<div class=\"pageingClass\">&nbsp;&nbsp;{0}" + strLink + "&nbsp;&nbsp;{1}</div>", strStylePreLink, strStyleNextLink);
					break;
				default:
					for (int i = 1; i <= intPageCount; i++)
					{
						if (i == intIndexPage) strLink += String.Format("<b>[{0}]</b>&nbsp;", intIndexPage);
						else
						{
							// With strPagename news and extension .html, page 1 links to
							// news.html, page 2 to news_1.html and page 3 to news_2.html.
							strLink += String.Format(strLi, strPagename + GetPageNameNum(i) + strPageExtName, i.ToString());
						}
					}
					strStylePreLink = IsHavePre ? String.Format(strStylePreLink, strPagename + GetPageNameNum(intIndexPage - 1) + strPageExtName, "上一页") : "";
					strStyleNextLink = IsHaveNext ? String.Format(strStyleNextLink, strPagename + GetPageNameNum(intIndexPage + 1) + strPageExtName, "下一页") : "";
					strLink = String.Format("<div class=\"pageingClass\">&nbsp;&nbsp;{0}" + strLink + "&nbsp;&nbsp;{1}</div>", strStylePreLink, strStyleNextLink);
					break;
			}
			return strLink;
		}
		public static string GetPageNameNum(int intPageIndex)
		{
			// The suffix is one less than the page number, and page 1 has none: 1 gives an empty
			// suffix, 2 gives _1 and 5 gives _4.
			return intPageIndex > 1 ? "_" + (intPageIndex - 1).ToString() : "";
		}
		#endregion
	}
}
