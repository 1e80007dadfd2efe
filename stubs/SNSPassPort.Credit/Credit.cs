// Stands in for the SNS passport credit web service proxy (a billing-like remote service that
// can't be had here). It answers as for an unpaid client: no account, no credit, and every
// withdrawal, deposit and refund refused. Only the members that Qualatec.Base.SNSPassportCredit
// calls are here.
using System;

namespace Qualatec.Base.SNSPassPort.Credit
{
    /// <summary>The client credential sent with each request.</summary>
    public class SNSRequestCredential
    {
        public string ClientName { get; set; }
        public string ClientPassword { get; set; }
    }

    public class CreditInfo
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public decimal Point { get; set; }
    }

    public enum EnumWithdrawCreditResultElements { Success, UnknowError, NoAccountId, NoPermission, NoSufficientFund }
    public enum EnumRefundCreditResultElements { Success, UnknowError, NoPermission, AlreadyRefunded, InvalidConfirmtionId }
    public enum EnumDepositCreditResultElements { Success, UnknowError, NoAccountId, NoPermission }

    public class WithdrawCreditResult
    {
        public EnumWithdrawCreditResultElements Result { get; set; }
        public Guid ConfirmtionId { get; set; }
        public decimal WithdrawAmount { get; set; }
    }

    public class RefundCreditResponse
    {
        public EnumRefundCreditResultElements Result { get; set; }
        public decimal Amount { get; set; }
    }

    public class DepositCreditResponse
    {
        public EnumDepositCreditResultElements Result { get; set; }
        public CreditInfo AccountInfo { get; set; }
    }

    /// <summary>The credit service: knows no account.</summary>
    public class Credit
    {
        /// <summary>No account: null.</summary>
        public CreditInfo GetCreditInfo(SNSRequestCredential credential, int accountId)
        {
            return null;
        }

        /// <summary>Refused: the account does not exist; nothing is withdrawn.</summary>
        public WithdrawCreditResult CreditWithdraw(SNSRequestCredential credential, int accountId, decimal amount, string notes)
        {
            return new WithdrawCreditResult { Result = EnumWithdrawCreditResultElements.NoAccountId };
        }

        /// <summary>Refused: no withdrawal was ever confirmed, so no id is valid.</summary>
        public RefundCreditResponse CreditRefund(SNSRequestCredential credential, Guid confirmtionId, string notes)
        {
            return new RefundCreditResponse { Result = EnumRefundCreditResultElements.InvalidConfirmtionId };
        }

        /// <summary>Refused: the account does not exist; nothing is deposited.</summary>
        public DepositCreditResponse CreditDeposit(SNSRequestCredential credential, int accountId, decimal amount, string notes)
        {
            return new DepositCreditResponse { Result = EnumDepositCreditResultElements.NoAccountId };
        }

        /// <summary>No accounts, so an empty ranking.</summary>
        public CreditInfo[] GetTopUserByCredit(SNSRequestCredential credential, int topCount)
        {
            return new CreditInfo[0];
        }
    }
}
