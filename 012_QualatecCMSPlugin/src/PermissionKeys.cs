using System;

namespace Qualatec.CMS.Plugin
{
    /// <summary>
    /// 权限Keys
    /// </summary>
    public class PermissionKeys
    {
        /// <summary>
        /// The member names are returned as permission command strings by GetPermissionKey.
        /// Renaming a member changes the stored key.
        /// </summary>
        public enum PermissionEnum
        {
            //结点操作权限
            NullKey = 0,
            /// <summary>
            /// 结点操作权限
            /// </summary>
            Node_AllControl = 1,
            /// <summary>
            /// 结点查看权限
            /// </summary>
            Node_Select=2,
            /// <summary>
            /// 结点添加权限
            /// </summary>
            Node_Add=3,
            /// <summary>
            /// 结点管理权限
            /// </summary>
            Node_Save=4,
            /// <summary>
            /// 结点删除权限
            /// </summary>
            Node_Del=5,
            //内容操作权限
            /// <summary>
            /// 内容操作权限
            /// </summary>
            Content_AllControl = 6,
            /// <summary>
            /// 数据查看
            /// </summary>
            Content_Select = 7,
            /// <summary>
            /// 数据添加
            /// </summary>
            Content_Add = 8,
            /// <summary>
            /// 数据管理
            /// </summary>
            Content_Save = 9,
            /// <summary>
            /// 数据删除操作
            /// </summary>
            Content_Del = 10,
            // 系统管理所有权限 
            /// <summary>
            /// 系统管理所有权限 
            /// </summary>
            SystemManage_All = 11,
            /// <summary>
            /// 系统管理缓存权限 
            /// </summary>
            SystemManage_Cache = 12,
            /// <summary>
            /// 系统管理参数权限
            /// </summary>
            SystemManage_SysParam=13,
            /// <summary>
            /// 系统管理用户权限
            /// </summary>
            SystemManage_User=14,
            /// <summary>
            /// 系统管理内容模型权限
            /// </summary>
            SystemManage_ContentModel = 15,
            /// <summary>
            /// 系统管理PSN伪静态权限
            /// </summary>
            SystemManage_PSN = 16,
            /// <summary>
            /// 系统管理插件权限
            /// </summary>
            SystemManage_Plugin = 17,
            /// <summary>
            /// 系统管理上传文件权限
            /// </summary>
            SystemManage_UploadFile = 18,
            /// <summary>
            /// 系统管理自定义模板变量权限
            /// </summary>
            SystemManage_TemplateVars = 19,
            /// <summary>
            /// 系统管理关键字和相关词替换权限
            /// </summary>
            SystemManage_KeysReplace = 20,
            /// <summary>
            /// 系统管理其他权限
            /// </summary>
            SystemManage_Other = 21,
            /// <summary>
            /// 插件权限
            /// </summary>
            Plugin_All = 22
        }
        /// <summary>
        /// 获取权限命令的名称
        /// </summary>
        public static string GetPermissionKey(PermissionKeys.PermissionEnum enumKey)
        {
            // Enum.GetName returns null for a value that is not defined in the enum.
            return Enum.GetName(typeof(PermissionKeys.PermissionEnum), enumKey);
        }
    }
}
