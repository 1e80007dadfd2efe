namespace Qualatec.CMS.Common
{
    /// <summary>
    /// html属性
    /// </summary>
    public static class HtmlAttributeKey
    {
        /// <summary>
        /// 表单属性参数
        /// </summary>
        public static string ItemParam = "param";

        /// <summary>
        /// 表单属性参数
        /// </summary>
        public static string ItemReg = "RegStr";
        
        /// <summary>
        /// 只读
        /// </summary>
        public static string TextReadOnly = "readonly";

        /// <summary>
        /// 必填
        /// </summary>
        public static string TextRequired = "required";
        /// <summary>
        /// 长度
        /// </summary>
        public static string TextValuelength = "valuelength";
        /// <summary>
        /// 验证类型
        /// </summary>
        public static string TextValuetype = "valuetype";
        /// <summary>
        /// 提示文本
        /// </summary>
        public static string TextPrompt = "prompt";

        /// <summary>
        /// textArea只读
        /// </summary>
        public static string TextAreaReadOnly = "readOnly";

        /// <summary>
        /// textArea必填
        /// </summary>
        public static string TextAreaRequired = "required";
        /// <summary>
        /// textArea提示文本
        /// </summary>
        public static string TextAreaPrompt = "prompt";
        /// <summary>
        ///  textArea长度
        /// </summary>
        public static string TextAreaValuelength = "valuelength";
        /// <summary>
        /// textArea验证类型
        /// </summary>
        public static string TextAreaValuetype = "valuetype";
        /// <summary>
        /// 单选按钮Value
        /// </summary>
        public static string RadioValue = "value";
        /// <summary>
        /// 单选按钮显示名
        /// </summary>
        public static string RadioShowName = "ShowName";
        /// <summary>
        /// 单选按钮checked
        /// </summary>
        public static string Radiochecked = "checked";
    }
}
