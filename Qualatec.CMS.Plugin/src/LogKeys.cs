using System.Collections.Generic;
using Qualatec.CMS.Config;


namespace Qualatec.CMS.Plugin
{
    /// <summary>
    /// 日志键值
    /// </summary>
    public class LogKeys
    {
        /// <summary>
        /// This path is resolved once, when the class is first used. Every name and description
        /// lookup reads this file.
        /// </summary>
        static string SyslogPath = Util.GetMapPath(CMSConfig.AdminRoot + "/config/Syslog.config");

        /// <summary>
        /// 系统日志类型
        /// </summary>
        public enum SysLogType
        {
            /// <summary>
            /// 前台页面访问错误
            /// </summary>
            PageError = 1,
            /// <summary>
            /// 程序级别的错误
            /// </summary>
            BaseProgrameError = 2
        }
        /// <summary>
        /// 操作类型
        /// </summary>
        public enum OperType
        {
            /// <summary>
            /// 新增
            /// </summary>
            Insert = 1,
            /// <summary>
            /// 更新
            /// </summary>
            Update = 2,
            /// <summary>
            /// 删除
            /// </summary>
            Delete=3
        }

        /// <summary>
        /// 操作事物
        /// </summary>
        public enum OperObject
        {
            /// <summary>
            /// 系统操作
            /// </summary>
            SysOper = 1,
            /// <summary>
            /// 栏目操作
            /// </summary>
            NodeOper = 2,
            /// <summary>
            /// 信息操作
            /// </summary>
            InfoOper = 3,
            /// <summary>
            /// 模型操作
            /// </summary>
            ModelOper = 4,
            /// <summary>
            /// 模板操作
            /// </summary>
            TemplateOper = 5,
            /// <summary>
            /// 用户操作
            /// </summary>
            UserOper = 6,
            /// <summary>
            /// 系统登陆
            /// </summary>
            SysLogin = 7,
            /// <summary>
            /// 缓存操作
            /// </summary>
            CacheOper = 8,
            /// <summary>
            /// 系统管理员
            /// </summary>
            AdminOper = 9,
            /// <summary>
            /// PSN伪静态路径操作
            /// </summary>
            PSNOper = 10,
            /// <summary>
            /// 插件操作
            /// </summary>
            PluginOper = 11,
            /// <summary>内容管理</summary>
            CmsManage = 12,
            /// <summary>栏目</summary>
            Node = 13,
            /// <summary>参数</summary>
            Param = 14,
            /// <summary>用户信息管理</summary>
            UserInfoManage = 15,
            /// <summary>缓存</summary>
            Cache = 16,
            /// <summary>登录</summary>
            Login = 17,
            /// <summary>模型字段</summary>
            Model = 18,
            /// <summary>模板管理</summary>
            TemplateManage = 19,
            /// <summary>模型管理</summary>
            ModelManage = 20,
            /// <summary>内容栏目</summary>
            ContentNode = 21,
            /// <summary>PSN发布点</summary>
            CMSPSN = 22,
            /// <summary>系统参数</summary>
            SysteParam = 23,
            /// <summary>系统配置文件</summary>
            SystemFile = 24,
            /// <summary>任务</summary>
            Task = 25,
            /// <summary>内容</summary>
            ContentLog = 26,
            /// <summary>模型字段排序</summary>
            ModelField = 27,
            /// <summary>PSN管理</summary>
            PSN = 28,
            /// <summary>评论管理</summary>
            RecomManage = 29,
            /// <summary>插件</summary>
            Plugins = 30,
            /// <summary>用户管理</summary>
            UserManage = 31,
            /// <summary>系统</summary>
            System = 32,
            /// <summary>广告</summary>
            ADV = 33,
            /// <summary>广告内容</summary>
            AdsContent = 34,
            /// <summary>插件设置</summary>
            Plugin = 35
        }

        /// <summary>
        /// 操作结果
        /// </summary>
        public enum OperResult
        {
            #region 【公用结果2位】
            /// <summary>
            /// 失败
            /// </summary>
            Failed = 0,            
            /// <summary>
            /// 成功
            /// </summary>
            Success = 1,
            /// <summary>
            /// 新增提交
            /// </summary>
            AddSubmit = 11,
            /// <summary>
            /// 更新提交
            /// </summary>
            EditSubmit = 12,
            /// <summary>
            /// 删除
            /// </summary>
            DelSubmit = 13,
            /// <summary>新增</summary>
            Add = 14,
            /// <summary>编辑</summary>
            Edit = 15,
            /// <summary>删除</summary>
            Delete = 16,
            /// <summary>更新</summary>
            Update = 17,
            /// <summary>修改</summary>
            Modify = 18,
            /// <summary>更新数据</summary>
            UpData = 19,
            #endregion 公用结果

            #region 【系统操作用例2位】
            /// <summary>
            /// 增加参数分类
            /// </summary>
            AddParamType = 21,
            /// <summary>
            /// 增加参数
            /// </summary>
            AddParam = 22,
            /// <summary>登录成功</summary>
            Succeed = 23,
            /// <summary>登录失败</summary>
            FAILED = 24,
            /// <summary>删除参数</summary>
            Del = 25,
            /// <summary>保存或更新</summary>
            SaveOrUpdate = 26,
            /// <summary>插件设置</summary>
            Plugin_SetConfig = 27,
            /// <summary>关联数据</summary>
            AssociatedData = 28,
            #endregion
            
            #region 【栏目操作用例2位】
            /// <summary>
            /// 栏目移动
            /// </summary>
            NodeMove = 31,
            /// <summary>
            /// 栏目恢复
            /// </summary>
            NodeRestore = 32,
            /// <summary>
            /// 栏目物理删除
            /// </summary>
            NodeDestroy = 33,
            /// <summary>
            /// 栏目回收
            /// </summary>
            NodeRecycle = 34,

            /// <summary>
            /// 栏目排序
            /// </summary>
            NodeSort = 35,
            /// <summary>栏目编辑成功</summary>
            Edit_Success = 36,
            /// <summary>栏目新增成功</summary>
            Add_Success = 37,
            /// <summary>栏目删除</summary>
            Node_Delete = 38,
            /// <summary>栏目彻底删除</summary>
            Node_DestroyNode = 39,
            #endregion

            #region 【信息操作用例2位】
            /// <summary>
            /// 信息头条
            /// </summary>
            InfoTopval = 41,
            /// <summary>
            /// 信息推荐
            /// </summary>
            InfoEliteval = 42,
            /// <summary>
            /// 信息排序
            /// </summary>
            InfoSortval = 43,
            /// <summary>
            /// 信息剪切
            /// </summary>
            InfoCut = 44,
            /// <summary>
            /// 信息复制
            /// </summary>
            InfoCopy = 45,
            /// <summary>
            /// 信息删除
            /// </summary>
            InfoDelete = 46,
            /// <summary>
            /// 信息还原
            /// </summary>
            InfoRestore = 47,
            /// <summary>
            /// 信息物理删除
            /// </summary>
            InfoDestroy = 48,
            /// <summary>
            /// 信息回收
            /// </summary>
            InfoRecycle = 49,
            /// <summary>
            /// 生成内容页
            /// </summary>
            InfoCreateLink = 50,
            /// <summary>
            /// 生成首页
            /// </summary>
            InfoCreateIndexLink = 51,
            /// <summary>
            /// 信息更新计划
            /// </summary>
            InfoUpDatePlan = 52,
            /// <summary>内容编辑</summary>
            ContentEdited = 53,
            /// <summary>内容新增</summary>
            ContentNewAdded = 54,
            /// <summary>设置头条</summary>
            SetDocTopWeight = 55,
            /// <summary>设置推荐</summary>
            SetDocEliteWeight = 56,
            /// <summary>设置排序</summary>
            SetDocDisplayOrder = 57,
            /// <summary>剪切文档</summary>
            CutDoc = 58,
            /// <summary>复制文档</summary>
            CopyDoc = 59,
            #endregion

            #region 【内容模型操作用例2位】
            /// <summary>
            /// 内容模型新增字段
            /// </summary>
            ModelFieldAdd = 61,
            /// <summary>
            /// 内容模型字段编辑
            /// </summary>
            ModelFieldEdit=62,
            /// <summary>
            /// 内容模型字段删除
            /// </summary>
            ModelFieldDel=63,
            /// <summary>
            /// 内容模型字段存储
            /// </summary>
            ModelFieldStor=64,
            /// <summary>模型新增</summary>
            ModelAdd = 65,
            /// <summary>模型删除</summary>
            DataSourceDelete = 66,
            /// <summary>模型设置</summary>
            Set = 67,
            /// <summary>模型字段排序</summary>
            Sort = 68,
            #endregion

            #region 【栏目操作用例2位，续】
            /// <summary>栏目还原</summary>
            Node_Restore = 71,
            /// <summary>清空栏目回收站</summary>
            Node_EmptyRecycleBin = 72,
            /// <summary>栏目排序值</summary>
            Node_SetSortvalue = 73,
            #endregion

            #region 【信息操作用例2位，续】
            /// <summary>删除文档</summary>
            DeleteDoc = 81,
            /// <summary>还原文档</summary>
            DeleteDocRestore = 82,
            /// <summary>彻底删除文档</summary>
            DeleteDocDestroy = 83,
            /// <summary>清空文档回收站</summary>
            DeleteDocEmptyRecycle = 84,
            /// <summary>创建文档链接</summary>
            CreateDocLink = 85,
            /// <summary>创建栏目链接</summary>
            CreateNodeLink = 86,
            /// <summary>定时发布</summary>
            ScheduledTaskPub = 87
            #endregion

           
        }

        /// <summary>
        /// 获取所有系统日志类型
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, string> GetAllSysLogType()
        {
            // These ids must match the SysLogType enum values.
            Dictionary<int, string> oDictionary = new Dictionary<int, string>();
            oDictionary.Add(1, "页面运行错误");
            oDictionary.Add(2, "程序级别的错误");
            return oDictionary;
        }
        /// <summary>
        /// 获取所有日志类型备注信息
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, string> GetAllSysLogTypeInfo()
        {
            Dictionary<int, string> oDictionary = new Dictionary<int, string>();
            // Both types share a format with three slots: message, source and stack trace. Callers
            // fill them with string.Format.
            oDictionary.Add(1, "错误信息：{0} 错误源：{1} 堆栈信息：{2}");
            oDictionary.Add(2, "错误信息：{0} 错误源：{1} 堆栈信息：{2}");
            return oDictionary;
        }

        /// <summary>
        /// 获取指定系统日志类型
        /// </summary>
        /// <param name="key">键值 1页面运行错误 2程序级别的错误</param>
        /// <returns></returns>
        public static string GetValueSysLogType(int key)
        {
            return BaseGetValue(GetAllSysLogType(), key);
        }

        /// <summary>
        /// 获取指定系统日志类型备注信息
        /// </summary>
        /// <param name="key">键值 1页面运行错误 2程序级别的错误</param>
        /// <returns></returns>
        public static string GetValueSysLogTypeInfo(int key)
        {
            return BaseGetValue(GetAllSysLogTypeInfo(), key);
        }

        /// <summary>
        /// 获取所有操作类型
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, string> GetAllOperType()
        {
            // These ids must match the OperType enum values.
            Dictionary<int, string> oDictionary = new Dictionary<int, string>();

            oDictionary.Add(1, "新增");
            oDictionary.Add(2, "更新");
            oDictionary.Add(3, "删除");
            return oDictionary;
        }
        /// <summary>
        /// 获取指定操作类型
        /// </summary>
        /// <param name="key">1新增 2更新 3删除</param>
        /// <returns></returns>
        public static string GetValueOperType(int key)
        {
            return BaseGetValue(GetAllOperType(), key);
        }
        /// <summary>
        /// 所有操作事物
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, string> GetAllOperObject()
        {
            // Ids 1 to 11 are filled from Syslog.config, matching the OperObject enum values.
            Dictionary<int, string> oDictionary = new Dictionary<int, string>();
           
            oDictionary.Add(1, GetOperObjectKeyName(1));
            oDictionary.Add(2, GetOperObjectKeyName(2));
            oDictionary.Add(3, GetOperObjectKeyName(3));
            oDictionary.Add(4, GetOperObjectKeyName(4));
            oDictionary.Add(5, GetOperObjectKeyName(5));
            oDictionary.Add(6, GetOperObjectKeyName(6));
            oDictionary.Add(7, GetOperObjectKeyName(7));
            oDictionary.Add(8, GetOperObjectKeyName(8));
            oDictionary.Add(9, GetOperObjectKeyName(9));
            oDictionary.Add(10, GetOperObjectKeyName(10));
            oDictionary.Add(11, GetOperObjectKeyName(11));
            return oDictionary;
        }

        /// <summary>
        /// 获取操作类型和对象名称描述
        /// </summary>
        /// <param name="value">指定的操作类型或对象</param>
        /// <returns>返回操作类型或对象的名称描述</returns>
        static string GetOperObjectKeyName(int value) {
            // Looks up the name element under the item whose id attribute equals the value. For
            // example, 3 gives //OperObject/item[@id='3']/name.
            string xpath = "//OperObject/item[@id='" + value + "']/name";
            return GetConfigValue(xpath);
        }

        /// <summary>
        /// 所有操作结果
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, string> GetAllOperResult()
        {
            Dictionary<int, string> oDictionary = new Dictionary<int, string>();
            // Names are read from config for each listed id, in the order shown. Codes missing
            // from this list are not in the dictionary.
            oDictionary.Add(0, OperResultKeyName(0));
            oDictionary.Add(1, OperResultKeyName(1));
            oDictionary.Add(11, OperResultKeyName(11));
            oDictionary.Add(12, OperResultKeyName(12));
            oDictionary.Add(13, OperResultKeyName(13));
            oDictionary.Add(21, OperResultKeyName(21));
            oDictionary.Add(22, OperResultKeyName(22));
            oDictionary.Add(31, OperResultKeyName(31));
            oDictionary.Add(32, OperResultKeyName(32));
            oDictionary.Add(33, OperResultKeyName(33));
            oDictionary.Add(34, OperResultKeyName(34));
            oDictionary.Add(35, OperResultKeyName(35));
            oDictionary.Add(45, OperResultKeyName(45));
            oDictionary.Add(51, OperResultKeyName(51));
            oDictionary.Add(50, OperResultKeyName(50));
            oDictionary.Add(44, OperResultKeyName(44));
            oDictionary.Add(46, OperResultKeyName(46));
            oDictionary.Add(48, OperResultKeyName(48));
            oDictionary.Add(42, OperResultKeyName(42));
            oDictionary.Add(49, OperResultKeyName(49));
            oDictionary.Add(47, OperResultKeyName(47));
            oDictionary.Add(43, OperResultKeyName(43));
            oDictionary.Add(41, OperResultKeyName(41));
            oDictionary.Add(52, OperResultKeyName(52));
            oDictionary.Add(61, OperResultKeyName(61));
            oDictionary.Add(62, OperResultKeyName(62));
            oDictionary.Add(63, OperResultKeyName(63));
            oDictionary.Add(64, OperResultKeyName(64));
            return oDictionary;
        }

        /// <summary>
        /// 操作结果名称描述
        /// </summary>
        /// <param name="value">指定操作结果值</param>
        /// <returns>返回当前操作结果的名称描述</returns>
        static string OperResultKeyName(int value) {
            // Uses the same id-attribute lookup as GetOperObjectKeyName, but under the OperResult
            // node.
            string xpath = "//OperResult/item[@id='" + value + "']/name";
            return GetConfigValue(xpath);
        }

        /// <summary>
        /// 获取所有原事物备注
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, string> GetAllOperObjectInfo()
        {
            // Only ids 1 to 6 get descriptions, so GetValueOperObjectInfo returns "" for 7 and
            // above.
            Dictionary<int, string> oDictionary = new Dictionary<int, string>();
            oDictionary.Add(1, GetOperObjectInfoVal(1));
            oDictionary.Add(2, GetOperObjectInfoVal(2));
            oDictionary.Add(3, GetOperObjectInfoVal(3));
            oDictionary.Add(4, GetOperObjectInfoVal(4));
            oDictionary.Add(5, GetOperObjectInfoVal(5));
            oDictionary.Add(6, GetOperObjectInfoVal(6));
            return oDictionary;
        }

        /// <summary>
        /// 获取操作相关备注
        /// </summary>
        /// <param name="value">操作事物</param>
        /// <returns>返回当前对象的描述备注信息</returns>
        static string GetOperObjectInfoVal(int value) {
            string xpath = "//OperObject/item[@id='" + value + "']/description";
            return GetConfigValue(xpath);
        }

        /// <summary>
        /// 获取指定操作事物
        /// </summary>
        /// <param name="key">1系统操作 2栏目操作 3信息操作 4模型操作 5模板操作 6用户操作 7系统登陆 8缓存操作 9系统管理员 10PSN伪静态操作</param>
        /// <returns></returns>
        public static string GetValueOperObject(int key)
        {
            // Builds the whole dictionary on every call, which means one config read per id for
            // each lookup.
            return BaseGetValue(GetAllOperObject(), key);
        }

        /// <summary>
        /// 获取指定操作事物备注
        /// </summary>
        /// <param name="key">1系统操作 2栏目操作 3信息操作 4模型操作 5模板操作 6用户操作 7系统登陆 8缓存操作 9系统管理员 10PSN伪静态操作</param>
        /// <returns></returns>
        public static string GetValueOperObjectInfo(int key)
        {
            return BaseGetValue(GetAllOperObjectInfo(), key);
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="oDictionary">Dictionary对象</param>
        /// <param name="key">键Key</param>
        /// <returns></returns>
        private static string BaseGetValue(Dictionary<int, string> oDictionary, int key)
        {
            // An unknown key gives an empty string rather than an exception. Callers cannot tell a
            // missing entry from an empty configured value.
            if (oDictionary.ContainsKey(key))
            {
                return oDictionary[key];
            }
            else
                return "";
        }


        /// <summary>
        /// 配置参数
        /// </summary>
        /// <param name="xpath">指定节点路径，表达式如：@"//DALInstance/name"</param>
        /// <returns>返回指定节点键值</returns>
        static string GetConfigValue(string xpath)
        {
            // All lookups go through the one Syslog.config path fixed at type load.
            return ConfigManage.GetValueByXPath(SyslogPath, xpath);
        }

        /// <summary>
        /// 存储的DAL层的路径
        /// </summary>
        public static string DALInstance
        {
            get
            {
                string strReturn = GetConfigValue(@"//DALInstance/name");

                // Surrounding whitespace in the config value is removed so it can be used as an
                // assembly path.
                return strReturn.Trim();
            }
        }
        /// <summary>
        /// 存储的数据库连接
        /// </summary>
        public static string DBConnection
        {
            get
            {
                string strReturn = GetConfigValue(@"//DBConnection");
                // An empty DBConnection element falls back to the main CMS connection string.
                if (strReturn == "")
                {
                    strReturn = DBConfig.CMSConnection;
                }
                return strReturn.Trim();
            }
        }        
    }
}
