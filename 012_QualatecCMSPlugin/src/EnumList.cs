namespace Qualatec.CMS.Plugin
{
    /// <summary>
    /// 枚举列表
    /// </summary>
    public class EnumList
    {    
        /// <summary>
        /// 模板类型
        /// </summary>
        public enum TemplateType
        {
            /// <summary>
            /// 栏目详细模板
            /// </summary>
            ContentPage = 1,
            /// <summary>
            /// 推荐信息模板
            /// </summary>
            RecPage = 2,
            /// <summary>
            /// 栏目页首页模板类型值
            /// </summary>
            IndexPage = 3,
            /// <summary>
            /// 搜索页
            /// </summary>
            SearchPage = 4,
            /// <summary>
            /// 自定义模板文件类型
            /// </summary>
            NormalPage = 5,
        }
    }
}
