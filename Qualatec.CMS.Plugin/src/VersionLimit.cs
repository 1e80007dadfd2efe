/*
 * Fixes the edition limits once per process. The static constructor reads the license file,
 * decodes it into an AuthorizationInfo and, from its SoftVersion, sets the readonly limit and
 * trial fields that other code reads. A limit of -1 means unlimited, which GetLimitNums applies
 * when a requested count must be capped. An empty license, or one whose XML fails to deserialize,
 * yields SoftVersion 0 and so the trial settings.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Qualatec.Base.Common;
using Qualatec.CMS.Common;
using Qualatec.CMS.Config;

namespace Qualatec.CMS.Plugin
{
    /// <summary>
    /// 版本限制
    /// </summary>
    public class VersionLimit
    {
        /// <summary>
        /// 当前系统版本信息
        /// </summary>
        public static readonly string VersionInfo;
        /// <summary>
        /// 版本升级请求
        /// </summary>
        public static readonly string VersionErrorInfo;
        /// <summary>
        /// 版本说明
        /// </summary>
        public static readonly string VersionLevel;
        /// <summary>
        /// 栏目限制
        /// </summary>
        public static readonly int NodeLimit;
        /// <summary>
        /// 伪静态URL
        /// </summary>
        public static readonly int PSNLimit;
        /// <summary>
        /// 信息数目
        /// </summary>
        public static readonly int ContentLimit;
        /// <summary>
        /// 是否为测试软件
        /// </summary>
        public static readonly bool IsTrial;
        /// <summary>
        /// 测试版底部链接信息
        /// </summary>
        public static readonly string TrialHtmlPowerBy;
        /// <summary>
        /// 数据模型限制
        /// </summary>
        public static readonly int ContentModelLimit;
        /// <summary>
        /// 数据模型编辑权限
        /// </summary>
        public static readonly bool ContentModelEdit;
        /// <summary>
        /// 数据模型添加权限
        /// </summary>
        public static readonly bool ContentModelAdd;
        /// <summary>
        /// 演示版
        /// </summary>
        public static readonly bool IsDemo = false;
        /// <summary>
        /// 商业信息
        /// </summary>
        public static AuthorizationInfo mAuthorizationInfo;
        
        #region 企业信息
        /// <summary>
        /// 企业名称
        /// </summary>
        public static readonly string strEnterpriseName;
        /// <summary>
        /// 企业授权开始日期
        /// </summary>
        public static readonly DateTime dtEnterpriseStartTime;
        #endregion

        static VersionLimit()
        {
            // Set first because the trial branch formats it into TrialHtmlPowerBy.
            VersionLevel = "ExampleCMS V1.1 Released ";
            mAuthorizationInfo = GetAuthorization();
            // Values outside 1..3 take the trial branch, for example 0 from an empty license, or
            // 4.
            if (mAuthorizationInfo == null || mAuthorizationInfo.SoftVersion <= 0 || mAuthorizationInfo.SoftVersion > 3)
            {
                // The trial start is the time the class is initialized, so it moves on every
                // process start.
                dtEnterpriseStartTime = DateTime.Now;
                strEnterpriseName = "试用版";
                VersionInfo = "试用版";
                NodeLimit = 5;
                PSNLimit = 1;
                ContentLimit = 1000;
                ContentModelLimit = 3;
                ContentModelEdit = false;
                ContentModelAdd = false;
                IsTrial = true;
                // Only the trial branch assigns this footer, so it stays null for licensed
                // editions.
                TrialHtmlPowerBy = string.Format(@"<div  style='width:100%; background:transparent; text-align:center'>Powered by 
                                                   <strong><a href='{0}' target='_blank'>{1}</a></strong>
                                              </div>", 
                    "http://www.vendor.example", VersionLevel);
            }
            else
            {
                strEnterpriseName = mAuthorizationInfo.EnterpriseName;
                dtEnterpriseStartTime = mAuthorizationInfo.EnterpriseLiceTime;
                // The check above leaves only 1, 2 or 3 here, so exactly one case runs.
                switch (mAuthorizationInfo.SoftVersion)
                {
                    case 1:
                        VersionInfo = "标准版";
                        NodeLimit = 60;
                        PSNLimit = 1;//伪静态
                        ContentLimit = 20000;
                        ContentModelLimit = 3;
                        ContentModelEdit = true;
                        ContentModelAdd = false;
                        IsTrial = false;
                        break;
                    case 2:
                        VersionInfo = "企业版";
                        NodeLimit = 200;
                        PSNLimit = 3;//伪静态
                        // -1 marks no limit, which GetLimitNums passes through unchanged.
                        ContentLimit = -1;
                        ContentModelLimit = -1;
                        ContentModelEdit = true;
                        ContentModelAdd = false;
                        IsTrial = false;
                        break;
                    // Only this edition sets ContentModelAdd true and leaves node and PSN counts
                    // unlimited.
                    case 3:
                        VersionInfo = "门户版";
                        NodeLimit = -1;
                        PSNLimit = -1;//伪静态
                        ContentLimit = -1;
                        ContentModelLimit = -1;
                        ContentModelEdit = true;
                        ContentModelAdd = true;
                        IsTrial = false;
                        break;
                }
            }
            // Built after both branches so it names the chosen edition, for example
            // "标准版不支持当前操作,请升级版本" for SoftVersion 1.
            VersionErrorInfo = string.Format("{0}不支持当前操作,请升级版本", VersionInfo);
        }
        /// <summary>
        /// 获取限制标签
        /// </summary>
        /// <param name="intSelect">选择内容</param>
        /// <param name="intLimit">可生成值</param>
        /// <returns></returns>
        public static int GetLimitNums(int intSelect, int intLimit)
        {
            // Traces: a limit of -1 returns the request (50 gives 50); a request of 0 returns the
            // limit (0 with 60 gives 60); otherwise the smaller value wins (100 with 60 gives 60,
            // and 10 with 60 gives 10).
            if (intLimit == -1)
                return intSelect;
            else
                if (intSelect == 0)
                    return intLimit;
            return intLimit > intSelect ? intSelect : intLimit;
        }
        /// <summary>
        /// 商业授权信息
        /// </summary>
        ///<returns>商业授权信息</returns>
        static AuthorizationInfo GetAuthorization()
        {
            // Reads the file at the site path "/license" and passes its text to the parser.
            return getEnterpriseInfo(FileUtil.ReadFile(Util.GetMapPath("/license")));
        }
        /// <summary>
        /// 解析企业授权信息
        /// </summary>
        /// <param name="strSource">授权信息</param>
        /// <returns>返回商业授权信息</returns>
        public static AuthorizationInfo getEnterpriseInfo(string strSource)
        {
            AuthorizationInfo mInfo = new AuthorizationInfo();
            // An empty source returns the new instance, whose SoftVersion 0 selects trial limits.
            if (strSource.IsEmpty()) return mInfo;
            // Decoding and the two trims below run before the try, so exceptions they raise are
            // not caught here and leave the static constructor.
            strSource = EncryptHelper.Decode(strSource, MD5.MD5Hash("ENTERPRISE_KEY_PLACEHOLDER"));
            // Drops the first 8 and last 5 characters around the XML; a decoded string shorter
            // than 13 characters makes one of the Remove calls throw ArgumentOutOfRangeException.
            strSource = strSource.Remove(0, 8);
            strSource = strSource.Remove(strSource.Length - 5);
            try
            {
                // With DtdProcessing.Prohibit, a DOCTYPE in the text makes reading throw, and the
                // empty catch then returns the default instance.
                using (StringReader sr = new StringReader(strSource))
                using (XmlReader xr = XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    XmlSerializer xmlserializer = new XmlSerializer(mInfo.GetType());
                    // If Deserialize throws, mInfo keeps the empty instance; a null result reaches
                    // the constructor's null check.
                    mInfo = xmlserializer.Deserialize(xr) as AuthorizationInfo;
                }
            }
            catch
            {

            }
            return mInfo;
        }       
    }
}
