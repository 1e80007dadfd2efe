using System;

namespace Qualatec.Base
{
    /// <summary>
    /// State of the SNS passport client that SNSPassportCredit signs its requests with.
    /// </summary>
    public static class SNSPassportHelper
    {
        /// <summary>True once a client name has been set in SNSPassportClientManage.</summary>
        public static bool IsClientInited
        {
            get { return !string.IsNullOrEmpty(SNSPassportClientManage.ClientName); }
        }
    }

    /// <summary>
    /// The SNS passport client's name and password; nothing in the CMS sets them.
    /// </summary>
    public static class SNSPassportClientManage
    {
        public static string ClientName { get; set; }
        public static string ClientPassword { get; set; }
    }

    /// <summary>点数账户信息</summary>
    [Serializable]
    public class SNSCreditInfo
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public decimal Point { get; set; }
    }

    /// <summary>扣款结果 (an unmapped reply keeps the default, UnknowError)</summary>
    public enum EnumSNSWithdrawCreditResult { UnknowError, Success, NoAccountId, NoPermission, NoSufficientFund }

    /// <summary>退款结果</summary>
    public enum EnumSNSRefundCreditResult { UnknowError, Success, NoPermission, AlreadyRefunded, InvalidConfirmtionId }

    /// <summary>储值结果</summary>
    public enum EnumSNSDepositCreditResult { UnknowError, Success, NoAccountId, NoPermission }

    /// <summary>扣款结果信息</summary>
    public class SNSWithdrawCreditResultInfo
    {
        public EnumSNSWithdrawCreditResult Result { get; set; }
        /// <summary>The id a later Refund takes.</summary>
        public Guid ConfirmtionId { get; set; }
        public decimal WithdrawAmount { get; set; }
    }

    /// <summary>退款结果信息</summary>
    public class SNSRefundCreditResultInfo
    {
        public EnumSNSRefundCreditResult Result { get; set; }
        public decimal Amount { get; set; }
    }

    /// <summary>储值结果信息</summary>
    public class SNSDepositCreditResultInfo
    {
        public EnumSNSDepositCreditResult Result { get; set; }
        public SNSCreditInfo AccountInfo { get; set; }
    }
}
