/*
 * Checks text formats with regular expressions; every check returns false for null.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace Qualatec.Base.Common
{
    /// <summary>
    /// 格式验证
    /// </summary>
    public static class ValidateHelper
    {
        public static bool IsEmail(string str)
        {
            // The domain needs at least one dot, so user@localhost fails.
            return str != null && Regex.IsMatch(str, @"^[\w.+-]+@[\w-]+(\.[\w-]+)+$");
        }

        /// <summary>An absolute http, https or ftp address.</summary>
        public static bool IsURL(string str)
        {
            return str != null && Regex.IsMatch(str, @"^(https?|ftp)://[^\s/$.?#][^\s]*$", RegexOptions.IgnoreCase);
        }

        /// <summary>A dotted IPv4 address.</summary>
        public static bool IsIP(string str)
        {
            IPAddress ip;
            // The pattern allows only four dotted parts; the parse then refuses parts over 255,
            // such as 300.1.1.1.
            return str != null && Regex.IsMatch(str, @"^\d{1,3}(\.\d{1,3}){3}$") && IPAddress.TryParse(str, out ip);
        }
    }
}
