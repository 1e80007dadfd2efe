/*
 * Handles the "content" action. It checks the tag attributes and resolves `indexid` through the
 * template variable manager. The options it recognises are copied into a separate dictionary. The
 * content record is then fetched from the data layer and stored in PageInfo under the tag's
 * `return` name, where markup such as [$rs.title] reads it. An optional `tpl` file can supply the
 * text that replaces the tag itself.
 */
using System.Collections.Generic;
using Qualatec.CMS.Plugin;
using Qualatec.Base.Common;
using Qualatec.CMS.Config;

namespace Qualatec.CMS.Template
{
    /// <summary>
    /// 获得内容
    /// </summary>
    /// <Demo>
    /// <cms  action="content" return="rs" indexid="$indexid" loopmode="-1或0或1" cache="1" returnkey="title,a.title" />
    /// 
    /// [$rs.title]
    ///   
    /// 
    /// indexid="$indexid" 栏目ID或者GUID，可以用[$var]传参，也可以直接用$var传参
    /// loopmode="-1" 选：-1 上序 0 当前内容 1下序
    /// cache="1" 是否启用缓存 1：启用 0：不启用
    /// returnkey="title,a.title" 要返回的键，当可以减少数据量而提高访问速度
    /// 
    /// </Demo>
    public partial class CMSOperateContent
    {
        /// <summary>
        /// CONTENT函数
        /// </summary>
        /// <param name="oDicDataTableParam"></param>
        /// <param name="ReplaceHtml"></param>
        /// <param name="isHaveData"></param>
        /// <returns></returns>
        public static bool ContentCMSTagOperate(Dictionary<string, string> oDictionary, ref string ReplaceHtml, ref bool isHaveData, PageInfo m_PageInfo)
        {
            try
            {
                //生成HashTable,Add返回值
                string strReturn = oDictionary["return"];
                string strTemplate = "";
                Dictionary<string, string> oDicDataTableParam = new Dictionary<string, string>();
                // An empty or missing indexid makes the method return false, which the dispatcher
                // reports as an attribute error. Values such as "$indexid" are resolved to the
                // page's variable value before use.
                if (oDictionary.ContainsKey("indexid") && !TypeHelper.IsEmpty(oDictionary["indexid"]))
                {
                    oDicDataTableParam.Add("indexid", TagVarManage.GetCMSTagVars(oDictionary["indexid"], m_PageInfo));
                }
                else
                    return false;
                if (oDictionary.ContainsKey("loopmode"))
                {
                    oDicDataTableParam.Add("loopmode", oDictionary["loopmode"]);
                }
                if (oDictionary.ContainsKey("cache"))
                {
                    oDicDataTableParam.Add("cache", oDictionary["cache"]);
                }
                if (oDictionary.ContainsKey("returnkey"))
                {
                    oDicDataTableParam.Add("returnkey", oDictionary["returnkey"]);
                }
                // The `tpl` path is resolved relative to the template's current folder, then
                // mapped to a physical path. A missing file is silently ignored and the tag text
                // stays empty.
                if (oDictionary.ContainsKey("tpl"))
                {
                    string newpath = Util.GetMapPath(IncludeTagOperate.GetFileRoot(oDictionary["tpl"], m_PageInfo.CurrentFolderOut));
                    if (FileHelper.FileExists(newpath))
                    {
                        strTemplate = IncludeTagOperate.ReadFile(newpath);
                    }
                }
                // Only a non-empty template overrides the replacement text. The record is fetched
                // and stored whether or not a template was found.
                if (strTemplate != "") ReplaceHtml = strTemplate;
                SaveCONTENTCMSdbHashtable(oDicDataTableParam, strReturn, ref isHaveData, m_PageInfo);
                return true;
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// 执行就获得,存储HashTable
        /// </summary>
        /// <param name="oDicDataTableParam"></param>
        /// <param name="strReturn"></param>
        public static void SaveCONTENTCMSdbHashtable(Dictionary<string, string> oDicDataTableParam, string strReturn, ref bool isHaveData, PageInfo m_PageInfo)
        {
            object oReturnData = new object();

            string indexid = oDicDataTableParam["indexid"];
            bool blnCache = oDicDataTableParam.ContainsKey("cache") && oDicDataTableParam["cache"] == "1";
            // Only the exact string "1" turns the flag on. The documented values "-1" and "0" both
            // give false, so this code passes just a yes/no choice to GetContent.
            bool blnloopmode = oDicDataTableParam.ContainsKey("loopmode") && oDicDataTableParam["loopmode"] == "1";
            string strReturnKey = oDicDataTableParam.ContainsKey("returnkey") ? oDicDataTableParam["returnkey"].ToString() : "";

            // The data layer receives the resolved index id, the cache switch, the loop flag and
            // the comma-separated returnkey list, which is empty when the attribute is absent.
            oReturnData = PageAccess.m_IDAL.GetContent(indexid, blnCache, blnloopmode, strReturnKey);

            TagUtil.SavemHashtable(strReturn, oReturnData, m_PageInfo);
            // A null result still gets saved under the return name, but it marks the tag as having
            // no data, so the dispatcher substitutes the not-found message.
            isHaveData = oReturnData == null ? false : true;
        }
    }
}
