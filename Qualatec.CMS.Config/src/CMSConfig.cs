/*
 * Reads and writes the CMS settings held in the CMSConfig.config file at the application root,
 * through ConfigManage, and supplies fixed class names for the data and template layers. Every
 * getter loads the file again, so edits made on disk show up on the next read. AdminRoot builds on
 * Root, and DBConfig, MenuConfig and SYSConfig build their own file paths from AdminRoot.
 */
using System;
using Qualatec.Base.Common;

namespace Qualatec.CMS.Config
{
    /// <summary>
    /// 内容管理系统配置路径
    /// 内部自定义类，请不要擅自修改
    /// </summary>
    public static class CMSConfig
    {
        /// <summary>
        /// 数据库表前缀表前缀
        /// </summary>
        public static string prefixDB
        {
            get
            {
                // GetConfigOneValue gives null when the element is absent, so Trim throws a
                // NullReferenceException here; the same holds for every trimmed getter in this
                // class.
                return ConfigManage.GetConfigOneValue("prefixDB", m_strPath).Trim();
            }
            set
            {
                // Saving needs an existing prefixDB element; the write goes straight to disk, and
                // the next read sees it.
                ConfigManage.SaveConfigOneValue("prefixDB", value, m_strPath);
            }
        }

        /// <summary>
        /// 内容管理系统后台根目录
        /// </summary>
        public static string AdminRoot
        {
            get
            {
                // Plain concatenation with no separator added: Forumpath "/cms" and AdminRoot
                // "/admin" give "/cms/admin", so one of the two values must carry the slash.
                return Root + ConfigManage.GetConfigOneValue("AdminRoot", m_strPath).Trim();
            }
        }

        /// <summary>
        /// 内容管理系统根目录
        /// </summary>
        public static string Root
        {
            get
            {
                return ConfigManage.GetConfigOneValue("Forumpath", m_strPath).Trim();
            }
        }

        /// <summary>
        /// 会员中心域名
        /// </summary>
        public static string CMSURL
        {
            get
            {
                return ConfigManage.GetConfigOneValue("ForumURL", m_strPath).Trim();
            }
            set
            {
                ConfigManage.SaveConfigOneValue("ForumURL", value, m_strPath);
            }
        }

        /// <summary>
        /// 内容管理系统实例数据库访问类
        /// </summary>
        public static string DALSQLInstance
        {
            get
            {
                // Every Dbtype, known or not, resolves to the SQL Server class name, so the only
                // value returned is "Qualatec.CMS.DALSQLServer".
                switch (ConfigManage.GetConfigOneValue("Dbtype", m_strPath).Trim().ToLower())
                {
                    case "sqlserver":
                        return "Qualatec.CMS.DALSQLServer";
                    default:
                        return "Qualatec.CMS.DALSQLServer";
                }
            }
        }


        /// <summary>
        /// 内容管理系统实例数据库访问类
        /// </summary>
        public static string DALSQLInstanceForTemplate
        {
            get
            {
                return "Qualatec.CMS.TemplateSQLServerDAL";
            }
        }

        /// <summary>
        /// 模板数据访问类
        /// </summary>
        public static string DALClassNameForTemplate
        {
            get
            {
                // Yields "Qualatec.CMS.TemplateSQLServerDAL.TemplateDataManage", the prefix above
                // joined to a type name with a dot.
                return DALSQLInstanceForTemplate + ".TemplateDataManage";
            }
        }

        /// <summary>
        /// 模板公共类
        /// </summary>
        public static string CMSCommonInstance
        {
            get
            {
                return "Qualatec.CMS.TemplateFunc";
            }
        }

        /// <summary>
        /// 模板公共类
        /// </summary>
        public static string CMSCommonInstanceForTemplate
        {
            get
            {
                // Yields "Qualatec.CMS.TemplateFunc.TemplateFuncInstance" in the same way.
                return CMSCommonInstance + ".TemplateFuncInstance";
            }
        }

        /// <summary>
        /// 配置文件路径
        /// </summary>
        static private string m_strPath = Util.GetMapPath("~/CMSConfig.config");

    }
}
