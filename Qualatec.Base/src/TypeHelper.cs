using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Qualatec.Base.Common
{
    /// <summary>
    /// 类型转换与判断。Every Parse returns a fallback instead of throwing on bad input.
    /// </summary>
    public static class TypeHelper
    {
        /// <summary>True for null, DBNull, or a value whose text is empty or only white space.</summary>
        public static bool IsEmpty(object obj)
        {
            return obj == null || obj is DBNull || obj.ToString().Trim().Length == 0;
        }

        /// <summary>The value as an int, or 0 when it is not an integer.</summary>
        public static int ParseInt(object obj)
        {
            return ParseInt(obj, 0);
        }

        /// <summary>The value as an int, or defaultValue when it is not an integer.</summary>
        public static int ParseInt(object obj, int defaultValue)
        {
            int result;
            return obj != null && int.TryParse(obj.ToString().Trim(), out result) ? result : defaultValue;
        }

        /// <summary>The value as a date, or GeneralData.NullDateTime when it is not one.</summary>
        public static DateTime ParseDateTime(object obj)
        {
            DateTime result;
            return obj != null && DateTime.TryParse(obj.ToString().Trim(), out result) ? result : GeneralData.NullDateTime;
        }

        /// <summary>True for an integer such as "12" or "-3".</summary>
        public static bool IsNumeric(object obj)
        {
            return obj != null && Regex.IsMatch(obj.ToString(), @"^\s*-?\d+\s*$");
        }

        /// <summary>True for "true" (any case) or "1"; otherwise false.</summary>
        public static bool ParseBool(object obj)
        {
            string s = obj == null ? "" : obj.ToString().Trim();
            return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The value as a double, or 0.</summary>
        public static double ParseDouble(object obj)
        {
            double result;
            return obj != null && double.TryParse(obj.ToString().Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        /// <summary>The value as a float, or 0.</summary>
        public static float ParseFloat(object obj)
        {
            float result;
            return obj != null && float.TryParse(obj.ToString().Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0;
        }
    }

    /// <summary>
    /// The string.IsEmpty() extension (its own class, so that TypeHelper.IsEmpty(x) stays a plain
    /// static call).
    /// </summary>
    public static class StringEmptyExtension
    {
        /// <summary>Same test as TypeHelper.IsEmpty.</summary>
        public static bool IsEmpty(this string str)
        {
            return TypeHelper.IsEmpty(str);
        }
    }
}
