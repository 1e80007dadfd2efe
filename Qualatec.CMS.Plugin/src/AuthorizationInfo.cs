/*
 * Carries the license details that VersionLimit builds with XmlSerializer from the decoded license
 * text, so the public type, parameterless constructor and read-write properties are what let the
 * serializer fill it.
 */
using System;

namespace Qualatec.CMS.Plugin
{
    /// <summary>
    /// 商业环境信息
    /// </summary>
    [Serializable]
    public class AuthorizationInfo
    {
        string _EnterpriseName;
        /// <summary>
        /// 企业名称
        /// </summary>
        public string EnterpriseName
        {
            get { return _EnterpriseName; }
            set { _EnterpriseName = value; }
        }
        string _EnterpriseLiceNum;
        /// <summary>
        /// 企业授权号
        /// </summary>
        public string EnterpriseLiceNum
        {
            get { return _EnterpriseLiceNum; }
            set { _EnterpriseLiceNum = value; }
        }
        DateTime _EnterpriseLiceTime;
        /// <summary>
        /// 企业授权开始时间
        /// </summary>
        public DateTime EnterpriseLiceTime
        {
            get { return _EnterpriseLiceTime; }
            set { _EnterpriseLiceTime = value; }
        }
        /// <summary>
        /// Read by VersionLimit's static constructor: only 1, 2 and 3 select licensed limits, while
        /// 0 (which a new or unparsed instance keeps) and any other value fall back to trial
        /// settings.
        /// </summary>
        int _softVersion;
        /// <summary>
        /// 企业授权方式 0盗版 1标准版 2企业版 3门户版
        /// </summary>
        public int SoftVersion
        {
            get { return _softVersion; }
            set { _softVersion = value; }
        }
    }
}
