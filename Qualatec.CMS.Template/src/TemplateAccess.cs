/*
 * Public entry point of the template engine: wraps the raw HTML in a StringBuilder and runs one
 * PageAccess render.
 */
using System.Text;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;

namespace Qualatec.CMS.Template
{
    /// <summary>
    /// 模版解释引擎
    /// </summary>
    public class TemplateAccess
    {

        /// <summary>
        /// 根据内容访问PageAccess类
        /// </summary>
        /// <param name="strHtml">原始页面代码</param>
        /// <param name="oCurrentPageInfo">运行页面信息-临时</param>
        /// <returns></returns>
        public object PageAccess(string strHtml, PageInfo oCurrentPageInfo)
        {
            // A new PageAccess for each call keeps the event handlers added in PageEnginee from
            // piling up across renders.
            PageAccess oPageAccess = new PageAccess();
            object rst = oPageAccess.PageEnginee(new StringBuilder(strHtml), oCurrentPageInfo);
            oPageAccess = null;
            return rst;
        }
    }
}
