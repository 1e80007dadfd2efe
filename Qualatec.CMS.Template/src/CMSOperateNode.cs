/*
 * Handles the "node" action, which loads one node's record into PageInfo under the tag's `return`
 * name. The node is chosen by a GUID, an id, the word "self" or "parent", or by default the
 * current page's node. The resolved choice is passed to GetNodeInfo, and an optional `tpl` file
 * supplies the tag's replacement text.
 */
using System.Collections.Generic;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;

namespace Qualatec.CMS.Template
{
    /// <summary>
    /// 获得栏目信息
    /// </summary>
    /// <Demo>
    /// <cms action="node" return="rsNode" nodeid="$nodeId" cache="1" returnkey=""  /> 
    /// 
    /// 演示
    /// <cms action="node" return="rsNode" nodeid="self" cache="1" />  
    /// <cms action="node" return="rsNode" nodeid="parent" cache="1" />  
    /// 
    /// nodeid取值："self"表示当前栏目,"parent"表示父栏目
    /// cache取值"1"启用缓存，否则不启用
    /// returnkey="" //可选 返回的键，当可以减少数据量而提高访问速度
    /// 
    /// </Demo>
    public partial class CMSOperateNode
    {
        /// <summary>
        /// NODE函数
        /// </summary>
        /// <param name="oDicDataTableParam"></param>
        /// <param name="ReplaceHtml"></param>
        /// <param name="isHaveData"></param>
        /// <returns></returns>
        public static bool NodeCMSTagOperate(Dictionary<string, string> oDictionary, ref string ReplaceHtml, ref bool isHaveData, PageInfo m_PageInfo)
        {
            try
            {
                //生成HashTable,Add返回值
                string strReturn = oDictionary["return"];
                string strTemplate = "";
                Dictionary<string, string> oDicDataTableParam = new Dictionary<string, string>();
                // With neither nodeguid nor nodeid given, the current page's node id from PageInfo
                // is used.
                if (!oDictionary.ContainsKey("nodeguid") && !oDictionary.ContainsKey("nodeid"))
                    oDicDataTableParam.Add("nodeid", m_PageInfo.NodeIdOut.ToString());
                else if (oDictionary.ContainsKey("nodeguid"))
                {
                    if (TypeHelper.IsEmpty(oDictionary["nodeguid"]))
                        oDicDataTableParam.Add("nodeid", m_PageInfo.NodeIdOut.ToString());
                    else
                        oDicDataTableParam.Add("nodeguid", oDictionary["nodeguid"]);
                }
                else
                {
                    // The literal values are checked before variable resolution: "" and "self"
                    // give the current node, "parent" gives ParentNodeIdOut, and anything else
                    // goes through GetCMSTagVars.
                    switch (oDictionary["nodeid"])
                    {
                        case "":
                        case "self":
                            oDicDataTableParam.Add("nodeid", m_PageInfo.NodeIdOut.ToString());
                            break;
                        case "parent":
                            oDicDataTableParam.Add("nodeid", m_PageInfo.ParentNodeIdOut.ToString());
                            break;
                        default:
                            oDicDataTableParam.Add("nodeid", TagVarManage.GetCMSTagVars(oDictionary["nodeid"], m_PageInfo));
                            break;
                    }
                }
                if (oDictionary.ContainsKey("cache"))
                {
                    oDicDataTableParam.Add("cache", oDictionary["cache"]);
                }
                if (oDictionary.ContainsKey("returnkey"))
                {
                    oDicDataTableParam.Add("returnkey", oDictionary["returnkey"]);
                }
                // A `tpl` file found relative to the current folder replaces the tag text.
                // Otherwise the tag is replaced by an empty string.
                if (oDictionary.ContainsKey("tpl"))
                {
                    string newpath = Util.GetMapPath(IncludeTagOperate.GetFileRoot(oDictionary["tpl"], m_PageInfo.CurrentFolderOut));
                    if (FileHelper.FileExists(newpath))
                    {
                        strTemplate = IncludeTagOperate.ReadFile(newpath);
                    }
                }
                if (strTemplate != "") ReplaceHtml = strTemplate;
                SaveNodeCMSdbHashtable(oDicDataTableParam, strReturn, ref isHaveData, m_PageInfo);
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
        public static void SaveNodeCMSdbHashtable(Dictionary<string, string> oDicDataTableParam, string strReturn, ref bool isHaveData, PageInfo m_PageInfo)
        {
            object oReturnData = new object();

            // The GUID flag is set by the presence of the nodeguid key alone, so the data layer
            // treats the value as a GUID in that case.
            bool useguid = oDicDataTableParam.ContainsKey("nodeguid");
            // Covers an id that resolved to an empty string, for example a page variable with no
            // value. Such an id falls back to the current node id rather than being passed on
            // empty.
            string nodeid = oDicDataTableParam.ContainsKey("nodeguid") ? oDicDataTableParam["nodeguid"].ToString()
                : TypeHelper.IsEmpty(oDicDataTableParam["nodeid"].ToString()) ? m_PageInfo.NodeIdOut.ToString() : oDicDataTableParam["nodeid"].ToString();
            bool blnCache = oDicDataTableParam.ContainsKey("cache") && oDicDataTableParam["cache"] == "1";
            string strReturnKey = oDicDataTableParam.ContainsKey("returnkey") ? oDicDataTableParam["returnkey"].ToString() : "";
            
            oReturnData = PageAccess.m_IDAL.GetNodeInfo(useguid, nodeid, blnCache, strReturnKey);

            TagUtil.SavemHashtable(strReturn, oReturnData, m_PageInfo);
            // A null result means no data, and the dispatcher then shows the not-found message in
            // place of the tag.
            isHaveData = oReturnData == null ? false : true;
        }
    }
}
