/*
 * Collects the cache key strings and clearing patterns for the CMS cache. Single entries use
 * format strings whose placeholders such as {0} take ids, paths or URLs. Each group has a regular
 * expression made of its prefix followed by anything, used to drop the whole group, and an expiry
 * in seconds. GetAllCacheClearKeys hands out the group patterns under Chinese display names, and
 * Get_Dynamic builds keys inside the dynamic group. A new key must carry its group's prefix, or
 * its group pattern will not match it.
 */
using System.Collections.Generic;
namespace Qualatec.CMS.Plugin
{
    /// <summary>
    /// 缓存Key键
    /// 内置的过期是时间为600秒
    /// </summary>
    //限制：时间，值，Key有被清空更新的需要的，一定使用项目结点下//////////////
    public class CacheKeys
    {
        /// <summary>
        /// This key contains none of the group prefixes, so none of the patterns returned by
        /// GetAllCacheClearKeys match it.
        /// </summary>
        public const string mAllCacheKeys = "cms_AllCacheKeys";
        #region 程序集
        /// <summary>
        /// 超期时间单位秒
        /// </summary>
        public const double SysAssemblyTimeSecond = 600;
        /// <summary>
        /// 正则表达式清空程序集缓存,用于清空程序集缓存
        /// </summary>
        public const string Sys_Assembly_AllCaches = @"Sys_Assembly_[\s\S]*";
        /// <summary>
        /// The constant names drop "Assembly", but every value keeps the Sys_Assembly_ prefix,
        /// which is what Sys_Assembly_AllCaches matches.
        /// </summary>
        public const string Sys_IAdminUser = "Sys_Assembly_IAdminUser";

        public const string Sys_ICommonDALAccess = "Sys_Assembly_ICommonDALAccess";

        public const string Sys_ILogAccess = "Sys_Assembly_ILogAccess";

        public const string Sys_ITemplateDal = "Sys_Assembly_ITemplateDal";

        public const string Sys_ITemplateFunc = "Sys_Assembly_ITemplateFunc";

        public const string Sys_IContentClickAccess = "Sys_Assembly_IContentClickAccess";

        #endregion
        #region 内容模型

        /// <summary>
        /// [\S\s] matches any character, newlines included, so the pattern is "Model_" followed by
        /// anything; for example, it matches "Model_GetInfoById_7".
        /// </summary>
        public const string CacheReg_ModelAll = @"Model_[\S\s]*";
        /// <summary>
        /// 超期时间单位秒
        /// </summary>
        public const double ModelTimeSecond = 600;
        /// <summary>
        /// Filled with a node id, so node 12 gives "Model_TableFieldListDisplayListByNodeId_12".
        /// Lookups by node id and by model id are stored as separate entries, which the group
        /// pattern clears together.
        /// </summary>
        public const string Model_TableFieldListDisplayListByNodeId = "Model_TableFieldListDisplayListByNodeId_{0}";

        public const string Model_TableTitleFieldByNodeId = "Model_TableTitleFieldByNodeId_{0}";

        public const string Model_TableTitleFieldByModelId = "Model_TableTitleFieldByModelId_{0}";


        public const string Model_TableMainFieldByNodeId = "Model_TableMainFieldByNodeId_{0}";

        public const string Model_TableMainFieldByModelId = "Model_TableMainFieldByModelId_{0}";
        public const string Model_TableSearchFieldListByNodeId = "Model_TableSearchFieldListByNodeId_{0}";

        public const string Model_WithTableNameListByNodeId = "Model_WithTableNameListByNodeId_{0}";

        public const string Model_WithTableNameListByModelId = "Model_WithTableNameListByModelId_{0}";


        public const string Model_GetInfoById = "Model_GetInfoById_{0}";
        #endregion
        #region 栏目结点树

        /// <summary>
        /// 超期时间单位秒
        /// </summary>
        public const double NodeTimeSecond = 600;
        /// <summary>
        /// CacheReg_NodeAll
        /// </summary>
        public const string CacheReg_NodeAll = @"(Node_[\S\s]*)|(Template_NodeInfo_[\s\S]*)";

        /// <summary>
        /// Node_GetInfoById
        /// </summary>
        public const string Node_GetInfoById = "Node_GetInfoById_{0}";

        /// <summary>
        /// Node_GetNodeListTree
        /// </summary>
        public const string Node_GetNodeListTree = "Node_GetNodeListTree_{0}_{1}_{2}";

        /// <summary>
        /// Node_GetNodeNameById
        /// </summary>
        public const string Node_GetNodeNameById = "Node_GetNodeNameById_{0}";

        /// <summary>
        /// Node_GetNodeIndexPage
        /// </summary>
        public const string Node_GetNodeIndexPage = "Node_GetNodeIndexPage_{0}";

        /// <summary>
        /// Node_GetVirualNode
        /// </summary>
        public const string Node_GetVirualNode = "Node_GetVirualNode_{0}";

        /// <summary>
        /// Node_GetIndexPSNPath
        /// </summary>
        public const string Node_GetIndexPSNPath = "Node_GetIndexPSNPath_{0}";
        /// <summary>
        /// Node_GetNodeListByParentID
        /// </summary>
        public const string Node_GetNodeListByParentID = "Node_GetNodeListByParentID_{0}";
        #endregion
        #region PSN缓存

        /// <summary>
        /// 超期时间单位秒
        /// </summary>
        public const double PSNTimeSecond = 600;
        /// <summary>
        /// Matches every PSN_ key below, whether it was filled with an id, a PSN value or an HTTP
        /// value.
        /// </summary>
        public const string CacheReg_PSNAll = @"PSN_[\S\s]*";

        public const string PSN_GetInfoById = "PSN_GetInfoById_{0}";

        public const string PSN_GetInfoByPSN = "PSN_GetInfoByPSN_{0}";

        public const string PSN_GetInfoByHttp = "PSN_GetInfoByHttp_{0}";        
        #endregion
        #region  录入限制

        /// <summary>
        /// 超期时间单位秒
        /// </summary>
        public const double FormInputLimitTypeTimeSecond = 600;
        /// <summary>
        /// Covers the single input-limit key below, whose {0} takes the id it was looked up by.
        /// </summary>
        public const string CacheReg_FormInputLimitTypeAll = @"FormInputLimitType_[\S\s]*";

        public const string FormInputLimitType_GetInfoByIdFromCache = "FormInputLimitType_GetInfoByIdFromCache_{0}";
        #endregion 录入限制

        #region DynamicACKey
        /// <summary>
        /// Dynamic entries expire after 180 seconds, shorter than the 600 used by the assembly,
        /// model, node, PSN and input-limit groups.
        /// </summary>
        public const double DynamicTimeSecond = 180;

        /// <summary>
        /// Get_Dynamic puts this in front of a URL, and CacheReg_DynamicURL matches the same
        /// prefix, so the two must change together.
        /// </summary>
        public const string Dynamic_Prefix = "Dynamic_";

        public const string CacheReg_DynamicURL = @"Dynamic_[\S\s]*";
        #endregion

        #region    模板缓存
        /// <summary>
        /// 超期时间单位秒
        /// </summary>
        public const double TemplateTimeSecond = 300;
        /// <summary>
        /// 超期时间单位秒
        /// </summary>
        public const double TemplateListTimeSecond = 180;
        /// <summary>
        /// 超期时间单位秒
        /// </summary>
        public const double TemplateAutominiTimeSecond = 600;
        /// <summary>
        /// 模板CKey键值
        /// </summary>
        public const string Template_AllKeys = "Template_[\\s\\S]*";
        /// <summary>
        /// 模板CKey键值
        /// </summary>
        public const string Template_List_AllKeys = "Template_List_[\\s\\S]*";
        /// <summary>
        /// 模板CKey键值
        /// </summary>
        public const string Template_AllContentKeys = "Template_ContentInfo_IndexID_[\\s\\S]*";

        /// <summary>
        /// 模板结点缓存Key键，{0}Path
        /// </summary>
        public const string Template_TemplateFile = "Template_TemplateFile_{0}";
        /// <summary>
        /// 自定义模板文件缓存Key键值（服务器内部路径）{0}File
        /// </summary>
        public const string Template_InnerReadFile = "Template_InnerReadFile_{0}";

        /// <summary>
        /// 根据结点ID获取结点信息的Key键值{0}为ID
        /// </summary>
        public const string Template_NodeInfo_ID = "Template_NodeInfo_ID_{0}";

        /// <summary>
        /// 根据结点GuidID获取结点信息的Key键值{0}为GuidID
        /// </summary>
        public const string Template_NodeInfo_GuidID = "Template_NodeInfo_GuidID_{0}";

        /// <summary>
        /// 根据内容页的
        /// </summary>
        public const string Template_ContentInfo_IndexID = "Template_ContentInfo_IndexID_{0}";

        /// <summary>
        /// 获取网络的硬盘的缓存{0}为url
        /// </summary>
        public const string Template_OutReadFile = "Template_OutReadFile_{0}";

        /// <summary>
        /// 默认标签条件模板缓存Key{0}NodeID_{1}ModelID_{2}Linkstatus
        /// </summary>
        public const string Template_List_Count = "Template_List_Count_{0}_{1}_{2}";
        /// <summary>
        /// 默认标签条件模板缓存Key{0}TableName_{1}TitleLen_{2}SortName_{3}OrderName_{4}
        /// {5}  SortLen_{6}
        /// </summary>
        public const string Template_List_info = "Template_List_Info_{0}_{1}_{2}_{3}_{4}_{5}_{6}";
        /// <summary>
        /// 搜索标签条件模板缓存Key{0}NodeID_{1}Param_{2}TableName_{3}Search_{4}ModelID_{5}TitleLen_
        /// {6}SortName_{7}ordername_{8}limit_{9}linkstatus{10}  SortLen_{6}
        /// </summary>
        public const string Template_SearchList_info = "Template_SearchList_info_{0}_{1}_{2}_{3}_{4}_{5}_{6}_{7}_{8}_{9}_{10}";
        /// <summary>
        /// 默认标签条件模板缓存Key{0}NodeID_{1}Param_{2}TableName_{3}Search_{4}ModelID_{5}
        /// limit_{6}linkstatus{7}
        /// </summary>
        public const string Template_SearchList_Count = "Template_SearchList_info_{0}_{1}_{2}_{3}_{4}_{5}_{6}_{7}";

        /// <summary>
        ///  模板内容执行后模板缓存Key{0}PageUrl 
        /// </summary>
        public const string Template_ExecuteString = "Template_ExecuteString_{0}";
        /// <summary>
        /// 模板函数Automini缓存{0}oldstr {1}minipath
        /// </summary>
        public const string Template_Automini = "Template_automini_{0}_{1}";
        #endregion
        /// <summary>
        /// 获取所有可清除的缓存键
        /// </summary>
        public static Dictionary<string, string> GetAllCacheClearKeys()
        {
            // A new dictionary is built on each call, so a caller that edits it does not affect
            // later calls.
            Dictionary<string, string> oDictionary = new Dictionary<string, string>();
            // Add throws ArgumentException on a repeated key, so each display name here must stay
            // distinct.
            oDictionary.Add("程序集缓存", Sys_Assembly_AllCaches);
            oDictionary.Add("内容模型缓存", CacheReg_ModelAll);
            // The node pattern also covers Template_NodeInfo_ keys, so clearing nodes drops the
            // template layer's node lookups as well; those keys also fall under Template_AllKeys.
            oDictionary.Add("结点缓存", CacheReg_NodeAll);
            oDictionary.Add("PSN缓存", CacheReg_PSNAll);
            oDictionary.Add("录入限制缓存", CacheReg_FormInputLimitTypeAll);
            oDictionary.Add("动态访问页缓存", CacheReg_DynamicURL);
            // Template_AllKeys already matches Template_List_ and Template_ContentInfo_IndexID_
            // keys, so the narrower template patterns are not listed separately.
            oDictionary.Add("模板缓存", Template_AllKeys);
            return oDictionary;
        }
        /// <summary>
        /// 获取动态的URL
        /// </summary>
        public static string Get_Dynamic(string strUrl)
        {
            // This is plain concatenation: "/news/1.aspx" becomes "Dynamic_/news/1.aspx". A null
            // URL concatenates as empty and gives just "Dynamic_".
            return Dynamic_Prefix + strUrl;
        }
    }
}
