/*
 * Checks the first file posted in the current request against an optional extension list and byte
 * limit, then saves it under a folder below the site root with a generated name and reports the
 * outcome in an AttachmentInfo. CMSFieldUpLoad returns early with ErrorDescription set when a
 * check fails, so only an accepted file reaches UploadOneFile, which creates the folder and writes
 * the file.
 */
using System;
using System.Web;
using Qualatec.Base.Common;
using System.IO;
using System.Text.RegularExpressions;

namespace Qualatec.CMS.Common
{
    /// <summary>
    /// 文件上传帮助
    /// </summary>
    public class CMSUploadHelper : UploadHelper
    {
        /// <summary>
        /// 封装了文件保存和返回源文件名的操作
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static AttachmentInfo CMSFieldUpLoad(int MaxFileSize, string path, string AllowType)
        {
            HttpFileCollection files = HttpContext.Current.Request.Files;
            AttachmentInfo attachmentInfo = new AttachmentInfo();
            bool isError = false;
            //获得文件列表
            if (files.Count > 0)
            {
                string FileName = files[0].FileName;
                // The type is the lowercased text after the last '.'; a name without a dot yields
                // the whole name.
                string FileType = FileName.Substring(FileName.LastIndexOf(".") + 1).ToLower();
                string ContentType = files[0].ContentType;
                int ContentLength = files[0].ContentLength;
                //如果选择了文件类型则必須在允许上传类型范围内
                if (AllowType != "")
                {
                    // Reached only for a non-empty AllowType, so an empty list accepts any type.
                    if (FileType == "" || !IsAllowedType(FileType, AllowType))
                    {
                        attachmentInfo.ErrorDescription = "对不起，你上传的文件类型有误，允许的类型为" + AllowType;
                        isError = true;
                    }
                }
                if (MaxFileSize > 0)
                {
                    // Both values are bytes, and a zero-length file fails whenever a limit is set;
                    // if both checks fail, this message replaces the type message.
                    if (ContentLength == 0 || ContentLength > MaxFileSize)
                    {
                        attachmentInfo.ErrorDescription = "对不起，上传文件最大为" + (MaxFileSize / 1000) + "K，请重新选择上传！";
                        isError = true;
                    }
                }
                if (isError)
                {
                    return attachmentInfo;
                }
                else
                    return UploadOneFile(files[0], path);
            }
            else
            {
                attachmentInfo.ErrorDescription = "没有选择上传的文件";
                return attachmentInfo;
            }
        }

        private static bool IsAllowedType(string fileType, string allowType)
        {
            // Splitting on runs of non-alphanumerics turns "jpg|gif, png" into jpg, gif and png;
            // empty pieces are skipped and case is ignored.
            foreach (string t in Regex.Split(allowType, "[^0-9A-Za-z]+"))
            {
                if (t.Length > 0 && string.Equals(t, fileType, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 上传一个文件
        /// </summary>
        /// <param name="postedFile"></param>
        /// <param name="upLoadForder">上传到的文件夹 为空是上传到站点根目录</param>
        /// <returns></returns>
        private static AttachmentInfo UploadOneFile(System.Web.HttpPostedFile postedFile, string upLoadForder)
        {
            AttachmentInfo attachmentInfo = new AttachmentInfo();
            string SiteRootUrl = "/";
            string FileName = postedFile.FileName;
            string FileType = FileName.Substring(FileName.LastIndexOf(".") + 1).ToLower();
            string ContentType = postedFile.ContentType;
            int ContentLength = postedFile.ContentLength;
            string RealPath = "";
            if (!upLoadForder.Equals(""))
            {
                RealPath = RequestHelper.GetMapPath(SiteRootUrl + upLoadForder);
            }
            else
            {
                RealPath = RequestHelper.GetMapPath(SiteRootUrl);
            }

            // Year through millisecond are joined without padding, then the byte length and
            // extension follow, so a 5120-byte photo.JPG becomes <stamp>5120.jpg.
            string strDateDir = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + DateTime.Now.Millisecond.ToString();
            string strDateFile = strDateDir + ContentLength.ToString() + "." + FileType;
            string fileNewPath = RealPath + "/" + strDateFile;
            string URLPath = upLoadForder + "/" + strDateFile;
            try
            {
                // A failure here only sets ErrorDescription; the fields below are still filled in.
                Directory.CreateDirectory(RealPath);
                postedFile.SaveAs(fileNewPath);
            }
            catch
            {
                attachmentInfo.ErrorDescription = "上传文件过程出现故障";
            }
            // With an empty folder the URL is "//name", which is collapsed to "/name".
            attachmentInfo.FileName = (SiteRootUrl + URLPath).Replace("//", "/");
            attachmentInfo.FileSize = ContentLength;
            // Drops anything up to the last backslash, so C:\docs\a.png becomes a.png.
            attachmentInfo.Attachment = FileName.Substring(FileName.LastIndexOf('\\') + 1);
            attachmentInfo.FileType = FileType;
            return attachmentInfo;
        }
    }
}
