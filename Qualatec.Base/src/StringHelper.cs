using System;

namespace Qualatec.Base.Common
{
    /// <summary>
    /// 字符串处理
    /// </summary>
    public static class StringHelper
    {
        /// <summary>Drops the last character (the trailing comma of a built list); "" stays "".</summary>
        public static string ClearLastChar(string str)
        {
            return string.IsNullOrEmpty(str) ? str : str.Substring(0, str.Length - 1);
        }

        /// <summary>Removes trailing white space.</summary>
        public static string RTrim(string str)
        {
            return str == null ? "" : str.TrimEnd();
        }

        /// <summary>The part of str from startIndex, at most length characters long.</summary>
        public static string CutString(string str, int startIndex, int length)
        {
            if (str == null || startIndex >= str.Length) return "";
            return str.Substring(startIndex, Math.Min(length, str.Length - startIndex));
        }

        public static string[] SplitString(string str, string separator)
        {
            return (str ?? "").Split(new[] { separator }, StringSplitOptions.None);
        }

        /// <summary>
        /// Cuts str to at most byteLength bytes, counting an ASCII character as one byte and any
        /// other (a CJK character) as two.
        /// </summary>
        public static string CutStringWithByte(string str, int byteLength)
        {
            return CutStringWithByte(str, byteLength, "");
        }

        /// <summary>As CutStringWithByte(str, byteLength), adding tail when something was cut.</summary>
        public static string CutStringWithByte(string str, int byteLength, string tail)
        {
            if (str == null) return "";
            int bytes = 0;
            for (int i = 0; i < str.Length; i++)
            {
                bytes += str[i] > 127 ? 2 : 1;
                if (bytes > byteLength)
                    return str.Substring(0, i) + tail;
            }
            return str;
        }
    }
}
