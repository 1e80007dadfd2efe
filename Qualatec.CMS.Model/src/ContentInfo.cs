/*
 * Carries one content item as a mutable object: ids for the item, its node and an extension
 * record, publishing paths and URLs, ordering weights, add, publish and update stamps, a click
 * count, SEO text and five extension credit fields. Each property only reads or writes its own
 * backing field, and none derives a value from another or checks a range. Rules such as which
 * status values are legal therefore live in the code that fills and reads the object. Two nested
 * enums name values for Type and PubStatus, with LinkTypeEnum tied numerically to EnumContentType.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 基础内容 类 。
	/// </summary>
	[Serializable]
	public class ContentInfo
	{
		private int m_intContentId = 0;
		/// <summary>
		/// Status and PubStatus are separate ints that both start at 0; nothing here links them, so
		/// any combination can be stored and callers must set each one.
		/// </summary>
		private int m_intStatus = 0;
		/// <summary>
		/// The only value named for PubStatus is ContentPubStatus.已删除 (-1); the default 0 is not
		/// that value, so a new instance is not marked with it.
		/// </summary>
		private int m_intPubStatus = 0;
		private int m_intNodeId = 0;
		private int m_intNodeContentSortId = 0;
		/// <summary>
		/// ExtendId and ExtendTableName start as 0 and ""; each setter touches only its own field,
		/// so keeping the two consistent is up to the caller.
		/// </summary>
		private int m_intExtendId = 0;
		private string m_strExtendTableName = "";
		private string m_strName = "";
		private string m_strTemplate = "";
		/// <summary>
		/// Stored exactly as given; nothing here joins it with a directory or with SelfPSN, so any
		/// path building happens outside this class.
		/// </summary>
		private string m_strHtmlName = "";
		private string m_strSelfPSN = "";
		/// <summary>
		/// SelfURL, Url and ExtraUrl are three independent strings; none falls back to another when
		/// it is empty, so a reader must choose which one to use.
		/// </summary>
		private string m_strSelfURL = "";
		private string m_strUrl = "";
		private string m_strExtraUrl = "";
		/// <summary>
		/// TopWeight, DisplayOrder and EliteWeight are plain ints starting at 0; this class defines
		/// no sort built from them.
		/// </summary>
		private int m_intTopWeight = 0;
		private int m_intDisplayOrder = 0;
		/// <summary>
		/// Type is the one int field that starts at 1 instead of 0, so a new instance already
		/// carries a non-zero type.
		/// </summary>
		private int m_intType = 1;
		private int m_intEliteWeight = 0;
		private int m_intPubUserId = 0;
		/// <summary>
		/// Each DateTime field starts at GeneralData.NullDateTime rather than default(DateTime), so
		/// a test for an unset time should compare against that value.
		/// </summary>
		private DateTime m_datPubTime = GeneralData.NullDateTime;
		private int m_intAddUserId = 0;
		private DateTime m_datAddTime = GeneralData.NullDateTime;
		private int m_intUpdateUserId = 0;
		private DateTime m_datUpdateTime = GeneralData.NullDateTime;
		/// <summary>
		/// The setter replaces the whole count; the class has no increment helper, so a caller adds
		/// to the current value and writes back the total.
		/// </summary>
		private int m_intClick = 0;
		private string m_strSEOTitle = "";
		private string m_strSEOKey = "";
		private string m_strSEODescription = "";
		private int m_intReadLimit = 0;
		/// <summary>
		/// Extcredits1 and Extcredits2 are decimal while Extcredits3 to Extcredits5 are strings, so
		/// the five fields are not interchangeable and code looping over them must handle both
		/// types.
		/// </summary>
		private decimal m_decExtcredits1 = 0;
		private decimal m_decExtcredits2 = 0;
		private string m_strExtcredits3 = "";
		private string m_strExtcredits4 = "";
		private string m_strExtcredits5 = "";

		/// <summary>
		/// ContentId
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int ContentId
		{
			set { m_intContentId = value; }
			get { return m_intContentId; }
		}

		/// <summary>
		/// 审核状态
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int Status
		{
			set { m_intStatus = value; }
			get { return m_intStatus; }
		}

		/// <summary>
		/// 发布状态
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int PubStatus
		{
			set { m_intPubStatus = value; }
			get { return m_intPubStatus; }
		}

		/// <summary>
		/// NodeId
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int NodeId
		{
			set { m_intNodeId = value; }
			get { return m_intNodeId; }
		}

		/// <summary>
		/// NodeContentSortId
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int NodeContentSortId
		{
			set { m_intNodeContentSortId = value; }
			get { return m_intNodeContentSortId; }
		}

		/// <summary>
		/// 扩展内容 ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int ExtendId
		{
			set { m_intExtendId = value; }
			get { return m_intExtendId; }
		}

		/// <summary>
		/// 扩展表名称
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string ExtendTableName
		{
			set { m_strExtendTableName = value; }
			get { return m_strExtendTableName; }
		}

		/// <summary>
		/// 标题
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Name
		{
			set { m_strName = value; }
			get { return m_strName; }
		}

		/// <summary>
		/// 模板名称
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Template
		{
			set { m_strTemplate = value; }
			get { return m_strTemplate; }
		}

		/// <summary>
		/// Html名称，不含Html目录
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string HtmlName
		{
			set { m_strHtmlName = value; }
			get { return m_strHtmlName; }
		}

		/// <summary>
		/// 存放在哪个发布点
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string SelfPSN
		{
			set { m_strSelfPSN = value; }
			get { return m_strSelfPSN; }
		}

		/// <summary>
		/// 访问Url
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string SelfURL
		{
			set { m_strSelfURL = value; }
			get { return m_strSelfURL; }
		}

		/// <summary>
		/// 转向的Url
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Url
		{
			set { m_strUrl = value; }
			get { return m_strUrl; }
		}

		/// <summary>
		/// 备用URL
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string ExtraUrl
		{
			set { m_strExtraUrl = value; }
			get { return m_strExtraUrl; }
		}

		/// <summary>
		/// 顶置权重
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int TopWeight
		{
			set { m_intTopWeight = value; }
			get { return m_intTopWeight; }
		}

		/// <summary>
		/// 排序ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int DisplayOrder
		{
			set { m_intDisplayOrder = value; }
			get { return m_intDisplayOrder; }
		}

		/// <summary>
		/// 标题加载类型
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int Type
		{
			set { m_intType = value; }
			get { return m_intType; }
		}

		/// <summary>
		/// EliteWeight
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int EliteWeight
		{
			set { m_intEliteWeight = value; }
			get { return m_intEliteWeight; }
		}

		/// <summary>
		/// PubUserId
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int PubUserId
		{
			set { m_intPubUserId = value; }
			get { return m_intPubUserId; }
		}

		/// <summary>
		/// PubTime
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public DateTime PubTime
		{
			set { m_datPubTime = value; }
			get { return m_datPubTime; }
		}

		/// <summary>
		/// 增加的用户ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int AddUserId
		{
			set { m_intAddUserId = value; }
			get { return m_intAddUserId; }
		}

		/// <summary>
		/// 增加时间
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public DateTime AddTime
		{
			set { m_datAddTime = value; }
			get { return m_datAddTime; }
		}

		/// <summary>
		/// UpdateUserId
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int UpdateUserId
		{
			set { m_intUpdateUserId = value; }
			get { return m_intUpdateUserId; }
		}

		/// <summary>
		/// 更新时间
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public DateTime UpdateTime
		{
			set { m_datUpdateTime = value; }
			get { return m_datUpdateTime; }
		}

		/// <summary>
		/// 点击次数
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int Click
		{
			set { m_intClick = value; }
			get { return m_intClick; }
		}

		/// <summary>
		/// SEO标题
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string SEOTitle
		{
			set { m_strSEOTitle = value; }
			get { return m_strSEOTitle; }
		}

		/// <summary>
		/// SEOKey
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string SEOKey
		{
			set { m_strSEOKey = value; }
			get { return m_strSEOKey; }
		}

		/// <summary>
		/// SEO描述
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string SEODescription
		{
			set { m_strSEODescription = value; }
			get { return m_strSEODescription; }
		}

		/// <summary>
		/// ReadLimit
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int ReadLimit
		{
			set { m_intReadLimit = value; }
			get { return m_intReadLimit; }
		}

		/// <summary>
		/// 扩展金币 1
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public decimal Extcredits1
		{
			set { m_decExtcredits1 = value; }
			get { return m_decExtcredits1; }
		}

		/// <summary>
		/// 扩展金币 2
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public decimal Extcredits2
		{
			set { m_decExtcredits2 = value; }
			get { return m_decExtcredits2; }
		}

		/// <summary>
		/// 扩展金币 3
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Extcredits3
		{
			set { m_strExtcredits3 = value; }
			get { return m_strExtcredits3; }
		}

		/// <summary>
		/// 扩展金币 4
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Extcredits4
		{
			set { m_strExtcredits4 = value; }
			get { return m_strExtcredits4; }
		}

		/// <summary>
		/// 扩展金币 5
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Extcredits5
		{
			set { m_strExtcredits5 = value; }
			get { return m_strExtcredits5; }
		}

		/// <summary>
		/// 链接类型（Type 列）
		/// </summary>
		public enum LinkTypeEnum
		{
			/// <summary>
			/// Each member takes its number from an EnumContentType member, so casting Type to
			/// LinkTypeEnum stays in step with that enum and renumbering it changes these values.
			/// The names do not line up word for word: RealLink maps to CommonContent and IndexLink
			/// to VirtualContent.
			/// </summary>
			VirtualLink = EnumContentType.VirtualContentLink,
			RealLink = EnumContentType.CommonContent,
			IndexLink = EnumContentType.VirtualContent
		}

		/// <summary>
		/// 发布状态（PubStatus 列）
		/// </summary>
		public enum ContentPubStatus
		{
			/// <summary>
			/// This is the only named member; casting any other PubStatus value to ContentPubStatus
			/// still succeeds, because a C# enum accepts unnamed values.
			/// </summary>
			已删除 = -1
		}
	}
}
