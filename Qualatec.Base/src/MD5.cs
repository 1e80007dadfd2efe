using System.Text;

namespace Qualatec.Base.Common
{
    /// <summary>
    /// MD5 digests of UTF-8 text.
    /// </summary>
    public static class MD5
    {
        /// <summary>
        /// The digest as 32 lowercase hex digits: the form of the admin passwords stored in
        /// LogPWD and compared with "==" at login (the same text as PostgreSQL's md5()).
        /// </summary>
        public static string MD5Normal(string str)
        {
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                StringBuilder hex = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(str ?? "")))
                    hex.Append(b.ToString("x2"));
                return hex.ToString();
            }
        }

        /// <summary>The digest as 32 uppercase hex digits.</summary>
        public static string MD5Hash(string str)
        {
            return MD5Normal(str).ToUpperInvariant();
        }
    }
}
