// Stands in for Microsoft.JScript.GlobalObject of the .NET Framework's JScript library, which Mono
// does not ship: the JavaScript escape/unescape functions the pages call.
using System;
using System.Text;

namespace Microsoft.JScript
{
    public static class GlobalObject
    {
        private const string Unescaped = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789@*_+-./";

        /// <summary>JavaScript escape: "%XX" below 256, "%uXXXX" above, these 70 characters kept.</summary>
        public static string escape(string str)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in str ?? "")
            {
                if (Unescaped.IndexOf(c) >= 0) sb.Append(c);
                else if (c < 256) sb.Append('%').Append(((int)c).ToString("X2"));
                else sb.Append("%u").Append(((int)c).ToString("X4"));
            }
            return sb.ToString();
        }

        /// <summary>JavaScript unescape: "%XX" and "%uXXXX" back to characters; anything else kept.</summary>
        public static string unescape(string str)
        {
            StringBuilder sb = new StringBuilder();
            str = str ?? "";
            for (int i = 0; i < str.Length; i++)
            {
                int code;
                if (str[i] == '%' && i + 6 <= str.Length && str[i + 1] == 'u' && int.TryParse(str.Substring(i + 2, 4), System.Globalization.NumberStyles.HexNumber, null, out code))
                {
                    sb.Append((char)code); i += 5;
                }
                else if (str[i] == '%' && i + 3 <= str.Length && int.TryParse(str.Substring(i + 1, 2), System.Globalization.NumberStyles.HexNumber, null, out code))
                {
                    sb.Append((char)code); i += 2;
                }
                else sb.Append(str[i]);
            }
            return sb.ToString();
        }
    }
}
