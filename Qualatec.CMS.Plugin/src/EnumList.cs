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
            // Names the publisher (Qualatec.CMS.Publish), the tag engine (Qualatec.CMS.Template) and the template
            // functions (Qualatec.CMS.TemplateFunc)
            // use for the same five page types.
            /// <summary>内容页</summary>
            PageDetail_3 = ContentPage,
            acPage = ContentPage,
            列表 = ContentPage,
            /// <summary>推荐(评论)页</summary>
            PageRecomment_2 = RecPage,
            eePage = RecPage,
            ChoiceContent = RecPage,
            RecPageList = RecPage,
            Inquiry = RecPage,
            /// <summary>栏目列表页及附加页</summary>
            PageAutoList_5 = IndexPage,
            dePage = IndexPage,
            PageList = IndexPage,
            ListPage = IndexPage,
            View = IndexPage,
            /// <summary>搜索页</summary>
            PageSearch_4 = SearchPage,
            fePage = SearchPage,
            SearchContent = SearchPage,
            Search = SearchPage,
            /// <summary>提示页等自定义模板页</summary>
            PagePrompt_5 = NormalPage,
            gePage = NormalPage,
        }
    }
}
