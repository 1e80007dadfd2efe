using System;
using System.IO;
using Newtonsoft.Json;
using Qualatec.CMS.Config;

namespace Qualatec.CMS.Common
{
    /// <summary>
    /// File helpers of the CMS. DeleteFile takes a site (virtual) path; the others take physical paths.
    /// </summary>
    public class FileUtil
    {
        /// <summary>
        /// Deletes the file at a site path. With isDelPage the further pages of a paged
        /// publication go too: "a.html" then "a" + strSplit + "1.html", "a" + strSplit + "2.html", ...
        /// up to the first one missing.
        /// </summary>
        public static void DeleteFile(string strPath, bool isDelPage, string strSplit)
        {
            string strFile = Util.GetMapPath(strPath);
            DelFile(strFile);
            if (isDelPage)
            {
                string strBase = Path.Combine(Path.GetDirectoryName(strFile), Path.GetFileNameWithoutExtension(strFile)) + strSplit;
                string strExt = Path.GetExtension(strFile);
                for (int i = 1; File.Exists(strBase + i + strExt); i++)
                {
                    File.Delete(strBase + i + strExt);
                }
            }
        }

        /// <summary>
        /// Deletes a file if it is there.
        /// </summary>
        public static void DelFile(string strPhysicalPath)
        {
            if (File.Exists(strPhysicalPath))
                File.Delete(strPhysicalPath);
        }

        /// <summary>
        /// Writes the text to the file (UTF-8), creating its folder when missing.
        /// </summary>
        public static void WriteFile(string strPhysicalPath, string strContent)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(strPhysicalPath));
            File.WriteAllText(strPhysicalPath, strContent);
        }

        /// <summary>
        /// The text of the file; a file that is not there reads as "".
        /// </summary>
        public static string ReadFile(string strPhysicalPath)
        {
            if (!File.Exists(strPhysicalPath))
                return "";
            return File.ReadAllText(strPhysicalPath);
        }

        public static bool IsExist(string strPhysicalPath)
        {
            return File.Exists(strPhysicalPath);
        }

        public static bool IsExistDirectory(string strPhysicalPath)
        {
            return Directory.Exists(strPhysicalPath);
        }

        /// <summary>
        /// True when the folder exists, or when isCreate is set and it could be created.
        /// </summary>
        public static bool CheckPathAndCreate(string strPhysicalPath, bool isCreate)
        {
            if (Directory.Exists(strPhysicalPath))
                return true;
            if (!isCreate)
                return false;
            try
            {
                Directory.CreateDirectory(strPhysicalPath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Copies a file, creating the target folder when missing; false when the copy fails.
        /// </summary>
        public static bool CopyFile(string strSource, string strTarget, bool isOverWrite)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(strTarget));
                File.Copy(strSource, strTarget, isOverWrite);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Lists one folder: "dirlist" holds the sub-folder names, "filelist" holds for each file
        /// name an object with "name" and "extname" (no dot). strExtNames is a "|" list such as
        /// ".html|.htm" or "html|htm"; empty lists every file. "err" holds the reason when the
        /// folder can't be read.
        /// </summary>
        public static JavaScriptObject getJsonFileList(string strPhysicalDir, string strExtNames)
        {
            JavaScriptObject result = new JavaScriptObject();
            if (!Directory.Exists(strPhysicalDir))
            {
                result.Add("err", "目录不存在");
                return result;
            }
            string strExts = "|" + (strExtNames ?? "").Replace(".", "").ToLower() + "|";
            JavaScriptObject dirlist = new JavaScriptObject();
            JavaScriptObject filelist = new JavaScriptObject();
            try
            {
                foreach (string strDir in Directory.GetDirectories(strPhysicalDir))
                {
                    string strName = Path.GetFileName(strDir);
                    dirlist.Add(strName, strName);
                }
                foreach (string strFile in Directory.GetFiles(strPhysicalDir))
                {
                    string strExt = Path.GetExtension(strFile).TrimStart('.').ToLower();
                    if (strExts != "||" && strExts.IndexOf("|" + strExt + "|") < 0)
                        continue;
                    JavaScriptObject file = new JavaScriptObject();
                    file.Add("name", Path.GetFileName(strFile));
                    file.Add("extname", strExt);
                    filelist.Add(Path.GetFileName(strFile), file);
                }
            }
            catch (Exception ex)
            {
                result.Add("err", ex.Message);
                return result;
            }
            result.Add("dirlist", dirlist);
            result.Add("filelist", filelist);
            return result;
        }
    }
}
