/*
 * Describes one publishing target: an id, a name, an int type, the site URL, an optional root
 * directory, a description, when it was added, an XML string and a time-zone id. Properties pass
 * values straight through. The property psnid keeps its lower-case name, and reflection lookups by
 * name are case-sensitive by default, so mapping code must use that exact spelling.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 发布范围 类 。
	/// </summary>
	[Serializable]
	public class PSNInfo
	{
		private int m_intpsnid = 0;
		private string m_strName = "";
		private int m_intType = 0;
		private string m_strUrl = "";
		/// <summary>
		/// Root may stay ""; callers joining it with Url or with file names must handle that empty
		/// case.
		/// </summary>
		private string m_strRoot = "";
		private string m_strDescription = "";
		private DateTime m_datAddTime = GeneralData.NullDateTime;
		/// <summary>
		/// Xml is kept as a raw string; it is not parsed or checked when set.
		/// </summary>
		private string m_strXml = "";
		/// <summary>
		/// TimeZoneId is an int that defaults to 0, like the key of TimeZoneInfo; nothing here
		/// confirms that a matching time zone exists.
		/// </summary>
		private int m_intTimeZoneId = 0;

		/// <summary>
		/// psnid
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int psnid
		{
			set { m_intpsnid = value; }
			get { return m_intpsnid; }
		}

		/// <summary>
		/// 发布范围名称
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Name
		{
			set { m_strName = value; }
			get { return m_strName; }
		}

		/// <summary>
		/// 发布类型
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int Type
		{
			set { m_intType = value; }
			get { return m_intType; }
		}

		/// <summary>
		/// 发布到哪个站点的地址
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Url
		{
			set { m_strUrl = value; }
			get { return m_strUrl; }
		}

		/// <summary>
		/// 发布文件的根目录，可以为空
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Root
		{
			set { m_strRoot = value; }
			get { return m_strRoot; }
		}

		/// <summary>
		/// 发布范围描述
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Description
		{
			set { m_strDescription = value; }
			get { return m_strDescription; }
		}

		/// <summary>
		/// 发布范围增加时间
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public DateTime AddTime
		{
			set { m_datAddTime = value; }
			get { return m_datAddTime; }
		}

		/// <summary>
		/// Xml
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Xml
		{
			set { m_strXml = value; }
			get { return m_strXml; }
		}

		/// <summary>
		/// 时区ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int TimeZoneId
		{
			set { m_intTimeZoneId = value; }
			get { return m_intTimeZoneId; }
		}
	}
}
