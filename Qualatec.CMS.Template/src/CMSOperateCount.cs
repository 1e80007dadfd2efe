/*
 * Handles the "count" action. Tag attributes are validated and resolved through the template
 * variable manager into a parameter dictionary. The data layer then returns the count as a string,
 * which is written straight into PageInfo.TemplateVars under the tag's `return` name, for example
 * for use as [$intCount]. An optional `tpl` file can supply the text that replaces the tag.
 */
using System.Collections.Generic;
using Qualatec.CMS.Plugin;
using Qualatec.Base.Common;
using Qualatec.CMS.Config;

namespace Qualatec.CMS.Template
{
    /// <summary>
    /// 获得计数
    /// </summary>
    /// <Demo>
    /// <cms action="count" return="intCount"  function="a" nodeid="2" tableid="1" where="isshow=0" query="" cache="1" returnkey="" />
    /// [$intCount]
    /// 
    /// function="a" //必选:a=统计所有内容数量，f=统计栏目内容数量，q=自定义 当q时，指定e参数，p=统计每个栏目数量
    /// nodeid="2" //可选，统计栏目内容数量必选：栏目GUID或者ID
    /// tableid="1"  //必选参数  1=文章 2=图片 3=下载 4=商品 5=招聘
    /// where="isshow=0" //可选 SQL查询的where条件
    /// query="" //可选 自定义查询SQL语句
    /// cache="1" //可选 是否启用缓存 1：缓存 0：不缓存
    /// returnkey="" //可选 返回的键，当可以减少数据量而提高访问速度
    /// 
    /// 演示:统计栏目2中模型标识1的显示的内容数据量
    /// <cms action="count" return="intCount"  function="f" nodeid="2" tableid="1" where="isshow=1" cache="1" />
    /// [$intCount]
    /// 
    /// </Demo>
    public partial class CMSOperateCount
    {
        /// <summary>
        /// COUNT函数
        /// </summary>
        /// <param name="oDicDataTableParam"></param>
        /// <param name="ReplaceHtml"></param>
        /// <param name="isHaveData"></param>
        /// <returns></returns>
        public static bool COUNTCMSTagOperate(Dictionary<string, string> oDictionary, ref string ReplaceHtml, ref bool isHaveData, PageInfo m_PageInfo)
        {
            try
            {
                //生成HashTable,Add返回值
                string strReturn = oDictionary["return"];
                string strTemplate = "";
                Dictionary<string, string> oDicDataTableParam = new Dictionary<string, string>();
                // Either a non-empty `function` or a non-empty `query` must be present. With
                // neither, the method returns false and the dispatcher shows an attribute error. A
                // tag with only `query` is accepted and sends an empty function to the data layer.
                if (oDictionary.ContainsKey("function") && !TypeHelper.IsEmpty(oDictionary["function"]))
                {
                    oDicDataTableParam.Add("function", TagVarManage.GetCMSTagVars(oDictionary["function"], m_PageInfo));
                }
                else if (!oDictionary.ContainsKey("query") || TypeHelper.IsEmpty(oDictionary["query"]))
                    return false;
                // nodeid, tableid, where and query are each copied only when present and
                // non-empty. Each is passed through the variable resolver, so "$nodeId" becomes
                // the page's value. Missing ones later become empty strings.
                if (oDictionary.ContainsKey("nodeid") && !TypeHelper.IsEmpty(oDictionary["nodeid"]))
                {
                    oDicDataTableParam.Add("nodeid", TagVarManage.GetCMSTagVars(oDictionary["nodeid"], m_PageInfo));
                }
                if (oDictionary.ContainsKey("tableid") && !TypeHelper.IsEmpty(oDictionary["tableid"]))
                {
                    oDicDataTableParam.Add("tableid", TagVarManage.GetCMSTagVars(oDictionary["tableid"], m_PageInfo));
                }
                if (oDictionary.ContainsKey("where") && !TypeHelper.IsEmpty(oDictionary["where"]))
                {
                    oDicDataTableParam.Add("where", TagVarManage.GetCMSTagVars(oDictionary["where"], m_PageInfo));
                }
                if (oDictionary.ContainsKey("query") && !TypeHelper.IsEmpty(oDictionary["query"]))
                {
                    oDicDataTableParam.Add("query", TagVarManage.GetCMSTagVars(oDictionary["query"], m_PageInfo));
                }
                if (oDictionary.ContainsKey("cache"))
                {
                    oDicDataTableParam.Add("cache", oDictionary["cache"]);
                }
                if (oDictionary.ContainsKey("returnkey"))
                {
                    oDicDataTableParam.Add("returnkey", oDictionary["returnkey"]);
                }
                // The template file path is resolved against the current template folder, and an
                // absent file leaves the replacement text empty.
                if (oDictionary.ContainsKey("tpl"))
                {
                    string newpath = Util.GetMapPath(IncludeTagOperate.GetFileRoot(oDictionary["tpl"], m_PageInfo.CurrentFolderOut));
                    if (FileHelper.FileExists(newpath))
                    {
                        strTemplate = IncludeTagOperate.ReadFile(newpath);
                    }
                }
                if (strTemplate != "") ReplaceHtml = strTemplate;
                SaveCOUNTCMSdbHashtable(oDicDataTableParam, strReturn, ref isHaveData, m_PageInfo);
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
        public static void SaveCOUNTCMSdbHashtable(Dictionary<string, string> oDicDataTableParam, string strReturn, ref bool isHaveData, PageInfo m_PageInfo)
        {
            string oReturnData = "";

            string function = oDicDataTableParam.ContainsKey("function") ? oDicDataTableParam["function"].ToString() : "";
            string nodeid = oDicDataTableParam.ContainsKey("nodeid") ? oDicDataTableParam["nodeid"].ToString() : "";
            string tableid = oDicDataTableParam.ContainsKey("tableid") ? oDicDataTableParam["tableid"].ToString() : "";
            string where = oDicDataTableParam.ContainsKey("where") ? oDicDataTableParam["where"].ToString() : "";
            string query = oDicDataTableParam.ContainsKey("query") ? oDicDataTableParam["query"].ToString() : "";
            bool blnCache = oDicDataTableParam.ContainsKey("cache") && oDicDataTableParam["cache"] == "1";
            string strReturnKey = oDicDataTableParam.ContainsKey("returnkey") ? oDicDataTableParam["returnkey"].ToString() : "";
            
            // All seven arguments are strings or flags. Absent attributes arrive as "", and
            // caching is on only when cache is exactly "1".
            oReturnData = PageAccess.m_IDAL.GetCount(function, nodeid, tableid, where, query, blnCache, strReturnKey);

            // Unlike the other handlers, this one writes the result into TemplateVars directly: it
            // overwrites an existing entry of the same name or adds a new one.
            if (m_PageInfo.TemplateVars.ContainsKey(strReturn))
            {
                m_PageInfo.TemplateVars[strReturn] = oReturnData;
            }
            else
            {
                m_PageInfo.TemplateVars.Add(strReturn, oReturnData);
            }

            // Only an empty string counts as no data. A count of "0" is still treated as found and
            // is shown as the value.
            isHaveData = oReturnData == "" ? false : true;
        }
    }
}
