/*
 * Turns a node-list tag's attribute dictionary into a stored query result. NodelistCMSTagOperate
 * checks the required attributes: "type", and either "nodeguid" or "nodeid". It resolves variables
 * in some of them and may load a sub-template file that replaces ReplaceHtml. It then hands a
 * normalized dictionary to SaveNodelistCMSdbHashtable. That method picks a data-access query by
 * type and saves the resulting table in the page's table store under the tag's "return" value, so
 * later [$name.index.field] references can read it. isHaveData tells the caller whether any rows
 * came back.
 */
using System.Collections.Generic;
using System.Data;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;

namespace Qualatec.CMS.Template
{
    /// <summary>
    /// 自定义标签API
    /// </summary>
    public class CMSOperateNODELIST
    {





        public static bool NodelistCMSTagOperate(Dictionary<string,string> oDictionary,ref string ReplaceHtml,ref bool isHaveData ,PageInfo m_PageInfo)
        {
            // The "return" attribute is a precondition, because the Dictionary indexer throws
            // KeyNotFoundException when the key is absent. Its value becomes the key the result
            // table is stored under.
            string retrunKeyValue = oDictionary["return"]; string strsubTemplate="";
            Dictionary<string, string> oCMStagAttributeList = new Dictionary<string, string>();

            // A missing or empty type ends the method with false before ReplaceHtml or isHaveData
            // are touched.
            if (oDictionary.ContainsKey("type") && !TypeHelper.IsEmpty(oDictionary["type"]))
            {
                // Type goes through GetCMSTagVars, so a comma-separated item holding a {$...} or
                // [$...] reference is replaced by its resolved value.
                oCMStagAttributeList.Add("type",TagVarManage.GetCMSTagVars(oDictionary["type"], m_PageInfo));
            }
            else return false;

            string strTempValue = "";
            // nodeguid wins over nodeid when both are given. SaveNodelistCMSdbHashtable later
            // treats the mere presence of the "nodeguid" key as the GUID flag, so the two keys
            // must never both be added.
            if (oDictionary.ContainsKey("nodeguid") && !TypeHelper.IsEmpty(oDictionary["nodeguid"]))
            {
                oCMStagAttributeList.Add("nodeguid", oDictionary["nodeguid"]);
            }
            else if(oDictionary.ContainsKey("nodeid"))
            {
                strTempValue = oDictionary["nodeid"];
                // A present but empty nodeid means the current page's node. For example, nodeid=""
                // becomes NodeIdOut.ToString(), while nodeid="{$pid}" is resolved as a variable.
                if (strTempValue == "")
                    oCMStagAttributeList.Add("nodeid", m_PageInfo.NodeIdOut.ToString());
                else
                    oCMStagAttributeList.Add("nodeid", TagVarManage.GetCMSTagVars(strTempValue, m_PageInfo));
            }
            else return false;
            


            // orderby is passed on verbatim, with no variable resolution, unlike type, nodeid and
            // ignore.
            if (oDictionary.ContainsKey("orderby")&& !TypeHelper.IsEmpty(oDictionary["orderby"]))
            {
                oCMStagAttributeList.Add("orderby", oDictionary["orderby"]);
            }

            if (oDictionary.ContainsKey("ignore")&& !TypeHelper.IsEmpty(oDictionary["ignore"]))
            {
                oCMStagAttributeList.Add("ignore", TagVarManage.GetCMSTagVars(oDictionary["ignore"], m_PageInfo));
            }

            // cache and returnkey are copied even when empty. Cache only takes effect later when
            // its value is exactly "1".
            if (oDictionary.ContainsKey("cache"))
            {
                oCMStagAttributeList.Add("cache", oDictionary["cache"]);
            }

            if (oDictionary.ContainsKey("returnkey"))
            {
                oCMStagAttributeList.Add("returnkey", oDictionary["returnkey"]);
            }

            string strtpl;
            if (oDictionary.ContainsKey("tpl"))
            {
                // The tpl path is resolved against the page's current folder and then mapped to a
                // physical path. A missing file leaves strsubTemplate empty.
                strtpl = Util.GetMapPath(IncludeTagOperate.GetFileRoot(oDictionary["tpl"], m_PageInfo.CurrentFolderOut));
                if (FileHelper.FileExists(strtpl))
                {
                    strsubTemplate = IncludeTagOperate.ReadFile(strtpl);
                }
            }
            // ReplaceHtml keeps the caller's value unless a template file was read and has
            // content.
            if (strsubTemplate!="")
                ReplaceHtml = strsubTemplate;

            // The query runs whether or not a template was loaded.
            SaveNodelistCMSdbHashtable(oCMStagAttributeList, retrunKeyValue, ref isHaveData, m_PageInfo);
            

            
            // true means the tag was handled, not that rows were found; isHaveData carries that.
            return true;
        }

        /// <summary>
        /// 保存属性解析参数
        /// </summary>
        /// <param name="oDicDataTableParam"></param>
        public static void SaveNodelistCMSdbHashtable(Dictionary<string,string> oDicDataTableParam, string strReturn,ref bool isHaveData,PageInfo m_PageInfo)
        {
            // Starting from an empty table means an unrecognized type stores an empty table and
            // reports no data.
            DataTable dt = new DataTable();
            string strType = oDicDataTableParam["type"];
            bool blnGUID = oDicDataTableParam.ContainsKey("nodeguid");
            string strIDorGUID = oDicDataTableParam.ContainsKey("nodeguid") ? oDicDataTableParam["nodeguid"].ToString() : oDicDataTableParam["nodeid"].ToString();
            string strOrderby = oDicDataTableParam.ContainsKey("orderby") ? oDicDataTableParam["orderby"].ToString() : "";
            string strignoreIDs = oDicDataTableParam.ContainsKey("ignore") ? oDicDataTableParam["ignore"].ToString() : "";
            // Only the exact string "1" turns caching on; "true" or "yes" leave it off.
            bool blnCache = oDicDataTableParam.ContainsKey("cache") && oDicDataTableParam["cache"] == "1" ? true : false;
            string strReturnKey = oDicDataTableParam.ContainsKey("returnkey") ? oDicDataTableParam["returnkey"].ToString() : "";

            // Five type values are recognized; any other value skips the query entirely.
            switch (strType)
            {
                case "sub":
                    dt = PageAccess.m_IDAL.GetNodeListBySub(blnGUID, strIDorGUID, strOrderby, strignoreIDs, blnCache, strReturnKey);
                    break;
                case "set":
                    dt = PageAccess.m_IDAL.GetNodeListBySet(blnGUID, strIDorGUID, strOrderby, strignoreIDs, blnCache, strReturnKey);
                    break;
                case "parent":
                    dt = PageAccess.m_IDAL.GetNodeListByParent(blnGUID, strIDorGUID, strOrderby, strignoreIDs, blnCache, strReturnKey);
                    break;
                case "brother":
                    dt = PageAccess.m_IDAL.GetNodeListByBrother(blnGUID, strIDorGUID, strOrderby, strignoreIDs, blnCache, strReturnKey);
                    break;
                case "son":
                    dt = PageAccess.m_IDAL.GetNodeListBySon(blnGUID, strIDorGUID, strOrderby, strignoreIDs, blnCache, strReturnKey);
                    break;
            }
            // SavemHashtable stores only DataTable or DataRow values, so a null result from the
            // data layer is not stored. Any earlier table under the same key is replaced.
            TagUtil.SavemHashtable(strReturn, dt, m_PageInfo);
            // The null check comes first because a null dt would otherwise throw on Rows.
            isHaveData = dt != null && dt.Rows.Count != 0;
        }
    }
}
