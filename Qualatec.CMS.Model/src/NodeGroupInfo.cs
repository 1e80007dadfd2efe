/*
 * Represents a named group of nodes with an ID, a keyword and creator details. The member nodes
 * are held as one string in Nodeids rather than as a collection. Properties are plain wrappers
 * tagged for Qualatec.Base data mapping and default to 0, empty string or
 * GeneralData.NullDateTime.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 节点组实体类 。
	/// </summary> 

	[Serializable]
	public class NodeGroupInfo
	{
		/// <summary>
		/// 节点组的ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int NodeGroupId
		{
			get { return m_intNodeGroupId; }
			set { m_intNodeGroupId = value; }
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
		/// 名称
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Name
		{
			get { return m_strName; }
			set { m_strName = value; }
		}
		
		/// <summary>
		/// 节点ids
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Nodeids
		{
			// The string is stored as given; this class neither parses it nor checks its format,
			// so any splitting into IDs is left to callers.
			get { return m_strNodeids; }
			set { m_strNodeids = value; }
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
		/// 添加人
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int AddUserId
		{
			get { return m_intAddUserId; }
			set { m_intAddUserId = value; }
		}

		//节点组的ID
		private int m_intNodeGroupId = 0;
		//关键字
		private string m_strKeyWord = "";
		//名称
		private string m_strName = "";
		//节点ids
		private string m_strNodeids = "";
		//添加时间
		private DateTime m_datAddTime = GeneralData.NullDateTime;
		//添加人
		private int m_intAddUserId = 0;
	}
}
