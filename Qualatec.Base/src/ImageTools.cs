using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace Qualatec.Base.Common
{
    /// <summary>
    /// 图片缩放
    /// </summary>
    public static class ImageTools
    {
        /// <summary>
        /// Saves the image read from stream to savePath at width x height: fitted within that
        /// box when preserveAspectRatio, else stretched to it. JPEG files are written at the given
        /// quality (0-100). False when the image could not be read or written.
        /// </summary>
        public static bool ResizeImage(Stream stream, string savePath, int width, int height, bool preserveAspectRatio, int quality)
        {
            try
            {
                using (Image source = Image.FromStream(stream))
                {
                    if (preserveAspectRatio)
                    {
                        double scale = Math.Min((double)width / source.Width, (double)height / source.Height);
                        width = Math.Max(1, (int)(source.Width * scale));
                        height = Math.Max(1, (int)(source.Height * scale));
                    }
                    using (Bitmap target = new Bitmap(width, height))
                    {
                        using (Graphics g = Graphics.FromImage(target))
                        {
                            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                            g.DrawImage(source, 0, 0, width, height);
                        }
                        Save(target, savePath, quality);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Saves the image read from stream as exactly width x height: the picture fitted and
        /// centred, the space around it transparent (white in a JPEG file).
        /// </summary>
        public static void ResizeImageAbsoluteTransparent(Stream stream, string savePath, int width, int height)
        {
            using (Image source = Image.FromStream(stream))
            using (Bitmap target = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                double scale = Math.Min((double)width / source.Width, (double)height / source.Height);
                int w = (int)(source.Width * scale), h = (int)(source.Height * scale);
                using (Graphics g = Graphics.FromImage(target))
                {
                    g.Clear(FormatOf(savePath).Equals(ImageFormat.Jpeg) ? Color.White : Color.Transparent);
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.DrawImage(source, (width - w) / 2, (height - h) / 2, w, h);
                }
                Save(target, savePath, 90);
            }
        }

        private static ImageFormat FormatOf(string path)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".png": return ImageFormat.Png;
                case ".gif": return ImageFormat.Gif;
                case ".bmp": return ImageFormat.Bmp;
                default: return ImageFormat.Jpeg;
            }
        }

        private static void Save(Image image, string path, int quality)
        {
            ImageFormat format = FormatOf(path);
            if (!format.Equals(ImageFormat.Jpeg))
            {
                image.Save(path, format);
                return;
            }
            ImageCodecInfo jpeg = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
            using (EncoderParameters parameters = new EncoderParameters(1))
            {
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
                image.Save(path, jpeg, parameters);
            }
        }
    }

    /// <summary>
    /// Base of the CMS's image upload helper.
    /// </summary>
    public class ImageHelper
    {
        /// <summary>Saves a copy fitted within width x height, keeping the aspect ratio.</summary>
        public static bool ResizeImage(Stream stream, string savePath, int width, int height)
        {
            return ImageTools.ResizeImage(stream, savePath, width, height, true, 80);
        }

        /// <summary>The path of a resized copy: "a/b.jpg" with "120×90" gives "a/b_120×90.jpg".</summary>
        protected static string GetResizeFilePath(string filePath, string extendName)
        {
            int dot = filePath.LastIndexOf('.');
            return dot < 0 ? filePath + "_" + extendName : filePath.Substring(0, dot) + "_" + extendName + filePath.Substring(dot);
        }
    }

    /// <summary>
    /// Base of the CMS's file upload helper.
    /// </summary>
    public class UploadHelper
    {
    }
}
