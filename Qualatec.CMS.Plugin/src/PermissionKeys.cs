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
            Plugin_All = 22,
            // Keys of the admin pages (the page that asks for each is named after it). Each value
            // is distinct, so GetPermissionKey gives back the name that is stored as KeyWord.
            Edit = 23, // NodeType_list, NodeType_save, FormInputLimitType_save, Model_field, CacheSetting
            Add = 24, // ContentWorkFlow_save, FormInputLimitType_save, Model_field, NodeAddionalPub_list, NodeContentSort_list/_save
            ModifyContent = 25, // ConfirmDestroyContent, editContentLink_list, sitePublish
            Catalog = 26, // ContentWorkFlow_list, NodeGroup_list, Sort_Node
            MCategoryAdd = 27, // FormInputValue_save, Model_list
            CanContentChange = 28, // admin_editContentLink, content_header
            ChangePublishStatus = 29, // admin_publish_list, content_search_result
            维护栏目发布类型 = 30, // ContentPubType_list, ContentPubType_save
            CanSysConfig = 31, // FieldSetting
            FormInputLimitType_List = 32, // FormInputLimitType_list
            ModelFieldType = 33, // FormInputType_list
            ModifyFormInputType = 34, // FormInputType_save
            录入可选值管理 = 35, // FormInputValueType_list, FormInputValueType_save
            Seting = 36, // FormInputValue_save_sort
            ModelFieldSort = 37, // Model_field_sort
            AddChangeDeleteContentCategory = 38, // Model_save
            SaveNodeAddionalPub = 39, // NodeAddionalPub_save
            CanNodeChange = 40, // NodeGroup_save
            Modify = 41, // Node_Save
            Node_List = 42, // Node_control
            NodeAdd = 43, // Node_syncContent
            PSN_List_View = 44, // PSNPlan
            AddChangeDeletePSN = 45, // PSN_save
            参数类型管理 = 46, // ParamType_save
            Del = 47, // Param_list
            Param_Manage_View = 48, // Param_manage
            SiteAdd = 49, // PublishFileFormat
            TimeZone_List_View = 50, // TimeZone_list
            SiteManage = 51, // TimeZone_save
            AdminMemberModel = 52, // UserBase_list
            WordReplace_List_View = 53, // WordReplace_list
            ModifyWordReplace = 54, // WordReplace_save
            生成页面 = 55, // admin_publish
            Publish = 56, // admin_publish_eidt
            NodeContentModel = 57, // content_list
            AddContent = 58, // content_save
            NodesPubStatusCtl = 59, // content_saveAdvance
            EditInfoData = 60, // content_view
            Query = 61, // content_viewLinkState
            CanOpenLog = 62 // syserrorlog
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
