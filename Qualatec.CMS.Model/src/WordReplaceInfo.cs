/*
 * Defines one word replacement rule: an id, a name, the old and new text, the node ids it covers,
 * its add time and user, and an int type. The class only stores these values; nothing here applies
 * the replacement, parses Nodeids or interprets Type.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 文字替换 类 。
	/// </summary>
	[Serializable]
	public class WordReplaceInfo
	{
		private int m_intWordReplaceId = 0;
		private string m_strWordReplaceName = "";
		/// <summary>
		/// OldValue and NewValue start as "", and the setters accept an empty OldValue, so code
		/// that runs the replacement must decide what an empty search text means.
		/// </summary>
		private string m_strOldValue = "";
		private string m_strNewValue = "";
		/// <summary>
		/// Nodeids holds a list of node ids as a single string; this class defines neither its
		/// separator nor its format.
		/// </summary>
		private string m_strNodeids = "";
		private DateTime m_datAddTime = GeneralData.NullDateTime;
		private int m_intAddUserId = 0;
		/// <summary>
		/// Type starts at 0, and this class has no enum naming its values.
		/// </summary>
		private int m_intType = 0;

		/// <summary>
		/// WordReplaceId
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int WordReplaceId
		{
			set { m_intWordReplaceId = value; }
			get { return m_intWordReplaceId; }
		}

		/// <summary>
		/// WordReplaceName
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string WordReplaceName
		{
			set { m_strWordReplaceName = value; }
			get { return m_strWordReplaceName; }
		}

		/// <summary>
		/// OldValue
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string OldValue
		{
			set { m_strOldValue = value; }
			get { return m_strOldValue; }
		}

		/// <summary>
		/// NewValue
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string NewValue
		{
			set { m_strNewValue = value; }
			get { return m_strNewValue; }
		}

		/// <summary>
		/// 文字替换有效的范围节点列表
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Nodeids
		{
			set { m_strNodeids = value; }
			get { return m_strNodeids; }
		}

		/// <summary>
		/// 文字替换增加时间
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public DateTime AddTime
		{
			set { m_datAddTime = value; }
			get { return m_datAddTime; }
		}

		/// <summary>
		/// 文字替换增加时用户ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int AddUserId
		{
			set { m_intAddUserId = value; }
			get { return m_intAddUserId; }
		}

		/// <summary>
		/// 文字替换类型
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int Type
		{
			set { m_intType = value; }
			get { return m_intType; }
		}
	}
}
