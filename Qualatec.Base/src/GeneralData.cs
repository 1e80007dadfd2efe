using System;

namespace Qualatec.Base
{
    /// <summary>
    /// 通用数据
    /// </summary>
    public static class GeneralData
    {
        /// <summary>
        /// The date that stands for "no date" in models and DAL code: 1900-01-01, the zero date
        /// of SQL Server's datetime (DateTime.MinValue is out of that type's range).
        /// </summary>
        public static readonly DateTime NullDateTime = new DateTime(1900, 1, 1);
    }
}
