using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 节点内容分类实体类 。
	/// </summary> 

	[Serializable]
	public class NodeContentSortInfo
	{
		/// <summary>
		/// 节点内容分类的ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int NodeContentSortId
		{
			// String fields start as "" rather than null, and DateTime fields start at
			// GeneralData.NullDateTime, so a fresh record can be read without null checks. Every
			// property is tagged DataAttribute(FieldType.Normal) for the data mapping in
			// Qualatec.Base.
			get { return m_intNodeContentSortId; }
			set { m_intNodeContentSortId = value; }
		}
		
		/// <summary>
		/// 节点ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int NodeId
		{
			get { return m_intNodeId; }
			set { m_intNodeId = value; }
		}
		
		/// <summary>
		/// 关键字
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string KeyWord
		{
			// KeyWord is a plain string with no format or uniqueness checks in this class.
			get { return m_strKeyWord; }
			set { m_strKeyWord = value; }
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
		/// 描述
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Description
		{
			get { return m_strDescription; }
			set { m_strDescription = value; }
		}
		
		/// <summary>
		/// 添加时间
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public DateTime AddTime
		{
			get { return m_datAddTime; }
			set { m_datAddTime = value; }
		}
		
		/// <summary>
		/// 添加人ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int AddUserId
		{
			get { return m_intAddUserId; }
			set { m_intAddUserId = value; }
		}

		//节点内容分类的ID
		private int m_intNodeContentSortId = 0;
		//节点ID
		private int m_intNodeId = 0;
		//关键字
		private string m_strKeyWord = "";
		//名称
		private string m_strName = "";
		//描述
		private string m_strDescription = "";
		//添加时间
		private DateTime m_datAddTime = GeneralData.NullDateTime;
		//添加人ID
		private int m_intAddUserId = 0;
	}
}
