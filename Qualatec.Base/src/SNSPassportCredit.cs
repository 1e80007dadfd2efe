/*
 * Wraps the SNSPassPort Credit SOAP service. Each public method creates a new service proxy,
 * attaches the credential from GetSNSRequestCredential, makes one remote call, and copies the
 * service's returned types into this program's own SNS* types. Balance lookup, deposit and the
 * leaderboard copy UserId, UserName and Point into SNSCreditInfo. Withdraw, refund and deposit
 * translate the service's result enum into a matching local enum, one case per value. The class
 * keeps no fields, so calls are independent and may come in any order.
 */
using System;
using System.Collections.Generic;
using Qualatec.Base.SNSPassPort.Credit;

namespace Qualatec.Base
{
    /// <summary>
    /// 查询SNS点数类
    /// </summary>
    public class SNSPassportCredit
    {
        /// <summary>
        /// 获取认证信息
        /// </summary>
        /// <returns></returns>
        public static SNSRequestCredential GetSNSRequestCredential()
        {
            //如果客户端未初始化
            if (!SNSPassportHelper.IsClientInited)
                return null;
            else
                return new SNSRequestCredential() { ClientName = SNSPassportClientManage.ClientName, ClientPassword = SNSPassportClientManage.ClientPassword };
        }

        /// <summary>
        /// 根据账户查询点数
        /// </summary>
        public static SNSCreditInfo GetCreditByAccountId(int accountId)
        {
            // The credential is null when SNSPassportHelper reports the client as not yet
            // initialised, and it is passed to the service as is.
            SNSPassPort.Credit.Credit webs = new SNSPassPort.Credit.Credit();
            SNSRequestCredential requestCredit = SNSPassportCredit.GetSNSRequestCredential();

            //初始化SNS返回信息
            SNSCreditInfo snsCreditInfo = new SNSCreditInfo();
            // When the service returns null, the caller still gets a new SNSCreditInfo whose
            // fields are left as constructed, so this method does not return null on a missing
            // account.
            CreditInfo creditInfo = webs.GetCreditInfo(requestCredit, accountId);
            if (creditInfo != null)
            {
                snsCreditInfo.UserId = creditInfo.UserId;
                snsCreditInfo.UserName = creditInfo.UserName;
                snsCreditInfo.Point = creditInfo.Point;
            }
            return snsCreditInfo;
        }

        /// <summary>
        /// 根据账户查询点数
        /// </summary>
        public static decimal GetAccountCredit(int accountId)
        {
            // Fallback value that is returned unchanged when no info object comes back.
            decimal intPoint = 0;
            
            // GetCreditByAccountId hands back an object even for an account the service did not
            // find, so that case yields the empty object's Point rather than this method's 0.
            SNSCreditInfo snsCreditInfo = GetCreditByAccountId(accountId);
            if (snsCreditInfo != null)
            {
                intPoint = snsCreditInfo.Point;
            }

            return intPoint;
        }


        /// <summary>
        /// 扣款
        /// </summary>
        /// <returns></returns>
        public static SNSWithdrawCreditResultInfo Withdraw(
           int accountId, //扣款帐号ID
           decimal amount, //扣款金额
           string notes //扣款纪录备注
            )
        {
            // Same pattern as the lookup: a fresh proxy, with a credential that may be null.
            SNSPassPort.Credit.Credit withdrawService = new SNSPassPort.Credit.Credit();
            SNSRequestCredential requestCredit = SNSPassportCredit.GetSNSRequestCredential();
                    

            //提交的SOAP返回结果
            WithdrawCreditResult withdrawCreditResult = withdrawService.CreditWithdraw(requestCredit, accountId, amount, notes);
            //转换成自用的信息
            SNSWithdrawCreditResultInfo snsWithdrawCreditResultInfo = new SNSWithdrawCreditResultInfo();

            // ConfirmtionId and WithdrawAmount are copied before Result is examined, so on a
            // failed withdrawal they hold whatever the service sent.
            snsWithdrawCreditResultInfo.ConfirmtionId = withdrawCreditResult.ConfirmtionId;
            snsWithdrawCreditResultInfo.WithdrawAmount = withdrawCreditResult.WithdrawAmount;

            // Values are translated name for name. For example, a service NoSufficientFund becomes
            // EnumSNSWithdrawCreditResult.NoSufficientFund. A service value with no case here
            // leaves Result as the new SNSWithdrawCreditResultInfo set it.
            switch (withdrawCreditResult.Result)
            { 
                case EnumWithdrawCreditResultElements.NoAccountId:
                    snsWithdrawCreditResultInfo.Result = EnumSNSWithdrawCreditResult.NoAccountId; break;
                case EnumWithdrawCreditResultElements.NoPermission:
                    snsWithdrawCreditResultInfo.Result = EnumSNSWithdrawCreditResult.NoPermission; break;
                case EnumWithdrawCreditResultElements.NoSufficientFund:
                    snsWithdrawCreditResultInfo.Result = EnumSNSWithdrawCreditResult.NoSufficientFund; break;
                case EnumWithdrawCreditResultElements.Success:
                    snsWithdrawCreditResultInfo.Result = EnumSNSWithdrawCreditResult.Success; break;
                case EnumWithdrawCreditResultElements.UnknowError:
                    snsWithdrawCreditResultInfo.Result = EnumSNSWithdrawCreditResult.UnknowError; break;
            }
            return snsWithdrawCreditResultInfo;
        }

        /// <summary>
        /// 退款
        /// </summary>
        /// <returns></returns>
        public static SNSRefundCreditResultInfo Refund(Guid guid, string notes)
        {
            // Refund names the earlier transaction by guid, not by account ID, so no account
            // number is sent.
            SNSPassPort.Credit.Credit refundService = new SNSPassPort.Credit.Credit();
            SNSRequestCredential requestCredit = SNSPassportCredit.GetSNSRequestCredential();          

            //提交的SOAP返回结果
            RefundCreditResponse refundResult = refundService.CreditRefund(requestCredit, guid, notes);
            //将Credit的系统对象转换为自用的类
            SNSRefundCreditResultInfo snsCreditRefundResultInfo = new SNSRefundCreditResultInfo();

            // Amount is copied for every outcome, including AlreadyRefunded and
            // InvalidConfirmtionId.
            snsCreditRefundResultInfo.Amount = refundResult.Amount;
                       
            // There are five cases, mapped by name. Any other service value leaves Result as
            // constructed.
            switch (refundResult.Result)
            { 
                case EnumRefundCreditResultElements.AlreadyRefunded:
                    snsCreditRefundResultInfo.Result = EnumSNSRefundCreditResult.AlreadyRefunded; break;
                case EnumRefundCreditResultElements.InvalidConfirmtionId:
                    snsCreditRefundResultInfo.Result = EnumSNSRefundCreditResult.InvalidConfirmtionId; break;
                case EnumRefundCreditResultElements.NoPermission:
                    snsCreditRefundResultInfo.Result = EnumSNSRefundCreditResult.NoPermission; break;
                case EnumRefundCreditResultElements.Success:
                    snsCreditRefundResultInfo.Result = EnumSNSRefundCreditResult.Success; break;
                case EnumRefundCreditResultElements.UnknowError:
                    snsCreditRefundResultInfo.Result = EnumSNSRefundCreditResult.UnknowError; break;
            }
            return snsCreditRefundResultInfo;
        }

        /// <summary>
        /// 储值
        /// </summary>
        /// <param name="intAccountId"></param>
        /// <param name="intAmount"></param>
        /// <param name="strNotes"></param>
        /// <returns></returns>
        public static SNSDepositCreditResultInfo Deposit(int intAccountId, decimal intAmount, string strNotes)
        {
            // Deposit sends the account ID, the amount and the notes in a single call, with the
            // same possibly-null credential.
            SNSPassPort.Credit.Credit depositCreditService = new SNSPassPort.Credit.Credit();
            SNSRequestCredential requestCredit = SNSPassportCredit.GetSNSRequestCredential();
            //提交的SOAP返回结果
            DepositCreditResponse creditRefoundResult = depositCreditService.CreditDeposit(requestCredit, intAccountId, intAmount, strNotes);
            //将Credit的系统对象转换为自用的类
            SNSDepositCreditResultInfo snsCreditDepositResultInfo = new SNSDepositCreditResultInfo();
            // AccountInfo is filled only when the service returns account details. Otherwise it
            // stays as the new SNSDepositCreditResultInfo set it.
            if (creditRefoundResult.AccountInfo != null)
            {
                SNSCreditInfo snsCreditInfo = new SNSCreditInfo();
                // The Point copied here is the account's balance as returned by the service with
                // the deposit response.
                snsCreditInfo.Point = creditRefoundResult.AccountInfo.Point;
                snsCreditInfo.UserId = creditRefoundResult.AccountInfo.UserId;
                snsCreditInfo.UserName = creditRefoundResult.AccountInfo.UserName;
                snsCreditDepositResultInfo.AccountInfo = snsCreditInfo;
            }
            
            // Unlike withdraw, there is no NoSufficientFund case, since a deposit has four
            // possible service outcomes here.
            switch (creditRefoundResult.Result)
            { 
                case EnumDepositCreditResultElements.NoAccountId:
                    snsCreditDepositResultInfo.Result = EnumSNSDepositCreditResult.NoAccountId; break;
                case EnumDepositCreditResultElements.NoPermission:
                    snsCreditDepositResultInfo.Result = EnumSNSDepositCreditResult.NoPermission; break;
                case EnumDepositCreditResultElements.Success:
                    snsCreditDepositResultInfo.Result = EnumSNSDepositCreditResult.Success; break;
                case EnumDepositCreditResultElements.UnknowError:
                    snsCreditDepositResultInfo.Result = EnumSNSDepositCreditResult.UnknowError; break;
            }
            return snsCreditDepositResultInfo;
        }


        /// <summary>
        /// 获取点数排行榜
        /// </summary>
        /// <param name="topcount"></param>
        /// <returns></returns>
        public static List<SNSCreditInfo> GetTopUsersByCredit(int topcount)
        {
            SNSPassPort.Credit.Credit service = new SNSPassPort.Credit.Credit();
            // The credential is fetched on each call, so it follows the current client settings.
            SNSRequestCredential requestCredit = SNSPassportCredit.GetSNSRequestCredential();

            //提交的SOAP返回结果
            List<SNSCreditInfo> listCredit = new List<SNSCreditInfo>();
            // The variable is reused, but each loop pass assigns a new object, so list entries
            // never share an instance.
            SNSCreditInfo snsCreditInfo = null;
            // topcount is passed through unchecked. The list keeps the service's order, and an
            // empty array yields an empty list.
            CreditInfo[] creditInfo = service.GetTopUserByCredit(requestCredit, topcount);
            foreach (CreditInfo ci in creditInfo)
            {
                snsCreditInfo = new SNSCreditInfo();
                snsCreditInfo.UserId = ci.UserId;
                snsCreditInfo.UserName = ci.UserName;
                snsCreditInfo.Point = ci.Point;
                // Each entry carries the same three fields as GetCreditByAccountId copies, so
                // callers can treat both results alike.
                listCredit.Add(snsCreditInfo);
            }
            return listCredit;
        }
       
    }
    

}
