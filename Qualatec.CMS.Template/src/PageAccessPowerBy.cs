/*
 * Applies the trial marker to a render result: when VersionLimit.IsTrial holds, the trial HTML
 * from VersionLimit is inserted before </body>. StringBuilder results come back as strings, an
 * ArrayList is handled element by element in place, and empty or null text becomes null.
 */
using System;
using System.Text;
using Qualatec.CMS.Plugin;

namespace Qualatec.CMS.Template
{
    /// <summary>
    /// 添加版权类,试用信息
    /// </summary>
    internal class PageAccessPowerBy
    {
        /// <summary>
        /// 试用版添加版权标记
        /// </summary>
        /// <param name="oOBJ"></param>
        /// <param name="oCurrentPageInfo"></param>
        /// <returns></returns>
        public static object TrialVersionAdd(object oOBJ, PageInfo oCurrentPageInfo)
        {
            //处理试用版本logo
            if (oOBJ is StringBuilder) 
            {
                StringBuilder tempSB = oOBJ as StringBuilder;
                if (Qualatec.CMS.Plugin.VersionLimit.IsTrial && tempSB !=null)
                {
                    // Replace touches every </body>, not only the last one; each one gets the
                    // marker, a line break and the closing tag again.
                    tempSB.Replace("</body>", Qualatec.CMS.Plugin.VersionLimit.TrialHtmlPowerBy + "\r\n" +
                        "                                        </body>\r\n" +
                        "                                        ");
                }
                // An empty buffer maps to null, matching what the list-style handlers return on
                // failure.
                if (tempSB == null || tempSB.Length == 0) return null;
                return tempSB.ToString();
            }
            else if (oOBJ is string)
            {
                string tempSb = oOBJ as string;
                if (Qualatec.CMS.Plugin.VersionLimit.IsTrial && tempSb != null)
                {
                    tempSb = tempSb.Replace("</body>", Qualatec.CMS.Plugin.VersionLimit.TrialHtmlPowerBy + "\r\n" +
                        "                                        </body>\r\n" +
                        "                                        ");
                }
                if (tempSb == null || tempSb.Length == 0) return null;
                return tempSb.ToString();
            }
            else if (oOBJ is System.Collections.ArrayList)
            { 
                System.Collections.ArrayList arrList=oOBJ as System.Collections.ArrayList;

                for (int i = 0; i < arrList.Count; i++)
                {
                    // Recursion handles nested lists and mixed string or StringBuilder items
                    // alike, and each result overwrites its item in the same list.
                    arrList[i] = TrialVersionAdd(arrList[i], oCurrentPageInfo);
                }
                return arrList;
            }
            // Any other type, including null, is returned untouched.
            return oOBJ;
        }
    }
}
