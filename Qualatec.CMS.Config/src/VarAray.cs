/*
 * Lists, in order, the child element names of an item record for each config kind. SYSConfig reads
 * those records through ConfigManage.GetValue as a positional list, so a name's index here is the
 * index a getter uses. The first name is the key element that lookups match.
 * ConfigManage.SaveConfigValue writes elements in the order of the names it is given, and each
 * call here builds a new list.
 */
using System.Collections;


namespace Qualatec.CMS.Config
{
    public static class VarAray
    {
        /// <summary>
        /// Names for BaseParam and TemplateVars records; VarKey and VarValue are the columns
        /// GetVarValueForCMSVar matches and returns.
        /// </summary>
        public static ArrayList GetVarAttribute()
        {
            ArrayList arr = new ArrayList();
            arr.Add("VarKey");
            arr.Add("VarName");
            arr.Add("VarValue");
            arr.Add("VarType");
            arr.Add("VarDelType");
            return arr;
        }


        /// <summary>
        /// Position 2, PluginEnable, is what RecommentEnable and AdsEnable read from Plugin.config.
        /// </summary>
        public static ArrayList GetPluginAttribute()
        {
            ArrayList arr = new ArrayList();
            arr.Add("PluginKey");
            arr.Add("PluginName");
            arr.Add("PluginEnable");
            arr.Add("PluginControlURL");
            arr.Add("PluginControlAction");
            return arr;
        }


        /// <summary>
        /// Sixteen names, at positions 0 to 15; inserting or reordering names shifts every index
        /// SYSConfig reads from Recomment.config.
        /// </summary>
        public static ArrayList GetRecommentAttribute()
        {
            ArrayList arr = new ArrayList();
            arr.Add("RecommentKey");
            arr.Add("RecommentEnableAudit");
            arr.Add("RecommentUsernameLengt");
            arr.Add("RecommentContentMinLength");
            arr.Add("RecommentContentMaxLength");
            arr.Add("RecommentEnableTextReplace");
            arr.Add("RecommentTextReplace");
            arr.Add("RecommentTextReplaceList");
            arr.Add("RecommentGetCountUrl");
            arr.Add("RecommentSubmitUrl");
            arr.Add("RecommentListUrl");
            arr.Add("RecommentCheckCodeUrl");
            arr.Add("recName");
            arr.Add("recDetail");
            arr.Add("indexid");
            arr.Add("recvalidCode");
            return arr;
        }

        /// <summary>
        /// Nine names; positions 2 to 8 are mirrored by the AdvertisementConfig enum below.
        /// </summary>
        public static ArrayList GetAdvertisementAttribute()
        {
            ArrayList arr = new ArrayList();
            arr.Add("AdvertisemenKey");
            arr.Add("AdvertisementEnable");
            arr.Add("AdvertisementDynamicAccessUrl");
            arr.Add("AdvertisementRoot");
            arr.Add("AdvertisementDel");
            arr.Add("AdvertisementTypeDefault");
            arr.Add("AdvertisementUpLoadRoot");
            arr.Add("AdvertisementSkipURL");
            arr.Add("AdvertisementUpLoadRootUrl");
            return arr;
        }

        /// <summary>
        /// Positions in GetAdvertisementAttribute. The upload root is kept as a PSN at position 6
        /// (SYSConfig.AdvertisementUpLoadRoot); its URL is position 8.
        /// </summary>
        public enum AdvertisementConfig
        {
            AdvertisementDynamicAccessUrl = 2,
            AdvertisementRoot = 3,
            AdvertisementDel = 4,
            AdvertisementTypeDefault = 5,
            AdvertisementUpLoadRootPSN = 6,
            AdvertisementSkipURL = 7,
            AdvertisementUpLoadRootUrl = 8
        }

        /// <summary>
        /// Positions 1 to 3 back DefaultDelPage, DefaultDelImg and DefaultDelAttr.
        /// </summary>
        public static ArrayList GetFieldSettingAttribute()
        {
            ArrayList arr = new ArrayList();
            arr.Add("key");
            arr.Add("defaultdelpage");
            arr.Add("defaultdelimg");
            arr.Add("defaultdelattr");
            return arr;
        }

        /// <summary>
        /// Position 1 backs SYSConfig.CacheEnable.
        /// </summary>
        public static ArrayList GetCacheSettingAttribute()
        {
            ArrayList arr = new ArrayList();
            arr.Add("CacheSetting");
            arr.Add("CacheEnable");
            return arr;
        }

    }
}
