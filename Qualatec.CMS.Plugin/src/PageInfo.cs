/*
 * Holds the state of one page while it is rendered: its template and node, content paging
 * settings, list-page paging counters and the tables of template variables. Each property is a
 * plain get and set over a private field whose default is given at declaration. A new instance
 * therefore starts as a content page under "/template" with an ".html" extension and a content
 * page length of Int32.MaxValue. The class is marked Serializable, so every field must be
 * serializable for an instance to be serialized, including the DataTable and whatever is put into
 * the two Hashtables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Qualatec.CMS.Model;
using Qualatec.CMS.Config;
namespace Qualatec.CMS.Plugin
{
    [Serializable]
    public class PageInfo
    {
        #region Out-Of-System

        #region public readonly property
        //返回的是模板变量中的值
        public Dictionary<string, string> TemplateVars
        {
            get { return m_TemplateVars; }
            set { m_TemplateVars = value; }
        }
        //不会被输出的隐含模板变量
        public Hashtable dbHashtable
        {
            get { return m_dbHashtable; }
            set { m_dbHashtable = value; }
        }
        //此在模板中不能输出
        public Hashtable dbROWHashtable
        {
            get { return m_dbROWHashtable; }
            set { m_dbROWHashtable = value; }
        }
        public string TemplateFileName
        {
            get { return m_TemplateFileName; }
            set { m_TemplateFileName = value; }
        }
        public string SearchPageKeys
        {
            get { return m_SearchPageKeys; }
            set { m_SearchPageKeys = value; }
        }
        public string listPageRegName
        {
            get { return m_listPageRegName; }
            set { m_listPageRegName = value; }
        }
        //内容当前页面的记录记数
        public int ListPageContentRealCount
        {
            get { return m_ListPageContentRealCount; }
            set { m_ListPageContentRealCount = value; }
        }
        //content是否被截断
        public bool ContentCutFlag
        {
            get { return m_ContentCutFlag; }
            set { m_ContentCutFlag = value; }
        }
        /// <summary>
        /// Backed by m_ListPagePubWhereAdd, which starts as the empty string.
        /// </summary>
        public string ListPagePubWhereAddInner
        {
            get { return m_ListPagePubWhereAdd; }
            set { m_ListPagePubWhereAdd = value; }
        }
        //输出页面列表数 
        public int ListPagePubCountOut
        {
            get { return m_ListPagePubCount; }
            set { m_ListPagePubCount = value; }
        }
        //输出页面列表当前索引 
        public int ListPagePubIndex
        {
            get { return m_ListPagePubIndex; }
            set { m_ListPagePubIndex = value; }
        }
        //输出页面列表标签是否已经使用
        public bool PageListTagOperedOut
        {
            get { return m_PageListTagOpered; }
            set { m_PageListTagOpered = value; }
        }
        //输出页面列表大小
        public int   PageListSizeInner
        {
            get { return m_PageListSize; }
            set { m_PageListSize = value; }
        }
        //输出页面列表
        public string  PageListTagInner
        {
            get { return m_PageListTag; }
            set { m_PageListTag = value; }
        }
        //是否已经使用标签
        public bool   FindPageListTagInner
        {
            get { return m_FindPageListTag; }
            set { m_FindPageListTag = value; }
        }
        /// <summary>
        /// The backing DataTable is created empty for each instance, so this returns null only if
        /// null has been assigned.
        /// </summary>
        public DataTable ContentTableOut
        {
            get { return m_dtContentTable; }
            set { m_dtContentTable = value; }
        }
        //当前目录
        public string   CurrentFolderOut
        {
            get { return m_strCurrentFolder; }
            set { m_strCurrentFolder = value; }
        }
        public string PageNameOut
        {
            get { return m_PageName; }
            set { m_PageName = value; }
        }
        public string PageExtNameOut
        {
            get { return m_PageExtName; }
            set { m_PageExtName = value; }
        }
        /// <summary>
        /// Starts at Int32.MaxValue, the largest int, rather than 0.
        /// </summary>
        public int ContentPageLengthOut
        {
            get { return m_ContentPageLength; }
            set { m_ContentPageLength = value; }
        }
        //内容标签分页类型DEFAULT	ARTICLE
        public string ContentPagingTypeOut
        {
            get { return m_ContentPagingType; }
            set { m_ContentPagingType = value; }
        }
        /// <summary>
        /// Starts as the string "content".
        /// </summary>
        public string ContentTableIndexFiledOut
        {
            get { return m_ContentTableIndexFiled; }
            set { m_ContentTableIndexFiled = value; }
        }
        //模板类别
        public EnumList.TemplateType TemplateTypeOut
        {
            get { return m_objTemplateType; }
            set { m_objTemplateType = value; }
        }
        //栏目节点
        public int NodeIdOut
        {
            get { return m_intNodeId; }
            set { m_intNodeId = value; }
        }
        //当前节点的上级节点
        public int ParentNodeIdOut
        {
            get { return m_intParentNodeId; }
            set { m_intParentNodeId = value; }
        }
        public int ContentIdOut
        {
            get { return m_intContentId; }
            set { m_intContentId = value; }
        }
        #endregion
        #region System -Constant
        /// <summary>
        /// Each field initializer runs per instance, so every PageInfo gets its own DataTable,
        /// Dictionary and Hashtables.
        /// </summary>
        private EnumList.TemplateType m_objTemplateType = EnumList.TemplateType.ContentPage;
        private int m_intNodeId = 0;
        private int m_intParentNodeId = 0;
        private int m_intContentId = 0;
        private string m_strCurrentFolder = "/template";
        private string m_ContentTableIndexFiled = "content";
        private bool m_ContentCutFlag = false;
        private int m_ContentPageLength = Int32.MaxValue;
        private string m_ContentPagingType = "default";
        private string m_PageName = "";
        private string m_PageExtName = ".html";
        private DataTable m_dtContentTable = new DataTable();
        private bool m_FindPageListTag = false;
        private string m_PageListTag = "";
        private int m_PageListSize = 0;
        private bool m_PageListTagOpered = false;
        private int m_ListPagePubCount = 10;
        private int m_ListPagePubIndex = 1;
        private string m_ListPagePubWhereAdd = "";
        private int m_ListPageContentRealCount=0;
        private string m_listPageRegName = "";
        private string m_SearchPageKeys = "";
        private string m_TemplateFileName = "";
        private Dictionary<string,string> m_TemplateVars= new Dictionary<string,string>();
        private Hashtable m_dbHashtable = new Hashtable();
        private Hashtable m_dbROWHashtable = new Hashtable();
        #endregion
        #endregion
    }
}
