/*
 * Holds, as string constants, the regular-expression texts that recognise the template language.
 * These cover the opening tags for include, cms, if, op, var and loop, and whole include, cms, op,
 * loop and if elements. They also cover name="value" attributes, [$...] variable references,
 * [@name(...)] function calls, and helper patterns for operators, comments, page cuts, SQL where
 * columns and image URLs. The class only stores patterns; matching and any RegexOptions are
 * applied by the code that reads them. Named groups such as TagName, DataSet, index, var, func,
 * param, attribute, name and value are what callers read from a match, so renaming a group changes
 * their results.
 */
using System.Data;

namespace Qualatec.CMS.Template
{
    internal class RegexKeys
    {
        #region 索引
        /// <summary>
        /// 所有标签的索引
        /// </summary>
        /// <remarks>
        /// 如<[$x.y.z][@x()][...]
        /// </remarks>
        public const string m_Tags_AllIndex = "(<(?<TagName>((include)|(cms)|(if)|(op)|(var)|(loop)))\\s)" +
                                       "|(\\[\\$(((?<DataSet>(\\w)*)[.](?<index>(\\d)*)[.](?<var>(\\w)*))|((?<DataSet>(\\w)*)[.](?<var>(\\w)*))|((?<var>\\w*)))\\])" +
                                       "|([\\[][@](?<func>((\\w)|[!])+?)[(](?<param>[\\s\\S]*?)[)][\\]])";

        /// <summary>
        /// 标签名的索引，如<include
        /// </summary>
        public const string m_Tags_Index = "<(?<TagName>((include)|(cms)|(if)|(op)|(var)|(loop)))\\s";

        /// <summary>
        /// 循环体的标签名索引
        /// </summary>
        public const string m_Tags_LoopIndex = "<(?<TagName>(([\\/]loop)|(loop)))[\\s>]";


        #endregion 索引

        #region 模板标签
        /// <summary>
        /// 包含页标签
        /// </summary>
        public const string m_Tags_Include = "<include(?<attribute>[^-\\/>].*?)\\/>";

        /// <summary>
        /// 循环体标签
        /// </summary>
        public const string m_Tags_oneLoop = "<loop(?<attribute>[^>]*?)>";

        #endregion 模板标签

        #region 通用

        /// <summary>
        /// 标签属性类型:XXX="***"
        /// </summary>
        public const string m_Tags_Attribute = "(?<name>\\w*)=\"(?<value>[\\s\\S]+?)\"";

        #endregion 通用

        #region CMS标签使用的
        /// <summary>
        /// CMS标签
        /// </summary>
        public const string m_Tags_CMS = "<cms(?<attribute>([^-\\/>]).*?)\\/>";

        /// <summary>
        /// IF标签
        /// 禁止内容简单替换
        /// </summary>
        public const string m_Tags_If = @"<if(?<attributes>[^>]+?)>(?<value>[\s\S]+?)</if>";


        /// <summary>
        /// IF语句用到的标签
        /// </summary>
        public const string m_Tags_IfGramar = "(<(?<grammar>(if)|(elseif))[^t]+?test=\"(?<test>[^\"]+?)\"[\\s\\S]*?>)|(<(?<grammar>else)>)|(</(?<grammar>if)>)";

        /// <summary>
        /// Op标签
        /// </summary>
        /// <remarks>
        /// 内容简单替换
        /// </remarks>
        public const string m_Tags_Op = "<op(?<attribute>([^-\\/>]).*)\\/>";

        /// <summary>
        /// Var标签
        /// </summary>
        public const string m_Tags_Var = "<Var(?<attribute>([^>]).*)>";

        #endregion CMS标签使用的

        #region 表达式语法相关

        /// <summary>
        /// 注释标签
        /// </summary>
        public const string m_Tags_Note = "<!--[^#]+?-->";

        /// <summary>
        /// 运算类（+-*/%）语法
        /// </summary>
        public const string m_Tags_OperatorGramar = "[^\\+\\-\\*\\/\\(\\)%]*";

        /// <summary>
        /// 字符相加（.）语法
        /// </summary>
        public const string m_Tags_OperatorStringAddGramar = "[^\\.]*";

        /// <summary>
        /// 比较类（><=||&&）语法
        /// </summary>
        public const string m_Tags_OperatorCompireGramar = "[!]{0,1}[a-zA-Z.0-9_)($''\"]+";

        /// <summary>
        /// 所有类型
        /// </summary>
        public const string m_Tags_AllTypeVar = "\\[\\$(((?<DataSet>(\\w)*)[.](?<index>(\\d)*)[.](?<var>(\\w)*))|((?<DataSet>(\\w)*)[.](?<var>(\\w)*))|((?<var>\\w*)))\\]";

        /// <summary>
        /// [$var]
        /// </summary>
        public const string m_Tags_ContentVar = "\\[\\$(?<var>\\w*)\\]";

        /// <summary>
        /// [$xx.var]
        /// </summary>
        public const string m_Tags_DataSetVar = "\\[\\$(?<DataSet>(\\w)*)[.](?<var>(\\w)*)\\]";
        /// <summary>
        /// [$xx.0.var]
        /// </summary>
        public const string m_Tags_DataSetIndexVar = "\\[\\$(?<DataSet>(\\w)*)[.](?<index>(\\d)*)[.](?<var>(\\w)*)\\]";


      
        /// <summary>
        /// $var
        /// </summary>
        public const string m_Tags_ContentVarWithNoSign = "\\$(?<var>\\w*)";

        /// <summary>
        /// $xx.var
        /// </summary>
        public const string m_Tags_DataSetVarWithNoSign = "\\$(?<DataSet>(\\w)*)[.](?<var>(\\w)*)";
        /// <summary>
        /// $xx.0.var
        /// </summary>
        public const string m_Tags_DataSetIndexVarWithNoSign = "\\$(?<DataSet>(\\w)*)[.](?<index>(\\d)+?)[.](?<var>(\\w)*)";

        /// <summary>
        /// 表达式函数
        /// </summary>
        public const string m_Tags_ExpFunc = "(?<func>((\\w)|[!])+?)[(](?<param>[\\s\\S]*?)[)]";

        /// <summary>
        /// [@a(1,3)]
        /// </summary>
        public const string m_Tags_Func = "[\\[][@](?<func>((\\w)|[!])+?)[(](?<param>[\\s\\S]*?)[)][\\]]";

        /// <summary>
        /// [page:组名],用于模版换页
        /// </summary>
        public const string m_ContantPageCut = @"[[]page[\s]*:[\d\S]*[\s]*[]]";

        /// <summary>
        /// 解析SQL语句时检查where块
        /// </summary>
        public const string m_SqlWhereReg = "(?<tablename>[\\S]+)[.](?<column>[\\S]+)";

        /// <summary>
        /// 转换内容中的相对URL为绝对URL
        /// </summary>
        public const string m_ConvertURLReg = "[=][\\'|\\\"](?<filename>[/][\\S]*)[\\'|\\\"]";

        /// <summary>
        /// 转换图片的额外参数
        /// </summary>
        public const string m_ConvertURLextraReg = "[\\S]*(?<extra>[_][\\d]+[×][\\d]+)[.][\\S]*";
        #endregion 表达式语法相关
    }
}
