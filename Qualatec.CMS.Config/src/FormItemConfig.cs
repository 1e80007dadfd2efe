/*
 * Four string constants for form item kinds, each value spelled exactly as its field name.
 */
namespace Qualatec.CMS.Config
{
    /// <summary>
    /// 录入类型的表单项(FormInputType.FormItem)
    /// </summary>
    public static class FormItemConfig
    {
        public const string radio = "radio";
        public const string select = "select";
        public const string checkbox = "checkbox";
        public const string ckeditor = "ckeditor";
    }
}
