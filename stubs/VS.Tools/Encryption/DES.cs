// Stands in for the VS.Tools library's VS.Tools.Encryption.DES helper (Encode/Decode with a text key),
// used by Qualatec.CMS.UserManage for the admin password cookie. Real DES (CBC, PKCS7) from System.Security.Cryptography:
// the key and IV are the first 8 bytes of the key's UTF-8 text (zero-padded); the output is hex text.
using System;
using System.Security.Cryptography;
using System.Text;

namespace VS.Tools.Encryption
{
    public static class DES
    {
        public static string Encode(string text, string key)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            using (ICryptoTransform encryptor = Create(key).CreateEncryptor())
            {
                byte[] cipher = encryptor.TransformFinalBlock(data, 0, data.Length);
                return BitConverter.ToString(cipher).Replace("-", "");
            }
        }

        public static string Decode(string text, string key)
        {
            byte[] cipher = new byte[text.Length / 2];
            for (int i = 0; i < cipher.Length; i++)
                cipher[i] = Convert.ToByte(text.Substring(2 * i, 2), 16);
            using (ICryptoTransform decryptor = Create(key).CreateDecryptor())
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
        }

        private static DESCryptoServiceProvider Create(string key)
        {
            byte[] keyBytes = new byte[8];
            byte[] text = Encoding.UTF8.GetBytes(key);
            Array.Copy(text, keyBytes, Math.Min(text.Length, 8));
            return new DESCryptoServiceProvider { Key = keyBytes, IV = keyBytes, Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 };
        }
    }
}
