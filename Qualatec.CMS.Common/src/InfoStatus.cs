using System;

namespace Qualatec.CMS.Common
{
    /// <summary>
    /// 发布类型
    /// </summary>
    public enum InfoStatus
    {
        /// <summary>
        /// 隐藏
        /// </summary>
        Hidden = 1,
        /// <summary>
        /// 删除
        /// </summary>
        Deleted = 2,
        /// <summary>
        /// 隐藏
        /// </summary>
        HiddenInList = 3,
        /// <summary>
        /// 没有通过
        /// </summary>
        NotPass = 4,
        /// <summary>
        /// 待发布
        /// </summary>
        UnAudit = 5,
        /// <summary>
        /// 未发布的正常状态
        /// </summary>
        UnPublishButNormal = 6,
        /// <summary>
        /// 发布
        /// </summary>
        Publish = 7
    }

    /// <summary>
    /// Enum AuditStatus
    /// </summary>
    public enum AuditStatus
    {
        /// <summary>
        /// UnAudited has no comment and sits next to UnAudit; the values 4 to 7 overlap those used
        /// in InfoStatus.
        /// </summary>
        UnAudited = 4,
        /// <summary>
        /// 未审核
        /// </summary>
        UnAudit = 5,
        /// <summary>
        ///已审核
        /// </summary>
        Audited = 6,
        /// <summary>
        /// 审核通过并已发布
        /// </summary>
        AuditedAndPublish = 7

    }
}
