using System;

namespace Qualatec.CMS.Config
{
    /// <summary>
    /// 数据库配置文件
    /// </summary>
    public static class DBConfig
    {
        /// <summary>
        /// 数据库串配置
        /// </summary>
        public static string CMSConnection
        {
            get
            {
                // Throws if the element is missing, because GetConfigOneValue returns null and
                // Trim is then called on it.
                return  ConfigManage.GetConfigOneValue("CMSConnection",m_strPath).Trim();
            }
            set
            {
                // The write fails with an exception if the element is absent.
                ConfigManage.SaveConfigOneValue("CMSConnection",value,m_strPath);
            }
        }
        /// <summary>
        /// 后台页面前缀
        /// </summary>
        public static string BaseAdminPageName
        {
            get
            {
                return ConfigManage.GetConfigOneValue("BaseAdminPageName", m_strPath).Trim();
            }
        }

        /// <summary>
        /// 基础数据拥有者
        /// </summary>
        public static string BaseDBOwner
        {
            get
            {
                return ConfigManage.GetConfigOneValue("DBOwner", m_strPath).Trim();
            }
        }
        /// <summary>
        /// 配置文件路径
        /// </summary>
        static private string m_strPath = Util.GetMapPath(CMSConfig.AdminRoot + "/config/DB.config");
    }
}
