/*
 * Models one node in a tree of nodes. ParentId, ParentPath and ArrChildId place the node in the
 * hierarchy, and InheritNodeID, ModelId, ContentWorkFlowId, NodeTypeId and ContentPubTypeId
 * reference other records by integer ID. The remaining strings carry templates, source and
 * static-output paths, naming patterns, SEO text, watermark settings and five extra fields. Each
 * property is a plain get/set over a private field tagged DataAttribute(FieldType.Normal) for
 * Qualatec.Base mapping, with no validation or cross-field logic. Most defaults are 0, false,
 * empty string or GeneralData.NullDateTime, but IndexName, HtmlNameReg and ContentPubTypeId get
 * non-empty defaults in their field declarations.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 节点实体类 。
	/// </summary> 

	[Serializable]
	public class NodeInfo
	{
		/// <summary>
		/// 节点的ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int NodeId
		{
			// Stays 0 until assigned, so 0 here marks an instance whose ID has not yet been loaded
			// or set.
			get { return m_intNodeId; }
			set { m_intNodeId = value; }
		}
		
		/// <summary>
		/// 编辑器
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Editor
		{
			get { return m_strEditor; }
			set { m_strEditor = value; }
		}
		
		/// <summary>
		/// 翻页器
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Pager
		{
			get { return m_strPager; }
			set { m_strPager = value; }
		}
		
		/// <summary>
		/// 节点文件夹名称，不设置用 ‘-’
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string IndexName
		{
			// Defaults to "index.html" from its field initializer, so a new node reports that name
			// before any value is loaded; assigning an empty string or null replaces it.
			get { return m_strIndexName; }
			set { m_strIndexName = value; }
		}
		
		/// <summary>
		/// 节点门户入口页链接
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string IndexPortalURL
		{
			get { return m_strIndexPortalURL; }
			set { m_strIndexPortalURL = value; }
		}
		
		/// <summary>
		/// 节点门户内容页链接
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string ContentPortalURL
		{
			get { return m_strContentPortalURL; }
			set { m_strContentPortalURL = value; }
		}
		
		/// <summary>
		/// 继承节点
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int InheritNodeID
		{
			// InheritNodeID and ParentId are independent ints, so setting one does not change the
			// other. Neither setter checks that the referenced node exists or that no cycle forms.
			get { return m_intInheritNodeID; }
			set { m_intInheritNodeID = value; }
		}
		
		/// <summary>
		/// 父ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int ParentId
		{
			// ParentId holds only the direct parent, while ParentPath and ArrChildId hold wider
			// tree data as strings. Nothing here keeps the three consistent when ParentId changes.
			get { return m_intParentId; }
			set { m_intParentId = value; }
		}
		
		/// <summary>
		/// 使用的模型ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int ModelId
		{
			get { return m_intModelId; }
			set { m_intModelId = value; }
		}
		
		/// <summary>
		/// 名称
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Name
		{
			get { return m_strName; }
			set { m_strName = value; }
		}
		
		/// <summary>
		/// 关键字
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string KeyWord
		{
			get { return m_strKeyWord; }
			set { m_strKeyWord = value; }
		}
		
		/// <summary>
		/// 链接URL
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Url
		{
			get { return m_strUrl; }
			set { m_strUrl = value; }
		}
		
		/// <summary>
		/// 所使用的文档工作模型[A发布间访问,R发布审核]
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int ContentWorkFlowId
		{
			// ContentWorkFlowId and NodeTypeId are integer references with no check that the IDs
			// exist, and both stay 0 until set.
			get { return m_intContentWorkFlowId; }
			set { m_intContentWorkFlowId = value; }
		}
		
		/// <summary>
		/// 节点类型ID，栏目、链接
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int NodeTypeId
		{
			get { return m_intNodeTypeId; }
			set { m_intNodeTypeId = value; }
		}
		
		/// <summary>
		/// 0不生成、1动态、2静态、3静态自动
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int ContentPubTypeId
		{
			// Its field starts at 1, not 0, so a new node carries type 1 until changed; the setter
			// accepts any int with no range check.
			get { return m_intContentPubTypeId; }
			set { m_intContentPubTypeId = value; }
		}
		
		/// <summary>
		/// 是否发布后自动发布（计算时间时将会，设定方案>小时，>分钟，>秒 配置）
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public bool IsAuoPub
		{
			// IsAuoPub is only a stored flag; no timing or scheduling happens in this class.
			get { return m_blnIsAuoPub; }
			set { m_blnIsAuoPub = value; }
		}
		
		/// <summary>
		/// 允许投稿
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public bool IsContribute
		{
			get { return m_blnIsContribute; }
			set { m_blnIsContribute = value; }
		}
		
		/// <summary>
		/// 是否隐藏
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public bool IsHidde
		{
			get { return m_blnIsHidde; }
			set { m_blnIsHidde = value; }
		}
		
		/// <summary>
		/// 节点排序
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int DisplayOrder
		{
			// DisplayOrder is an unchecked int, so duplicates and negative values are stored as
			// given and ordering ties are left to whoever sorts the nodes.
			get { return m_intDisplayOrder; }
			set { m_intDisplayOrder = value; }
		}
		
		/// <summary>
		/// 详细说明
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Detail
		{
			get { return m_strDetail; }
			set { m_strDetail = value; }
		}
		
		/// <summary>
		/// 首页模板
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string IndexTemplate
		{
			// IndexTemplate, ImageTemplate and DetailTemplate are independent strings with empty
			// defaults. An empty value is stored as it is and is not replaced by a fallback here.
			get { return m_strIndexTemplate; }
			set { m_strIndexTemplate = value; }
		}

		/// <summary>
		/// 图片栏目列表模板
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string ImageTemplate
		{
			get { return m_strImageTemplate; }
			set { m_strImageTemplate = value; }
		}

		/// <summary>
		/// 内容页模板
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string DetailTemplate
		{
			get { return m_strDetailTemplate; }
			set { m_strDetailTemplate = value; }
		}
		
		/// <summary>
		/// 采集来源PSN位置
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string SourcePSN
		{
			// SourcePSN, SourceUrl and SourceRootReg are stored verbatim, and the Reg string is
			// not compiled or validated in this class.
			get { return m_strSourcePSN; }
			set { m_strSourcePSN = value; }
		}
		
		/// <summary>
		/// 采集来源Url连接
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string SourceUrl
		{
			get { return m_strSourceUrl; }
			set { m_strSourceUrl = value; }
		}
		
		/// <summary>
		/// 采集来源Root正则提取
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string SourceRootReg
		{
			get { return m_strSourceRootReg; }
			set { m_strSourceRootReg = value; }
		}
		
		/// <summary>
		/// 静态输出的该节点物理地址
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string HtmlPSN
		{
			// HtmlPSN and HtmlRootReg have identical summaries but are backed by the separate
			// fields m_strHtmlPSN and m_strHtmlRootReg, so writing one leaves the other unchanged.
			get { return m_strHtmlPSN; }
			set { m_strHtmlPSN = value; }
		}
		
		/// <summary>
		/// 静态输出的该节点连接地址
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string HtmlUrl
		{
			get { return m_strHtmlUrl; }
			set { m_strHtmlUrl = value; }
		}
		
		/// <summary>
		/// 静态输出的该节点物理地址
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string HtmlRootReg
		{
			get { return m_strHtmlRootReg; }
			set { m_strHtmlRootReg = value; }
		}
		
		/// <summary>
		/// 发布生成的网页命名[正则]
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string HtmlNameReg
		{
			// Defaults to the pattern "{TimeStamp}d{ContentID}.html". The braced tokens are stored
			// as literal text, and nothing in this class replaces them.
			get { return m_strHtmlNameReg; }
			set { m_strHtmlNameReg = value; }
		}
		
		/// <summary>
		/// SEO信息－标题
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string SEOTitle
		{
			// SEOTitle, SEOKey and SEODescription start empty and are stored without any length or
			// content checks.
			get { return m_strSEOTitle; }
			set { m_strSEOTitle = value; }
		}
		
		/// <summary>
		/// SEO信息－关键字
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string SEOKey
		{
			get { return m_strSEOKey; }
			set { m_strSEOKey = value; }
		}
		
		/// <summary>
		/// SEO信息－描述
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string SEODescription
		{
			get { return m_strSEODescription; }
			set { m_strSEODescription = value; }
		}
		
		/// <summary>
		/// 发布允许访问
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int ReadLimit
		{
			// ReadLimit is a plain int defaulting to 0, and this class attaches no meaning to its
			// values.
			get { return m_intReadLimit; }
			set { m_intReadLimit = value; }
		}
		
		/// <summary>
		/// 添加时间
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public DateTime AddTime
		{
			// AddTime and UpdateTime start at GeneralData.NullDateTime and their setters do not
			// stamp the current time, so callers must set both explicitly when saving.
			get { return m_datAddTime; }
			set { m_datAddTime = value; }
		}
		
		/// <summary>
		/// 添加人
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int AddUserId
		{
			get { return m_intAddUserId; }
			set { m_intAddUserId = value; }
		}
		
		/// <summary>
		/// 修改人
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int UpdateUserId
		{
			get { return m_intUpdateUserId; }
			set { m_intUpdateUserId = value; }
		}
		
		/// <summary>
		/// 修改时间
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public DateTime UpdateTime
		{
			get { return m_datUpdateTime; }
			set { m_datUpdateTime = value; }
		}
		
		/// <summary>
		/// 水印图片根
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string WaterPic
		{
			// WaterPic and IsWater are independent: IsWater can be true while WaterPic is empty,
			// and nothing here checks the pair.
			get { return m_strWaterPic; }
			set { m_strWaterPic = value; }
		}
		
		/// <summary>
		/// 是否加水印
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public bool IsWater
		{
			get { return m_blnIsWater; }
			set { m_blnIsWater = value; }
		}
		
		/// <summary>
		/// 额外字段1
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public decimal Extcredits1
		{
			// Extcredits1 and Extcredits2 are decimals defaulting to 0, while Extcredits3 to
			// Extcredits5 are strings defaulting to empty. Keep these types in mind when mapping
			// the fields to storage.
			get { return m_decExtcredits1; }
			set { m_decExtcredits1 = value; }
		}
		
		/// <summary>
		/// 额外字段2
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public decimal Extcredits2
		{
			get { return m_decExtcredits2; }
			set { m_decExtcredits2 = value; }
		}
		
		/// <summary>
		/// 额外字段3
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Extcredits3
		{
			get { return m_strExtcredits3; }
			set { m_strExtcredits3 = value; }
		}
		
		/// <summary>
		/// 额外字段4
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Extcredits4
		{
			get { return m_strExtcredits4; }
			set { m_strExtcredits4 = value; }
		}
		
		/// <summary>
		/// 额外字段5
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Extcredits5
		{
			get { return m_strExtcredits5; }
			set { m_strExtcredits5 = value; }
		}
		
		/// <summary>
		/// 父节点组
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string ParentPath
		{
			// ParentPath is one string whose format is neither enforced nor derived here, and
			// changing ParentId does not update it.
			get { return m_ParentPath; }
			set { m_ParentPath = value; }
		}
		
		/// <summary>
		/// 子节点组
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string ArrChildId
		{
			// ArrChildId is likewise a stored string, not a collection, so adding or removing
			// child nodes elsewhere does not change it unless it is set again.
			get { return m_ArrChildId; }
			set { m_ArrChildId = value; }
		}

		//节点的ID
		private int m_intNodeId = 0;
		//编辑器
		private string m_strEditor = "";
		//翻页器
		private string m_strPager = "";
		//节点文件夹名称，不设置用 ‘-’
		private string m_strIndexName = "index.html";
		//节点门户入口页链接
		private string m_strIndexPortalURL = "";
		//节点门户内容页链接
		private string m_strContentPortalURL = "";
		//继承节点
		private int m_intInheritNodeID = 0;
		//父ID
		private int m_intParentId = 0;
		//使用的模型ID
		private int m_intModelId = 0;
		//名称
		private string m_strName = "";
		//关键字
		private string m_strKeyWord = "";
		//链接URL
		private string m_strUrl = "";
		//所使用的文档工作模型[A发布间访问,R发布审核]
		private int m_intContentWorkFlowId = 0;
		//节点类型ID，栏目、链接
		private int m_intNodeTypeId = 0;
		//0不生成、1动态、2静态、3静态自动
		private int m_intContentPubTypeId = 1;
		//是否发布后自动发布（计算时间时将会，设定方案>小时，>分钟，>秒 配置）
		private bool m_blnIsAuoPub = false;
		//允许投稿
		private bool m_blnIsContribute = false;
		//是否隐藏
		private bool m_blnIsHidde = false;
		//节点排序
		private int m_intDisplayOrder = 0;
		//详细说明
		private string m_strDetail = "";
		//首页模板
		private string m_strIndexTemplate = "";
		//图片栏目列表模板
		private string m_strImageTemplate = "";
		//内容页模板
		private string m_strDetailTemplate = "";
		//采集来源PSN位置
		private string m_strSourcePSN = "";
		//采集来源Url连接
		private string m_strSourceUrl = "";
		//采集来源Root正则提取
		private string m_strSourceRootReg = "";
		//静态输出的该节点物理地址
		private string m_strHtmlPSN = "";
		//静态输出的该节点连接地址
		private string m_strHtmlUrl = "";
		//静态输出的该节点物理地址
		private string m_strHtmlRootReg = "";
		//发布生成的网页命名[正则]
		private string m_strHtmlNameReg = "{TimeStamp}d{ContentID}.html";
		//SEO信息－标题
		private string m_strSEOTitle = "";
		//SEO信息－关键字
		private string m_strSEOKey = "";
		//SEO信息－描述
		private string m_strSEODescription = "";
		//发布允许访问
		private int m_intReadLimit = 0;
		//添加时间
		private DateTime m_datAddTime = GeneralData.NullDateTime;
		//添加人
		private int m_intAddUserId = 0;
		//修改人
		private int m_intUpdateUserId = 0;
		//修改时间
		private DateTime m_datUpdateTime = GeneralData.NullDateTime;
		//水印图片根
		private string m_strWaterPic = "";
		//是否加水印
		private bool m_blnIsWater = false;
		//额外字段1
		private decimal m_decExtcredits1 = 0;
		//额外字段2
		private decimal m_decExtcredits2 = 0;
		//额外字段3
		private string m_strExtcredits3 = "";
		//额外字段4
		private string m_strExtcredits4 = "";
		//额外字段5
		private string m_strExtcredits5 = "";
		//父节点组
		private string m_ParentPath = "";
		//子节点组
		private string m_ArrChildId = "";
	}
}
