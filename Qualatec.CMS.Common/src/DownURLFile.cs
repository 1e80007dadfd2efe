using System;
using System.IO;
using System.Net;
using Qualatec.CMS.Config;

namespace Qualatec.CMS.Common
{
    /// <summary>
    /// Reads and saves files from http addresses.
    /// </summary>
    public class DownURLFile
    {
        /// <summary>
        /// The body at the address, held in memory so that its BaseStream can be re-read;
        /// null when it can't be fetched.
        /// </summary>
        public static StreamReader ReadURLFile(string strUrl)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    return new StreamReader(new MemoryStream(client.DownloadData(strUrl)));
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The text at the address; "" when it can't be fetched.
        /// </summary>
        public static string ReadUrlFile(string strUrl)
        {
            using (StreamReader sr = ReadURLFile(strUrl))
            {
                return sr == null ? "" : sr.ReadToEnd();
            }
        }

        /// <summary>
        /// Saves the file at the address into the site folder strPath (ending with "/") as
        /// strFileName plus the address's extension, and gives its site path; null on failure.
        /// </summary>
        public static string DownLoadFile(string strUrl, string strPath, string strFileName)
        {
            try
            {
                string strFile = strPath + strFileName + GetExtension(strUrl);
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(strUrl, Util.GetMapPath(strFile));
                }
                return strFile;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// As DownLoadFile, with the watermark picture strWaterPic (a site path) drawn at oLocation.
        /// </summary>
        public static string DownLoadFile(string strUrl, string strPath, string strFileName, CMSImageHelper.WaterPicLocation oLocation, string strWaterPic)
        {
            using (StreamReader sr = ReadURLFile(strUrl))
            {
                string strFile = strPath + strFileName + GetExtension(strUrl);
                if (sr == null || !CMSImageHelper.DrawWaterImage(sr.BaseStream, Util.GetMapPath(strFile), strWaterPic, oLocation))
                    return null;
                return strFile;
            }
        }

        private static string GetExtension(string strUrl)
        {
            return Path.GetExtension(strUrl.Split('?')[0]);
        }
    }
}
