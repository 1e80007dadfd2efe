/*
 * Reads and writes item-style settings kept in one XML file per parameter kind, at
 * AdminRoot/config/<kind>.config, through ConfigManage. Named settings are looked up by key, first
 * in BaseParam and then in TemplateVars. Plugin, comment, ad, cache and field settings are read as
 * a positional list whose order follows the name lists in VarAray. Every property reads its file
 * again on each access, with no caching, and GetVarValue creates an empty file for a kind that has
 * none.
 */
using System;

using Qualatec.Base;
using Qualatec.Base.Common;
using System.Data;
using System.Collections;
using System.Xml;

namespace Qualatec.CMS.Config
{
    /// <summary>
    ///  系统配置
    /// </summary>
    public class SYSConfig
    {  
        #region  实现接口
        /// <summary>
        /// 获取系统配置
        /// </summary>
        /// <param name="strVar"></param>
        /// <param name="strParamTypeKey"></param>
        /// <returns></returns>

        public static ArrayList GetVarValue(string strVar, string strParamTypeKey)
        {
            // strParamTypeKey names both the file and its root element: "Plugin" maps AdminRoot +
            // "/config/Plugin.config" to a physical path.
            string XMLPath = Util.GetMapPath(CMSConfig.AdminRoot + "/config/" + strParamTypeKey + ".config");

            if (!FileHelper.FileExists(XMLPath))
            {
                XmlDocument doc = new XmlDocument();
                XmlNode node = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                doc.AppendChild(node);
                // The skeleton is a root named after the kind holding one items element, the shape
                // ConfigManage.GetValue and SaveConfigValue expect. The kind must be a valid XML
                // name, or CreateElement throws.
                XmlElement elembase = doc.CreateElement("", strParamTypeKey, "");
                XmlText textbase = doc.CreateTextNode("");
                elembase.AppendChild(textbase);
                doc.AppendChild(elembase);

                // Both skeleton elements get an empty text node, so they are saved with explicit
                // start and end tags.
                XmlElement elemchild = doc.CreateElement("", "items", "");
                XmlText textchild = doc.CreateTextNode("");
                elemchild.AppendChild(textchild);
                elembase.AppendChild(elemchild);
                // Saving into a folder that does not exist throws, so the config folder under
                // AdminRoot must already be there.
                doc.Save(XMLPath);
            }

            // On a new skeleton the items element is empty, so GetValue finds no record and
            // returns null.
            if (FileHelper.FileExists(XMLPath))
            {
                return ConfigManage.GetValue(strVar, XMLPath);
            }
            else
                return null;
        }

        public static EnumSubmitResult SaveVarValue(ArrayList strAttribute, ArrayList strValue, string strParamTypeKey)
        {
            string strPath = Util.GetMapPath(CMSConfig.AdminRoot + "/config/" + strParamTypeKey + ".config");
            // Unlike GetVarValue, saving does not create a missing file; it reports fail instead.
            if (!FileHelper.FileExists(strPath))
            {
                return EnumSubmitResult.fail;
            }
            return ConfigManage.SaveConfigValue(strAttribute, strValue, strPath);
        }

        public static Qualatec.Base.EnumSubmitResult DelConfigValue(ArrayList ArrayKey, string strParamTypeKey)
        {
            string XMLPath = Util.GetMapPath(CMSConfig.AdminRoot + "/config/" + strParamTypeKey + ".config");
            // There is no existence check here: a missing file makes the load inside
            // ConfigManage.DelConfigValue throw.
            return ConfigManage.DelConfigValue(ArrayKey, XMLPath);
        }
        /// <summary>
        /// 按xpath索引获取配个项目
        /// </summary>
        /// <param name="strParamTypeKey"></param>
        /// <param name="NodeListPath"></param>
        /// <returns></returns>
        public static DataTable GetDataSource(string strParamTypeKey, string NodeListPath)
        {
            string XMLPath = Util.GetMapPath(CMSConfig.AdminRoot + "/config/" + strParamTypeKey + ".config");
            if (!FileHelper.FileExists(XMLPath))
            {
                // Called for its side effect of writing the empty skeleton file. The lookup of
                // "test" is discarded, and this call still returns null, while the next call reads
                // the new file.
                GetVarValue("test", strParamTypeKey);
                return null;
            }
            // Also returns null when the XPath matches nothing or yields no table, so callers
            // cannot tell a new file from an empty one.
            return (ConfigManage.GetDataSource(XMLPath, NodeListPath));
        }
        #endregion

        #region 静态处理
        /// <summary>
        /// 按变量名获取系统参数或模板变量的值
        /// </summary>
        /// <returns></returns>
        public static string GetVarValueForCMSVar(string strVar)
        {
            // BaseParam.config is read first; if it is absent, GetDataSource writes an empty one
            // and this search falls through.
            string _strParamTypeKey = "BaseParam";
            // "//items" turns the item records into rows whose columns are the child element
            // names, such as VarKey and VarValue.
            DataTable dtBase = GetDataSource(_strParamTypeKey, "//items");
            if (dtBase != null && dtBase.Rows.Count > 0)
            {
                foreach (DataRow drBase in dtBase.Rows)
                {
                    // The Columns check skips a table with no VarKey column. Keys match trimmed
                    // and case-insensitively, and the first matching row wins.
                    if (drBase.Table.Columns.Contains("VarKey") && drBase["VarKey"].ToString().ToLower().Trim() == strVar.Trim().ToLower())
                    {
                        return drBase["VarValue"].ToString();
                    }
                }
            }

            // TemplateVars is searched only when BaseParam has no match, so a BaseParam key hides
            // a TemplateVars key of the same name.
            _strParamTypeKey = "TemplateVars";
            dtBase = GetDataSource(_strParamTypeKey, "//items");
            if (dtBase != null && dtBase.Rows.Count > 0)
            {
                foreach (DataRow drBase in dtBase.Rows)
                {
                    if (drBase.Table.Columns.Contains("VarKey") && drBase["VarKey"].ToString().ToLower().Trim() == strVar.Trim().ToLower())
                    {
                        return drBase["VarValue"].ToString();
                    }
                }
            }
            // No match in either file gives an empty string, never null.
            return "";
        }

        /// <summary>
        /// 按键名获取系统参数的值（同 GetVarValueForCMSVar）
        /// </summary>
        public static string GetSettingP(string strKey)
        {
            // Uses the same lookup, so BaseParam wins over TemplateVars here too.
            return GetVarValueForCMSVar(strKey);
        }

        /// <summary>
        /// 上传图片大小
        /// </summary>
        public static int UpImageSize
        {
            get
            {
                // The setting is in kilobytes and the result in bytes, capped at 10 MB: "2048"
                // gives 2097152, and "20000" gives 20480000, which is cut to 10485760.
                int intUpImageSize = TypeHelper.ParseInt(GetVarValueForCMSVar("UpImageSize")) * 1024;
                int intSys = 1024 * 1024 * 10;
                return intUpImageSize > intSys ? intSys : intUpImageSize;
            }
        }
        /// <summary>
        /// 上传图片类型
        /// </summary>
        public static string UpImageType
        {
            get
            {
                return GetVarValueForCMSVar("UpImageType");
            }
        }
        /// <summary>
        /// 是否按比例压缩图片
        /// </summary>
        public static bool blnPreserverAspectRatio
        {
            get
            {
                // An empty setting counts as true, so only a value other than "true" (any case,
                // trimmed) turns proportional scaling off. The setting is looked up twice when it
                // is not empty.
                if (TypeHelper.IsEmpty(GetVarValueForCMSVar("blnPreserverAspectRatio")) || GetVarValueForCMSVar("blnPreserverAspectRatio").Trim().ToLower() == "true")
                {
                    return true;
                }
                else
                    return false;
            }
        }
        /// <summary>
        /// 上传附件大小
        /// </summary>
        public static int UpAttachSize
        {
            get
            {
                // Same rule as UpImageSize: kilobytes in, bytes out, at most 10485760.
                int intUpAttachSize = TypeHelper.ParseInt(GetVarValueForCMSVar("UpAttachSize")) * 1024;
                int intSys = 1024 * 1024 * 10;
                return intUpAttachSize > intSys ? intSys : intUpAttachSize;
            }
        }
        /// <summary>
        /// 上传附件类型
        /// </summary>
        public static string UpAttachType
        {
            get
            {
                return GetVarValueForCMSVar("UpAttachType");
            }
        }

        /// <summary>
        /// 内容分页大小
        /// </summary>
        public static int ContentPageLength
        {
            get
            {
                return TypeHelper.ParseInt(GetVarValueForCMSVar("ContentPageLength"));
            }
        }
        /// <summary>
        /// 列表自动分页
        /// </summary>
        public static int listPageCount
        {
            get
            {
                return TypeHelper.ParseInt(GetVarValueForCMSVar("listPageCount"));
            }
        }
        /// <summary>
        /// 列表自动分页
        /// </summary>
        public static string listAutoPage
        {
            get
            {
                return GetVarValueForCMSVar("listAutoPage");
            }
        }

        /// <summary>
        /// 内容自动分页
        /// </summary>
        public static string ContentAutoPage
        {
            get
            {
                return GetVarValueForCMSVar("ContentAutoPage");
            }
        }

        /// <summary>
        /// 默认内容页 物理路径
        /// </summary>
        public static string DefaultContentPSN
        {
            get
            {
                string defpsn = GetVarValueForCMSVar("DefaultContentPSN");
                // An empty setting falls back to the "{PSN:1}/html" template; the URL and resource
                // settings below fall back the same way to their own templates.
                if (TypeHelper.IsEmpty(defpsn))
                    defpsn = "{PSN:1}/html";
                return defpsn;
            }
        }
        /// <summary>
        /// 默认内容URL
        /// </summary>
        public static string DefaultContentPSNURL
        {
            get
            {
                string defpsn = GetVarValueForCMSVar("DefaultContentPSNURL");
                // Uses the {PSN-URL:1}/html template, the URL counterpart of DefaultContentPSN.
                if (TypeHelper.IsEmpty(defpsn))
                    defpsn = "{PSN-URL:1}/html";
                return defpsn;
            }
        }
        /// <summary>
        /// 访问会员中心
        /// </summary>
        public static string InfoClickSubmit
        {
            get
            {
                return GetVarValueForCMSVar("InfoClickSubmit");
            }
        }

        /// <summary>
        /// 相关资源库 资源作用
        /// </summary>
        public static string DefaultResourcePSN
        {
            get
            {
                string defpsn = GetVarValueForCMSVar("DefaultResourcePSN");
                // Resource paths fall back to the bare {PSN:1} template, without the /html folder
                // that content uses.
                if (TypeHelper.IsEmpty(defpsn))
                    defpsn = "{PSN:1}";
                return defpsn;
            }
        }
        /// <summary>
        /// 相关资源库 资源url
        /// </summary>
        public static string DefaultResourcePSNURL
        {
            get
            {
                string defpsn = GetVarValueForCMSVar("DefaultResourcePSNURL");
                if (TypeHelper.IsEmpty(defpsn))
                    defpsn = "{PSN-URL:1}";
                return defpsn;
            }
        }
        /// <summary>
        /// 上传文件命名规则
        /// </summary>
        public static string UploadFileNameReg
        {
            get
            {
                string NameReg = GetVarValueForCMSVar("UploadFileNameReg");
                if (TypeHelper.IsEmpty(NameReg))
                    NameReg = "Y/md";
                return NameReg;
            }
        }
        /// <summary>
        /// 站点地址
        /// </summary>
        public static string SiteURL
        {
            get
            {
                // Looked up under the key SITE_URL; keys match case-insensitively, so site_url in
                // the file also works.
                return GetVarValueForCMSVar("SITE_URL");
            }
        }
        /// <summary>
        /// 首页地址
        /// </summary>
        public static string IndexURL
        {
            get
            {
                // Reads the Index_Name key, not IndexURL.
                return GetVarValueForCMSVar("Index_Name");
            }
        }
        /// <summary>
        /// 站点名称
        /// </summary>
        public static string SiteName
        {
            get
            {
                return GetVarValueForCMSVar("SITE_NAME");
            }
        }
        /// <summary>
        /// 列表标题长度
        /// </summary>
        public static int ListTitleLength
        {
            get
            {
                // Key lookup is case-insensitive, so a VarKey of List_TitleLength in the file
                // matches too.
                return TypeHelper.ParseInt(GetVarValueForCMSVar("list_titlelength"));
            }
        }
        /// <summary>
        /// 发布管理列表分页大小
        /// </summary>
        public static int AdminContentPageNum
        {
            get
            {
                return TypeHelper.ParseInt(GetVarValueForCMSVar("adminContentPageNum"));
            }
        }
        /// <summary>
        /// 前台搜索分页大小
        /// </summary>
        public static int PubPageListMax
        {
            get
            {
                // TypeHelper.ParseInt turns the text into the page size; no lower bound is applied
                // here, unlike in CahceSeconds.
                return TypeHelper.ParseInt(GetVarValueForCMSVar("PubPageListMax"));
            }
        }

        public static string NodeIndexPage
        {
            get
            {
                return GetVarValueForCMSVar("NodeIndexPage");
            }
        }
        public static double CahceSeconds
        {
            get
            {
                double secs = TypeHelper.ParseDouble(GetVarValueForCMSVar("CahceSeconds"));
                // A value of zero or below becomes 1, so the result is always positive.
                if (secs <= 0)
                    return 1;
                else
                return secs ;
            }
        }
        public static string AdminIndexPage
        {
            get
            {
                return GetVarValueForCMSVar("AdminIndexPage");
            }
        }


        /// <summary>
        /// 后台模板路径
        /// </summary>
        public static string Admin_Templatepath
        {
            get
            {
                string p = GetVarValueForCMSVar("admin_templatepath");
                // An empty setting gives "/templates"; TempleteConfig exposes this value.
                if (TypeHelper.IsEmpty(p))
                    return "/templates";
                else
                    return p;
            }
        }
        /// <summary>
        /// FieldSetting is both the record key and the file name, so lookups read
        /// FieldSetting.config for the item whose first child is FieldSetting.
        /// </summary>
        public static string FieldSettingVar
        {
            get
            {
                return "FieldSetting";
            }
        }
        public static string FieldSettingTypeKey
        {
            get
            {
                return "FieldSetting";
            }
        }
        public static bool DefaultDelPage
        {
            get
            {
                // Each access loads FieldSetting.config. A missing file is created empty, after
                // which the record is still missing.
                ArrayList arrSet = GetVarValue(FieldSettingVar, FieldSettingTypeKey);
                // Position 1 is defaultdelpage in VarAray.GetFieldSettingAttribute, and only the
                // exact text "1" means true. A missing record makes GetVarValue return null, and
                // this index throws.
                if (arrSet[1].ToString() == "1")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public static bool DefaultDelImg
        {
            get
            {
                ArrayList arrSet = GetVarValue(FieldSettingVar, FieldSettingTypeKey);
                // Position 2 is defaultdelimg; the same "1" rule applies.
                if (arrSet[2].ToString() == "1")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public static bool DefaultDelAttr
        {
            get
            {
                ArrayList arrSet = GetVarValue(FieldSettingVar, FieldSettingTypeKey);
                // Position 3 is defaultdelattr; the same "1" rule applies.
                if (arrSet[3].ToString() == "1")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 评论配置动态参数
        /// </summary>
        public static string RecVar
        {
            get
            {
                // Recomment is both the record key and the file name, so lookups read
                // Recomment.config for the item keyed Recomment.
                return "Recomment";
            }
        }

        /// <summary>
        /// 评论配置文件里的标识
        /// </summary>
        public static string RecParamTypeKey
        {
            get
            {
                return "Recomment";
            }
        }

        public static bool RecommentEnableTextReplace
        {
            get
            {
                // Position 5 is RecommentEnableTextReplace in VarAray.GetRecommentAttribute. Only
                // lowercase "true" after trimming counts, unlike in RecommentEnable below.
                return GetVarValue(RecVar, RecParamTypeKey)[5].ToString().Trim() == "true";
            }
        }

        public static string RecommentTextReplace
        {
            get
            {
                // Positions 6 to 15 below follow the same list: 6 RecommentTextReplace, 7
                // RecommentTextReplaceList, 8 RecommentGetCountUrl, 9 SubmitUrl, 10 ListUrl, 11
                // CheckCodeUrl, 12 recName, 13 recDetail, 14 indexid, 15 recvalidCode.
                return GetVarValue(RecVar, RecParamTypeKey)[6].ToString();

            }
        }
        public static string RecommentTextReplaceList
        {
            get
            {
                return GetVarValue(RecVar, RecParamTypeKey)[7].ToString();
            }
        }

        /// <summary>
        /// 评论分页
        /// </summary>
        public static string RecCountPage
        {
            get
            {
                // Position 8 is named RecommentGetCountUrl in VarAray.
                return GetVarValue(RecVar, RecParamTypeKey)[8].ToString();
            }
        }

        /// <summary>
        /// 评论提交地址
        /// </summary>
        public static string RecommentSubmitUrl
        {
            get
            {
                return GetVarValue(RecVar, RecParamTypeKey)[9].ToString();
            }
        }

        /// <summary>
        /// 评论列表地址
        /// </summary>
        public static string RecommentListUrl
        {
            get
            {
                return GetVarValue(RecVar, RecParamTypeKey)[10].ToString();
            }
        }


        /// <summary>
        /// 验证码
        /// </summary>
        public static string RecommentCheckCodeUrl
        {
            get
            {
                return GetVarValue(RecVar, RecParamTypeKey)[11].ToString();
            }
        }

        /// <summary>
        /// 用户名
        /// </summary>
        public static string RecommentrecName
        {
            get
            {
                return GetVarValue(RecVar, RecParamTypeKey)[12].ToString();
            }
        }

        /// <summary>
        /// 消息
        /// </summary>
        public static string RecommentrecDetail
        {
            get
            {
                return GetVarValue(RecVar, RecParamTypeKey)[13].ToString();
            }
        }

        /// <summary>
        /// 栏目ID
        /// </summary>
        public static string Recommentindexid
        {
            get
            {
                // Each of these getters loads Recomment.config once per access, so reading several
                // settings means several loads.
                return GetVarValue(RecVar, RecParamTypeKey)[14].ToString();
            }
        }

        /// <summary>
        /// 反验证
        /// </summary>
        public static string RecommentrecvalidCode
        {
            get
            {
                // Position 15, recvalidCode, is the last entry in the comment name list, so the
                // record needs 16 children.
                return GetVarValue(RecVar, RecParamTypeKey)[15].ToString();
            }
        }

        /// <summary>
        /// 是否自动审核
        /// </summary>
        public static bool RecommentAudit
        {
            get
            {
                // Position 1 is RecommentEnableAudit; it must be exact lowercase "true" after
                // trimming.
                return GetVarValue(RecVar, RecParamTypeKey)[1].ToString().Trim() == "true";
            }
        }

        /// <summary>
        /// 评论模块是否开启
        /// </summary>
        public static bool RecommentEnable
        {
            get
            {
                // Reads Plugin.config, not Recomment.config: it takes the Plugin record keyed
                // Recomment, whose position 2 is PluginEnable, compared case-insensitively.
                return GetVarValue(RecVar, "Plugin")[2].ToString().Trim().ToLower() == "true";
            }
        }

        /// <summary>
        /// 广告动态参数
        /// </summary>
        public static string AdsVar
        {
            get
            {
                // Advertisement is the record key both in Plugin.config and in
                // Advertisement.config.
                return "Advertisement";
            }
        }



        /// <summary>
        /// 广告配置文件里的标识
        /// </summary>
        public static string AdsParamTypeKey
        {
            get
            {
                return "Advertisement";
            }
        }

        /// <summary>
        /// 广告模块是否开启
        /// </summary>
        public static bool AdsEnable
        {
            get
            {
                // Same Plugin.config lookup, under the Advertisement key; position 2 is
                // PluginEnable.
                return GetVarValue(AdsVar, "Plugin")[2].ToString().Trim().ToLower() == "true";
            }
        }

        /// <summary>
        /// 动态访问ASP URL
        /// </summary>
        public static string AdvertisementDynamicAccessUrl
        {
            get
            {
                // Positions follow VarAray.GetAdvertisementAttribute and its AdvertisementConfig
                // enum: 2 DynamicAccessUrl, 3 Root, 5 TypeDefault, 6 UpLoadRoot as a PSN, 7
                // SkipURL.
                return GetVarValue(AdsVar, AdsParamTypeKey)[2].ToString();
            }
        }

        /// <summary>
        /// 流媒体、FLASH存储于
        /// 流媒体，FLASH广告 存放目录
        /// </summary>
        public static string AdvertisementRoot
        {
            get
            {
                return GetVarValue(AdsVar, AdsParamTypeKey)[3].ToString();
            }
        }

        /// <summary>
        /// 广告文字类型
        /// 广告文字类型
        /// </summary>
        public static string AdvertisementTypeDefault
        {
            get
            {
                return GetVarValue(AdsVar, AdsParamTypeKey)[5].ToString();
            }
        }

        /// <summary>
        /// 上传TXT存储文件
        /// 广告上传文件存放目录
        /// </summary>
        public static string AdvertisementUpLoadRoot
        {
            get
            {
                // Position 6 holds the upload root as a PSN; its URL at position 8 is not read by
                // this class.
                return GetVarValue(AdsVar, AdsParamTypeKey)[6].ToString();
            }
        }

        /// <summary>
        /// 文字广告点击URL提交
        /// </summary>
        public static string AdvertisementSkipURL
        {
            get
            {
                return GetVarValue(AdsVar, AdsParamTypeKey)[7].ToString();
            }
        }


        /// <summary>
        /// 缓存配置动态参数
        /// </summary>
        public static string CacheSettingVar
        {
            get
            {
                // Key and file name are the same, as with FieldSetting and Recomment.
                return "CacheSetting";
            }
        }

        /// <summary>
        /// 缓存配置文件里的标识
        /// </summary>
        public static string CacheSettingParamTypeKey
        {
            get
            {
                return "CacheSetting";
            }
        }

        /// <summary>
        /// 搜索URL
        /// </summary>
        public static string PageSearchURL
        {
            get
            {
                return GetVarValueForCMSVar("PageSearchURL");
            }
        }
        /// <summary>
        /// 搜索模板生成目录
        /// </summary>
        public static string PageSearchTemplate
        {
            get
            {
                return GetVarValueForCMSVar("PageSearchTemplate");
            }
        }

        /// <summary>
        /// 推荐页模板生成目录
        /// </summary>
        public static string PagePromotTemplate
        {
            get
            {
                return GetVarValueForCMSVar("PagePromotTemplate");
            }
        }
        /// <summary>
        /// 搜索表单入口参数名称
        /// </summary>
        public static string SearchFormInputName
        {
            get
            {
                return GetVarValueForCMSVar("SearchFormInputName");
            }
        }

        /// <summary>
        /// 缓存设置是否开启
        /// </summary>
        public static bool CacheEnable
        {
            get
            {
                // Position 1 is CacheEnable in VarAray.GetCacheSettingAttribute, compared trimmed
                // and case-insensitively.
                return GetVarValue(CacheSettingVar, CacheSettingParamTypeKey)[1].ToString().Trim().ToLower() == "true";
            }
        }
        #endregion
    }
}
