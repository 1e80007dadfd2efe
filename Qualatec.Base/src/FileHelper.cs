using System.IO;

namespace Qualatec.Base.Common
{
    /// <summary>
    /// 文件操作
    /// </summary>
    public static class FileHelper
    {
        public static bool FileExists(string path)
        {
            return File.Exists(path);
        }

        /// <summary>Deletes the file; false when there was none.</summary>
        public static bool DeleteFile(string path)
        {
            if (!File.Exists(path)) return false;
            File.Delete(path);
            return true;
        }
    }
}
