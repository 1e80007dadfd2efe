/*
 * Loads XML configuration files fresh on every call and reads or changes them in three shapes.
 * These are single elements found by tag name, item records stored as //items/item whose first
 * child is the key, and node sets turned into a DataTable or a string by XPath. Changes are saved
 * back to the same path at once, with no caching or locking between calls. CMSConfig and DBConfig
 * use the single-element methods, SYSConfig the item methods, and MenuConfig the DataTable reader.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Xml;

using Qualatec.Base;
using Qualatec.Base.Common;

namespace Qualatec.CMS.Config
{
    /// <summary>
    /// 配置操作
    /// </summary>
    public class ConfigManage
    {
        #region  实现类公开静态方法
        /// <summary>
        /// Returns the path unchanged; each loader below passes its path through here before
        /// loading.
        /// </summary>
        public static string GetXMLInfo(string strPath)
        {
            return strPath;
        }
     
        /// <summary>
        ///获取单个节点值 
        /// </summary>
        /// <param name="Target"></param>
        /// <param name="XmlPath"></param>
        /// <returns></returns>
        public static string GetConfigOneValue(string Target, string XmlPath)
        {
            XmlDataDocument xmldoc = new XmlDataDocument();
            xmldoc.Load(GetXMLInfo(XmlPath));
            //根节点
            XmlElement root = xmldoc.DocumentElement;
            //获取节点列表
            XmlNodeList xn = root.GetElementsByTagName(Target);
            try
            {
                // GetElementsByTagName searches all descendants of the root, so the first matching
                // element in document order wins, at any depth. When none matches, the indexer
                // gives null and InnerText throws, which the catch turns into null. A load failure
                // above is not caught.
                return xn[0].InnerText;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        ///保存单个节点值 
        /// </summary>
        /// <param name="Target"></param>
        /// <param name="XmlPath"></param>
        /// <returns></returns>
        public static void SaveConfigOneValue(string Target, string strInnertext, string XmlPath)
        {
            XmlDataDocument xmldoc = new XmlDataDocument();
            xmldoc.Load(GetXMLInfo(XmlPath));
            //根节点
            XmlElement root = xmldoc.DocumentElement;
            //获取节点列表
            XmlNodeList xn = root.GetElementsByTagName(Target);
            // Only an existing element is updated; a missing one is never created and the
            // failure reaches the caller.
            xn[0].InnerText = strInnertext;
            xmldoc.Save(XmlPath);
        }

        public static ArrayList GetValue(string Key, string XmlPath)
        {
            XmlDataDocument xmldoc = new XmlDataDocument();
            ArrayList arrValue = new ArrayList();
            xmldoc.Load(GetXMLInfo(XmlPath));
            XmlNodeList xmlNodeIndex = xmldoc.SelectNodes("//items/item");
            for (int i = 0; i < xmlNodeIndex.Count; i++)
            {
                //判断首节点是否相同

                if (xmlNodeIndex.Item(i).ChildNodes.Item(0).InnerText.Trim().ToLower() == Key.ToLower())
                {
                    foreach (XmlNode node in xmlNodeIndex.Item(i).ChildNodes)
                    {
                        // Each child must be an element for this cast. Values come back trimmed in
                        // document order, so index i of the list is the i-th child.
                        arrValue.Add(((XmlElement)node).InnerText.Trim());

                    }
                    return arrValue;
                }
            }
            return null;

        }

        public static EnumSubmitResult SaveConfigValue(ArrayList ArrayName, ArrayList ArrayValue, string XmlPath)
        {
            XmlDataDocument xmldoc = new XmlDataDocument();
            xmldoc.Load(GetXMLInfo(XmlPath));

            // ArrayValue[0] is the record key. GetValue loads the file a second time to decide
            // between appending a new item and updating an existing one.
            if (GetValue(ArrayValue[0].ToString(), XmlPath) == null)
            {
                XmlNode titles = xmldoc.SelectSingleNode("//items");
                XmlElement newNodeItem = xmldoc.CreateElement("item");
                titles.AppendChild(newNodeItem);
                // Names and values pair by index, so ArrayValue needs at least as many entries as
                // ArrayName; element names are trimmed.
                for (int i = 0; i < ArrayName.Count; i++)
                {
                    XmlElement newNode = xmldoc.CreateElement(ArrayName[i].ToString().Trim());
                    newNode.InnerText = ArrayValue[i].ToString().Trim();
                    newNodeItem.AppendChild(newNode);
                }
                xmldoc.Save(XmlPath);
                return EnumSubmitResult.success;
            }
            else
            {
                XmlNodeList xmlNodeIndex = xmldoc.SelectNodes("//items/item");
                for (int i = 0; i < xmlNodeIndex.Count; i++)
                {
                    //判断首节点是否相同
                    if (xmlNodeIndex.Item(i).ChildNodes.Item(0).InnerText.Trim() == ArrayValue[0].ToString().Trim())
                    {
                        // Updates children by position only, up to the shorter of the child count
                        // and the value list. Names are ignored here, and extra values add no new
                        // elements.
                        for (int j = 0; j < xmlNodeIndex.Item(i).ChildNodes.Count && j < ArrayValue.Count; j++)
                        {
                            xmlNodeIndex.Item(i).ChildNodes[j].InnerText = ArrayValue[j].ToString().Trim();
                        }
                        xmldoc.Save(XmlPath);
                        return EnumSubmitResult.success;
                    }
                }
                return EnumSubmitResult.fail;
            }
        }

        public static EnumSubmitResult DelConfigValue(ArrayList ArrayKey, string XmlPath)
        {
            EnumSubmitResult sr = EnumSubmitResult.fail;
            XmlDataDocument xmldoc = new XmlDataDocument();
            xmldoc.Load(GetXMLInfo(XmlPath));
            XmlNodeList xmlNodeIndex = xmldoc.SelectNodes("//items/item");
            for (int i = 0; i < xmlNodeIndex.Count; i++)
            {
                for (int j = 0; j < ArrayKey.Count; j++)
                {
                    //判断首节点是否相同
                    if (xmlNodeIndex.Item(i).ChildNodes.Item(0).InnerText.Trim() == ArrayKey[j].ToString().Trim())
                    {
                        xmldoc.SelectSingleNode("//items").RemoveChild(xmlNodeIndex.Item(i));
                        sr = EnumSubmitResult.success;
                    }
                }
            }
            // The file is saved even when nothing matched, in which case the result stays fail.
            xmldoc.Save(XmlPath);
            return sr;
        }

        /// <summary>
        /// 按xpath索引获取数据列表
        /// </summary>
        /// <param name="XmlPath"></param>
        /// <param name="NodeListPath"></param>
        /// <returns></returns>
        public static DataTable GetDataSource(string XmlPath, string NodeListPath)
        {
            XmlDataDocument xmldoc = new XmlDataDocument();
            xmldoc.Load(GetXMLInfo(XmlPath));
            XmlNodeList xmlNodeIndex = xmldoc.SelectNodes(NodeListPath);
            if (xmlNodeIndex.Count == 0)
                return null;
            System.Data.DataSet dataset = new DataSet();
            // Only the first node matching the XPath is read into the DataSet, even when several
            // match.
            StringReader strXMLReader = new StringReader(xmldoc.SelectSingleNode(NodeListPath).OuterXml);
            dataset.ReadXml(strXMLReader);
            try
            {
                // When the XML yields no table, the index throws and null is returned instead.
                return dataset.Tables[0];
            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// 根据路径获取XML文件的值
        /// </summary>
        /// <param name="XmlPath"></param>
        /// <param name="XPath"></param>
        /// <returns></returns>
        public static string GetValueByXPath(string XmlPath, string XPath)
        {
            string strTitle = "";
            XmlDataDocument XmlDoc = new XmlDataDocument();

            try
            {
                XmlDoc.Load(GetXMLInfo(XmlPath));

                //根节点

                XmlElement root = XmlDoc.DocumentElement;
                // XPath is evaluated from the root element; any load or XPath error, or no match,
                // gives an empty string.
                XmlNodeList xn = root.SelectNodes(XPath);
                if (xn.Count > 0)
                {
                    strTitle = xn[0].InnerText;
                }
            }
            catch
            {
                strTitle = "";

            }
            return strTitle;
        }
        #endregion
    }
}
