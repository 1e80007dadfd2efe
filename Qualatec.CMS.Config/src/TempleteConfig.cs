/*
 * Exposes the template folder as a one-entry dictionary keyed by a fixed Chinese label, built new
 * on each read from SYSConfig.Admin_Templatepath, which defaults to "/templates".
 */
using System.Collections.Generic;

namespace Qualatec.CMS.Config
{
    /// <summary>
    /// 模板配置参数
    /// </summary>
    public class TempleteConfig
    {
        /// <summary>
        /// 获取模板目录
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string,string> GetTempelteRoot
        {
            get
            {
                Dictionary<string, string> dicTempPath = new Dictionary<string, string>();
                dicTempPath.Add("模板目录",SYSConfig.Admin_Templatepath);

                return dicTempPath;
            }
        }
    }
}
