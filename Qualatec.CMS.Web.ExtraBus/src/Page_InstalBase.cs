/*
 * Environment checks for installation. A base page answers "OK" to a probe request, and static
 * helpers report whether required assemblies are in the bin directory and whether folders, files
 * and the system temp path can be written. Each check catches its own exceptions and reports
 * failure through its return value, or for the assembly check also through the ref flag, instead
 * of throwing.
 */
using System;
using System.IO;

using System.Data.Common;
using System.Web;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;



namespace Qualatec.CMS.Web.ExtraBus
{
    public class Page_InstalBase : System.Web.UI.Page
    {
        protected override void OnInit(EventArgs e)
        {
            // A non-empty test parameter makes the page reply OK and stop, so a caller can confirm
            // the page runs without it doing anything else.
            if (!Qualatec.Base.Common.TypeHelper.IsEmpty(RequestHelper.RequestString("test")))
            {
                Response.Write("OK");
                Response.End();
            }

            base.OnInit(e);
        }

        /// <summary>
        /// Returns one HTML list item per missing assembly, or an empty string when all exist. The
        /// error flag is only ever set to true here and never cleared, so a caller can pass one
        /// flag through several checks.
        /// </summary>
        public static string IISSystemBINCheck(ref bool error)
        {
            string binpath = System.Web.HttpRuntime.BinDirectory;
            string result = "";
            try
            {
                string[] files = {
                                  "Qualatec.CMS.Web.UI.dll",
                                  "Qualatec.CMS.Web.ExtraBus.dll",
                                  "Qualatec.CMS.Web.dll",
                                  "Qualatec.CMS.UserManage.dll",
                                  "Qualatec.CMS.Template.dll",
                                  "Qualatec.CMS.Publish.dll",
                                  "Qualatec.CMS.Model.dll",
                                  "Qualatec.CMS.DALSQLServer.dll",
                                  "Qualatec.CMS.Controls.dll",
                                  "Qualatec.CMS.Common.dll",
                                  "Qualatec.CMS.Business.dll",
                                  "Qualatec.Base.Control.dll",
                                  "VS.Tools.dll","Newtonsoft.Json.dll",
                                  "Microsoft.Practices.EnterpriseLibrary.Data.dll",
                                  "Microsoft.Practices.EnterpriseLibrary.Caching.dll",
                                  "CKFinder.dll"
                              };
                bool blnexists = false;
                System.Collections.ArrayList ListExists = new System.Collections.ArrayList();
                foreach (string filename in files)
                {
                    if (!File.Exists(binpath + filename))
                    {
                        blnexists = true;
                        error = true;
                        ListExists.Add(filename);
                    }
                }
                if (blnexists)
                {
                    foreach (string filename in ListExists)
                    {
                        result += "<li><cite><img src=\"images/error.gif\" alt=\"失败\"/></cite><a href='#'>" + filename + " 文件放置不正确</a><p>请将所有的dll文件复制到目录 " + binpath + " 中.</p></li>";
                    }
                }
             }catch
            {
              // Any exception while probing adds one generic item asking for all assemblies to be
              // copied to the bin path, and marks the check as failed.
              result+="<li><cite><img src=\"images/error.gif\" alt=\"失败\"/></cite><a href='#'>请将所有的dll文件复制到目录 " + binpath + " 中.</a></li>";
             error = true;
            }
            return result;
        }

        /// <summary>
        /// Probes write access to a virtual folder by creating a.txt in it and deleting it again.
        /// FileMode.Create truncates any a.txt already there. Any exception, such as denied access,
        /// returns false.
        /// </summary>
        public static bool SystemFolderCheck(string foldername)
        {
            string exdir = System.Web.HttpContext.Current.Server.MapPath(foldername);
            try
            {
                //create a file in the folder
                using (System.IO.FileStream fileStream = new FileStream(exdir + "\\a.txt", FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    fileStream.Close();
                }
                if (File.Exists(exdir + "\\a.txt"))
                {
                    File.Delete(exdir + "\\a.txt");
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }


        }
        public static bool SystemFileCheck(string filename)
        {

            filename = System.Web.HttpContext.Current.Server.MapPath(filename);
            try
            {
                // A missing file fails the check, except for names containing Temp.config, which
                // are deleted rather than tested. File.Delete does not throw for an absent file in
                // an existing folder, so that branch returns true either way.
                if (filename.IndexOf("Temp.config") == -1 && !File.Exists(filename))
                    return false;
                if (filename.IndexOf("Temp.config") != -1)
                {
                    File.Delete(filename);
                    return true;
                }

                //if file read only change
                StreamReader sr = new StreamReader(filename);
                string content = sr.ReadToEnd();
                sr.Close();

                //write file to site
                content += " ";
                StreamWriter sw = new StreamWriter(filename, false);
                sw.Write(content);
                sw.Close();
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Checks the process temp path by writing the current time to a new GUID-named file there
        /// and reading its first line back. A failure at either step returns false.
        /// </summary>
        public static bool TempTest()
        {
            string guid = Guid.NewGuid().ToString();
            string filepath = Path.GetTempPath();
            string filename = filepath + guid;
            try
            {


                using (StreamWriter sw = new StreamWriter(filename))
                {
                    sw.WriteLine(DateTime.Now);
                }

                using (StreamReader sr = new StreamReader(filename))
                {
                    sr.ReadLine();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
