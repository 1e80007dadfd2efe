/*
 * Turns a kind of tag parsing error into a styled HTML error box, or into an empty string for
 * kinds that should show nothing.
 */
using System;
namespace Qualatec.CMS.Template
{
	internal class TagsError
	{
		/// <summary>
		/// 错误处理类型
		/// </summary>
		public enum TagsErrorAnalysis
		{
			/// <summary>
			/// Numbering starts at 1, so the later members run from 2 to 8.
			/// </summary>
			NotFoundData = 1, //未找到数据
			RunningError, //语句执行出错
			SqlRunningError, //SQL语句执行出错
			FuncRunningError, //执行函数出错
			ArrtibuteError, //属性出错
			NotFoundFile,   //未找到文件
			ExpError,   //表达式出错
			NotFoundVar //未找到变量
		};
		public static string GetTagsError(TagsErrorAnalysis oError)
		{
			string errorHtml = "<div style=\"font-family: Arial; font-size: 12px;background-color: #FFFFE1;border: 1px dashed #CFCFCF;padding:5px;font-weight: bold;color:red;\"> [CMS] 运行模板解析时错误  {0}</div>";
			string errInfo = "";
			switch (oError)
			{
				// Missing data and missing variables produce no visible output.
				case TagsErrorAnalysis.NotFoundData:
					errInfo = "";
					break;
				case TagsErrorAnalysis.RunningError:
					errInfo = string.Format(errorHtml, "：请查看是否符合标签使用规则");
					break;
				case TagsErrorAnalysis.SqlRunningError:
					errInfo = string.Format(errorHtml, "：SQL语句运行错误");
					break;
				case TagsErrorAnalysis.FuncRunningError:
					errInfo = string.Format(errorHtml, "：执行函数时出错");
					break;
				case TagsErrorAnalysis.ArrtibuteError:
					errInfo = string.Format(errorHtml, "：标签属性设置不正确");
					break;
				case TagsErrorAnalysis.NotFoundFile:
					errInfo = string.Format(errorHtml, "：根据你所指定的文件路径找不到该文件");
					break;
				case TagsErrorAnalysis.ExpError:
					errInfo = string.Format(errorHtml, "：你所指定的表达式格式不正确");
					break;
				case TagsErrorAnalysis.NotFoundVar:
					errInfo = "";
					break;
				// Any value outside the enum also yields an empty string.
				default:
					errInfo = string.Format(errorHtml, "");
					return ""; //返回空值
			}
			return errInfo;
		}
		public static string GetTagsError(TagsErrorAnalysis oError, string strInfo)
		{
			// A null or empty strInfo falls back to the fixed message for oError. Otherwise oError
			// is ignored and strInfo is shown after a full-width colon.
			if (String.IsNullOrEmpty(strInfo)) return GetTagsError(oError);
			string errorHtml = "<div style=\"font-family: Arial; font-size: 12px;background-color: #FFFFE1;border: 1px dashed #CFCFCF;padding:5px;font-weight: bold;color:red;\"> [CMS] 运行模板解析时错误  {0}</div>";
			return String.Format(errorHtml, "：" + strInfo);
		}
	}
}
