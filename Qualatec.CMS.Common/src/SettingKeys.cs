namespace Qualatec.CMS.Common
{
    /// <summary>
    /// 系统参数(BaseParam)的键名
    /// </summary>
    public static class SettingKeys
    {
        /// <summary>
        /// 新用户默认密码
        /// </summary>
        public const string NewDefaultPwdKey = "NewDefaultPwd";
    }
}
