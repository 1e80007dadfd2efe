/*
 * Takes the first file posted in the current HTTP request and stores it as an image under a site
 * folder. It returns an AttachmentInfo describing the outcome. The three public upload methods
 * only choose flags and an optional single resize target, then hand everything to UploadImage.
 * UploadImage checks extension and size, builds a time-based file name, and then does a plain
 * save, a watermarked save through DrawWaterImage, resized copies, or a mix of these. Failures are
 * reported through AttachmentInfo.ErrorDescription rather than thrown, so callers must check that
 * field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Web;
using System.Xml.Serialization;
using Qualatec.Base.Common;
using System.Drawing;
using System.Drawing.Imaging;

namespace Qualatec.CMS.Common
{
    public class CMSImageHelper : ImageHelper
    {
        #region Common funtion

        /// <summary>
        /// 上传图片
        /// </summary>
        /// <param name="MaxFileSize">最大文件大小</param>
        /// <param name="path">文件保存路径</param>
        /// <param name="WaterImage">水印图片</param>
        /// <param name="AllowType">允许上传类型</param>
        /// <returns></returns>
        public static AttachmentInfo CMSImageUpLoad(int MaxFileSize, string path, string WaterImage, string AllowType, WaterPicLocation enumLoaction)
        {

            HttpFileCollection listFile = System.Web.HttpContext.Current.Request.Files;
            // Only the first posted file is handled; any further files in the request are ignored.
            if (listFile.Count > 0)
            {
                List<ImageInfo> ListImage = new List<ImageInfo>();
                // Only the empty string selects the plain save; any other value, including null,
                // is passed on as a watermark path. With isResizeImage false, UploadImage writes
                // just the original file, watermarked or not.
                if (WaterImage == "")
                    return UploadImage(MaxFileSize, AllowType, listFile[0], path, false, true, false, "", ListImage, enumLoaction);
                else
                    return UploadImage(MaxFileSize, AllowType, listFile[0], path, false, true, true, WaterImage, ListImage, enumLoaction);
            }
            else
            {
                AttachmentInfo result = new AttachmentInfo();
                result.ErrorDescription = "没有选择上传的文件";
                return result;
            }

        }
        /// <summary>
        /// 上传图片
        /// </summary>
        /// <param name="MaxFileSize">最大文件大小</param>
        /// <param name="path">文件保存路径</param>
        /// <param name="WaterImage">水印图片</param>
        /// <param name="AllowType">允许上传类型</param>
        /// <param name="intWidth">指定图片宽度</param>
        /// <param name="intHeight">指定图片高度</param>
        /// <returns></returns>
        public static AttachmentInfo CMSImageUpLoad(int MaxFileSize, string path, string WaterImage, string AllowType, int intWidth, int intHeight, WaterPicLocation enumLoaction)
        {
            HttpFileCollection listFile = System.Web.HttpContext.Current.Request.Files;
            if (listFile.Count > 0)
            {
                List<ImageInfo> ListImage = new List<ImageInfo>();
                // One resize target: the original is saved first and a copy resized to intWidth ×
                // intHeight is written beside it. The copy's path comes from GetResizeFilePath
                // with the "W×H" suffix, e.g. 200 and 150 give "200×150".
                ImageInfo myInfo = new ImageInfo();
                myInfo.Height = intHeight;
                myInfo.Width = intWidth;
                myInfo.IsAbsoluteResize = true;
                myInfo.SaveExtendName = intWidth + "×" + intHeight;
                ListImage.Add(myInfo);
                if (WaterImage == "")
                    return UploadImage(MaxFileSize, AllowType, listFile[0], path, true, false, false, "", ListImage, enumLoaction);
                else
                    return UploadImage(MaxFileSize, AllowType, listFile[0], path, true, false, true, WaterImage, ListImage, enumLoaction);

            }
            else
            {
                AttachmentInfo result = new AttachmentInfo();
                result.ErrorDescription = "没有选择上传的文件";
                return result;
            }

        }

        /// <summary>
        /// 上传图片
        /// </summary>
        /// <param name="MaxFileSize">最大文件大小</param>
        /// <param name="path">文件保存路径</param>
        /// <param name="WaterImage">水印图片</param>
        /// <param name="AllowType">允许上传类型</param>
        /// <param name="intWidth">指定图片宽度</param>
        /// <param name="intHeight">指定图片高度</param>
        /// <returns></returns>
        public static AttachmentInfo CMSImageUpLoadAutomini(int MaxFileSize, string path, string WaterImage, string AllowType, int intWidth, int intHeight, WaterPicLocation enumLoaction)
        {
            HttpFileCollection listFile = System.Web.HttpContext.Current.Request.Files;
            if (listFile.Count > 0)
            {
                List<ImageInfo> ListImage = new List<ImageInfo>();
                ImageInfo myInfo = new ImageInfo();
                myInfo.Height = intHeight;
                myInfo.Width = intWidth;
                // Same flow as the sized CMSImageUpLoad, except that with IsAbsoluteResize false
                // the copy goes through ImageHelper.ResizeImage instead of
                // ImageTools.ResizeImageAbsoluteTransparent.
                myInfo.IsAbsoluteResize = false;
                myInfo.SaveExtendName = intWidth + "×" + intHeight;
                ListImage.Add(myInfo);
                if (WaterImage == "")
                    return UploadImage(MaxFileSize, AllowType, listFile[0], path, true, false, false, "", ListImage, enumLoaction);
                else
                    return UploadImage(MaxFileSize, AllowType, listFile[0], path, true, false, true, WaterImage, ListImage, enumLoaction);

            }
            else
            {
                AttachmentInfo result = new AttachmentInfo();
                result.ErrorDescription = "没有选择上传的文件";
                return result;
            }

        }

        /// <summary>
        /// isResizeImage enables the oltImageInfo copies, isSaveResizeOnly skips writing the
        /// original, and isWaterImage routes the original through DrawWaterImage. After validation
        /// passes, FileName, FileSize, Attachment and FileType are always filled, so a non-empty
        /// ErrorDescription is the only sign of failure.
        /// </summary>
        private static AttachmentInfo UploadImage(int MaxFileSize, string AllowType, HttpPostedFile postedFile, string upLoadForder,
            bool isResizeImage, bool isSaveResizeOnly, bool isWaterImage, string WaterImage, List<ImageInfo> oltImageInfo, WaterPicLocation enumLoaction)
        {
            AttachmentInfo result = new AttachmentInfo();
            string basePath = "/";
            string fileName = postedFile.FileName;
            // Takes the text after the last dot, lower-cased. A name without a dot yields the
            // whole name (e.g. "photo" gives "photo"), and only a name ending in "." gives an
            // empty extension.
            string fileExt = fileName.Substring(fileName.LastIndexOf(".") + 1).ToLower();
            string conType = postedFile.ContentType;
            int contLen = postedFile.ContentLength;
            bool haveError = false;

            string localPath = "";
            if (!string.IsNullOrEmpty(upLoadForder))
            {
                localPath = RequestHelper.GetMapPath(basePath + upLoadForder + "/");
            }
            else
            {
                localPath = RequestHelper.GetMapPath(basePath);
            }
            // Date and time fields are joined without zero padding, and the byte length is
            // appended next. For example, a 20480-byte .jpg ends in "20480.jpg" after the time
            // digits.
            string sFileName = DateTime.Now.Year + "" + DateTime.Now.Month + "" + DateTime.Now.Day + "" + DateTime.Now.Hour + "" + DateTime.Now.Minute + "" + DateTime.Now.Second + "" + DateTime.Now.Millisecond;
            string newFileName = sFileName + contLen.ToString() + "." + fileExt;

            // svPath, under the mapped local folder, is where files are written; reNewFileName is
            // the folder-relative form reported back in result.FileName.
            string svPath = localPath + @"/" + newFileName;
            string reNewFileName = upLoadForder + "/" + newFileName;


            try
            {
                // An empty AllowType disables the type check.
                if (AllowType != "")
                {
                    if (fileExt == "" || !IsAllowedExtension(AllowType, fileExt))
                    {
                        result.ErrorDescription = "对不起，你上传的文件类型有误，允许的类型为" + AllowType;
                        haveError = true;
                    }
                }
                // A MaxFileSize of zero or less disables the size check, including the rejection
                // of empty uploads. Both checks run, so when both fail the size message replaces
                // the type message. The limit is shown with integer division by 1000, e.g. 512000
                // shows as 512K.
                if (MaxFileSize > 0)
                {
                    if (contLen == 0 || contLen > MaxFileSize)
                    {
                        result.ErrorDescription = "对不起，上传文件最大为" + (MaxFileSize / 1000) + "K，请重新选择上传！";
                        haveError = true;
                    }
                }

                // On a validation failure no file is written and the result carries only
                // ErrorDescription, with the name and size fields unset.
                if (haveError)
                {
                    return result;
                }

                // Creates the folder if it is missing; an existing folder is left as is.
                Directory.CreateDirectory(localPath);
                if (isResizeImage && oltImageInfo != null)
                {
                    if (isSaveResizeOnly)
                    {
                        // Only resized copies are written here. An entry with an empty
                        // SaveExtendName writes its copy to svPath itself, in place of the
                        // original.
                        foreach (var imageInfo in oltImageInfo)
                        {
                            string reSaveFilePath;
                            if (imageInfo.SaveExtendName.Equals(string.Empty))
                                reSaveFilePath = svPath;
                            else
                                reSaveFilePath = GetResizeFilePath(svPath, imageInfo.SaveExtendName);
                            if (imageInfo.IsAbsoluteResize)
                                ImageTools.ResizeImageAbsoluteTransparent(postedFile.InputStream, reSaveFilePath, imageInfo.Width, imageInfo.Height);
                            else
                                ImageHelper.ResizeImage(postedFile.InputStream, reSaveFilePath, imageInfo.Width, imageInfo.Height);
                        }
                    }
                    else
                    {
                        // The original is written first, then each copy. A watermark failure sets
                        // the error text, but the copies are still attempted.
                        if (isWaterImage)
                        {
                            if (!DrawWaterImage(postedFile.InputStream, svPath, WaterImage, enumLoaction))
                                result.ErrorDescription = "上传图片过程出现故障";
                        }
                        else
                        {
                            postedFile.SaveAs(svPath);
                        }
                        foreach (var imageInfo in oltImageInfo)
                        {
                            string reSaveFilePath;
                            if (imageInfo.SaveExtendName.Equals(string.Empty))
                                reSaveFilePath = svPath;
                            else
                                reSaveFilePath = GetResizeFilePath(svPath, imageInfo.SaveExtendName);
                            if (imageInfo.IsAbsoluteResize)
                                ImageTools.ResizeImageAbsoluteTransparent(postedFile.InputStream, reSaveFilePath, imageInfo.Width, imageInfo.Height);
                            else
                                ImageHelper.ResizeImage(postedFile.InputStream, reSaveFilePath, imageInfo.Width, imageInfo.Height);
                        }
                    }
                }
                else
                {
                    if (isWaterImage)
                    {
                        if (!DrawWaterImage(postedFile.InputStream, svPath, WaterImage, enumLoaction))
                            result.ErrorDescription = "上传图片过程出现故障";
                    }
                    else
                    {
                        postedFile.SaveAs(svPath);
                    }
                }
            }
            catch
            {
                // Any exception stops processing with a generic message, but the name and size
                // fields below are still filled.
                result.ErrorDescription = "上传图片过程出现故障";
            }

            // Collapses the double slash left by an empty or slash-prefixed folder, e.g. folder ""
            // gives "//name.jpg", which becomes "/name.jpg".
            result.FileName = (basePath + reNewFileName).Replace("//", "/");
            result.FileSize = contLen;
            // Keeps only the part after the last backslash, e.g. dir\a.jpg becomes a.jpg when a
            // client sends a full path.
            result.Attachment = fileName.Substring(fileName.LastIndexOf('\\') + 1);
            result.FileType = fileExt;

            return result;
        }
        private static bool IsAllowedExtension(string allowType, string fileExt)
        {
            // Splits on many separators so that lists like "*.jpg|*.png", "jpg, gif" or full-width
            // "jpg，png" all yield bare extensions. The comparison ignores case.
            string[] types = allowType.Split(new[] { '|', ',', ';', ' ', '.', '*', '/', '\t', '，', '；' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string type in types)
            {
                if (string.Equals(type.Trim(), fileExt, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        //水印图片位置  

        public enum WaterPicLocation
        {
            /// <summary>
            /// Values run from 1 to 5, and Bottom_right and center are aliases of BottomRight and
            /// BottomCenter, so they reach the same switch cases. Any other value, such as the
            /// default 0, takes the switch default, which places the mark like BottomCenter.
            /// </summary>
            TopLeft = 1,
            TopRight,
            BottomLeft,
            BottomRight,
            BottomCenter,
            Bottom_right = BottomRight,
            center = BottomCenter,
        }

        /// <summary>
        /// Re-renders the uploaded image and saves it to strSavePath, always in JPEG format
        /// whatever the file's extension. Returns true whenever the save succeeds, even when the
        /// watermark was skipped for size.
        /// </summary>
        public static bool DrawWaterImage(Stream imageStream, string strSavePath, string WaterImage, WaterPicLocation enumLoaction)
        {

            bool DrawReslut = false;
            try
            {
                Image FromImg = Image.FromStream(imageStream);
                Image WaterImg = Image.FromFile(Qualatec.CMS.Config.Util.GetMapPath(WaterImage));

                Bitmap NewImgBit = new Bitmap(FromImg, FromImg.Width, FromImg.Height);
                Graphics NewGrap = Graphics.FromImage(NewImgBit);
                //绘制水印图片  
                bool enableDraw = true;
                // The mark is drawn only if the image is wider than it and at least three times
                // its height. For example, a 100×40 mark needs a width above 100 and a height of
                // 120 or more, so a 300×100 image is saved unmarked.
                if (FromImg.Width <= WaterImg.Width || FromImg.Height <= WaterImg.Height || FromImg.Height < WaterImg.Height * 3)
                {
                    enableDraw = false;
                }

                float DrawWidthF = WaterImg.Width;
                float DrawHeightF = WaterImg.Height;
                float PointXF = FromImg.Width - WaterImg.Width;
                float PointYF = FromImg.Height - WaterImg.Height;

                if (enableDraw)
                {
                    switch (enumLoaction)
                    {
                        case WaterPicLocation.BottomCenter://底部居中  
                            // Integer arithmetic: height 400 gives 400/3*2 = 266 as the mark's top
                            // edge, and width 300 with a 100-wide mark gives x = 100. Because the
                            // height is at least three times the mark's height, the mark ends at
                            // or above the bottom edge.
                            PointYF = FromImg.Height / 3 * 2;
                            PointXF = (FromImg.Width - WaterImg.Width) / 2;
                            break;
                        case WaterPicLocation.BottomLeft://底部左侧  
                            PointYF = FromImg.Height - WaterImg.Height;
                            PointXF = 0;
                            break;
                        case WaterPicLocation.BottomRight://底部右侧  
                            PointYF = FromImg.Height - WaterImg.Height;
                            PointXF = FromImg.Width - WaterImg.Width;
                            break;
                        case WaterPicLocation.TopLeft://绘制在左上角  
                            PointYF = 0;
                            PointXF = 0;
                            break;
                        case WaterPicLocation.TopRight://绘制在右上角  
                            PointYF = 0;
                            PointXF = FromImg.Width - WaterImg.Width;
                            break;
                        default:
                            PointYF = FromImg.Height / 3 * 2;
                            PointXF = (FromImg.Width - WaterImg.Width) / 2;
                            break;
                    }

                    NewGrap.DrawImage(WaterImg, PointXF, PointYF, DrawWidthF, DrawHeightF);
                }

                // The sources can be disposed before saving because NewImgBit already holds its
                // own copy of the pixels.
                FromImg.Dispose();
                WaterImg.Dispose();

                NewImgBit.Save(strSavePath, ImageFormat.Jpeg);
                NewGrap.Dispose();
                NewImgBit.Dispose();
                DrawReslut = true;
            }
            catch
            {
                // Failures are swallowed and reported only through the false return; UploadImage
                // turns that result into an error description.
                DrawReslut = false;
            }
            return DrawReslut;
        }
        #endregion
    }
}
