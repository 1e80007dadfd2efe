namespace Qualatec.Base
{
    /// <summary>
    /// 提交（保存、删除、更新）操作的结果。
    /// The DALs, managers and pages spell the same outcome in many ways; spellings of one outcome
    /// share one value, so that a DAL's OK and a page's "case Success" agree, and every way of
    /// failing lands in a page's "case Failed".
    /// </summary>
    public enum EnumSubmitResult
    {
        /// <summary>Not decided yet (also default(EnumSubmitResult)).</summary>
        Unknown = 0,

        /// <summary>操作成功</summary>
        Success = 1,
        success = Success,
        OK = Success,
        Ok = Success,
        ok = Success,
        Yes = Success,
        SUCCEED = Success,
        OperateSuccess = Success,
        Save = Success,
        修改成功 = Success,
        删除成功 = Success,
        /// <summary>The outcome of a save that reports no failure of its own (admin_setting).</summary>
        DefaultResult = Success,

        /// <summary>操作失败 (-1, as TimeZoneDAL's doc says)</summary>
        Failed = -1,
        Fail = Failed,
        fail = Failed,
        Failure = Failed,
        Error = Failed,
        DBError = Failed,
        False = Failed,
        Lost = Failed,
        No = Failed,
    }
}
