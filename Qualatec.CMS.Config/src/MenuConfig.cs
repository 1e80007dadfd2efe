/*
 * Reads menu definitions from sysmenu.config under the admin root as DataTables picked by XPath,
 * and returns null when the file or the node is missing.
 */
using System.Data;
using System.Web;
using Qualatec.Base.Common;

namespace Qualatec.CMS.Config
{
    public class MenuConfig
    {  /// <summary>
        /// 获取返回菜单配置数据源(注：一级菜单，右键菜单等)
        /// </summary>
        /// <param name="NodeListPath">节点数据记录集</param>
        /// <returns></returns>
        public static DataTable GetDataSource(string NodeListPath)
        {
            // A missing file gives null rather than an exception, so every caller below checks for
            // null.
            if (!FileHelper.FileExists(m_strPath))
            {
                return null;
            }
            else
                return ConfigManage.GetDataSource(m_strPath, NodeListPath);
        }
        /// <summary>
        /// 头部菜单
        /// </summary>
        public static DataTable HeadMenus
        {
            get
            {
                DataTable dt = GetDataSource("//headmenu");
                if (dt != null)
                {
                    // Sorting needs a menuid column. The sort lives on DefaultView, and
                    // DefaultView.Table is the same table, so Rows stay in file order while views
                    // see menuid order.
                    dt.DefaultView.Sort = " menuid asc";
                }
                return dt == null ? null : dt.DefaultView.Table;
            }
        }

        /// <summary>
        /// 通过头部菜单名称获取该模块的左边菜单信息
        /// </summary>
        /// <returns></returns>
        public static DataTable GetLeftMenuByHeadName(string headname)
        {
            // headname becomes part of the XPath, so it must be a valid element name; for example,
            // "content" selects //submenus//content.
            DataTable dt = GetDataSource("//submenus//" + headname);
            if (dt != null)
            {
                dt.DefaultView.Sort = " menuid asc";
            }
            return dt;
        }

        /// <summary>
        /// 获取右键菜单
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static DataTable GetContextMenu(string name)
        {
            return GetDataSource("//contextmenu//" + name);
        }

        /// <summary>
        /// 菜单配置文件路径
        /// </summary>
        static private string m_strPath = Util.GetMapPath(CMSConfig.AdminRoot + "/config/sysmenu.config");
    }
}
