using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Qualatec.Base.Common
{
    /// <summary>
    /// 常用工具：HTML、SQL、编码、验证码
    /// </summary>
    public static class Utils
    {
        /// <summary>Removes every HTML tag; the text between tags stays.</summary>
        public static string RemoveHtml(string content)
        {
            return content == null ? "" : Regex.Replace(content, @"<[^>]*>", "");
        }

        /// <summary>
        /// Removes what can run script: script and style blocks, tags that embed other documents
        /// or code, on... event attributes and javascript: addresses. Other markup stays.
        /// </summary>
        public static string RemoveUnsafeHtml(string content)
        {
            if (content == null) return "";
            content = Regex.Replace(content, @"<(script|style)[^>]*>[\s\S]*?</\1\s*>", "", RegexOptions.IgnoreCase);
            content = Regex.Replace(content, @"</?(script|style|iframe|frame|frameset|object|embed|applet|meta|link|base)\b[^>]*>", "", RegexOptions.IgnoreCase);
            content = Regex.Replace(content, @"\son\w+\s*=\s*(""[^""]*""|'[^']*'|[^\s>]*)", "", RegexOptions.IgnoreCase);
            return Regex.Replace(content, @"javascript\s*:", "", RegexOptions.IgnoreCase);
        }

        /// <summary>Doubles every single quote, for a value placed inside '...' in SQL text.</summary>
        public static string ChkSQL(string str)
        {
            return str == null ? "" : str.Replace("'", "''");
        }

        public static string HtmlEncode(string str)
        {
            return HttpUtility.HtmlEncode(str);
        }

        /// <summary>URL-encodes as UTF-8.</summary>
        public static string UrlEncode(string str)
        {
            return HttpUtility.UrlEncode(str, Encoding.UTF8);
        }

        private static readonly Random random = new Random();

        /// <summary>A random captcha code of length letters and digits (no look-alikes such as 0/O, 1/l).</summary>
        public static string GetRandomCode(int length)
        {
            const string chars = "23456789ABCDEFGHJKMNPQRSTUVWXYZ";
            StringBuilder code = new StringBuilder();
            lock (random)
                for (int i = 0; i < length; i++)
                    code.Append(chars[random.Next(chars.Length)]);
            return code.ToString();
        }

        /// <summary>
        /// Draws a captcha code as a JPEG image, height pixels high (about 13 pixels per
        /// character wide), with noise lines and dots.
        /// </summary>
        public static MemoryStream IdentifyImg(string code, int length, int height)
        {
            int width = length * 13 + 8;
            MemoryStream stream = new MemoryStream();
            using (Bitmap image = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(image))
            using (Font font = new Font(FontFamily.GenericSansSerif, height * 0.6f, FontStyle.Bold, GraphicsUnit.Pixel))
            {
                g.Clear(Color.White);
                lock (random)
                {
                    for (int i = 0; i < 6; i++)
                        g.DrawLine(Pens.Silver, random.Next(width), random.Next(height), random.Next(width), random.Next(height));
                    for (int i = 0; i < code.Length; i++)
                        g.DrawString(code[i].ToString(), font, Brushes.DarkBlue, 4 + i * 13, random.Next(0, Math.Max(1, height / 5)));
                    for (int i = 0; i < width * height / 20; i++)
                        image.SetPixel(random.Next(width), random.Next(height), Color.Gray);
                }
                image.Save(stream, ImageFormat.Jpeg);
            }
            return stream;
        }
    }
}
