/*
 * Holds the contribution template setting for one node: the node id, a template root directory,
 * the add time, the adding user and the update time. Its fields are reached only through plain
 * get/set properties.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 投稿模板 类 。
	/// </summary>
	[Serializable]
	public class RecomTemplateInfo
	{
		/// <summary>
		/// The class has no id field of its own; NodeId is the only identifier it carries.
		/// </summary>
		private int m_intNodeId = 0;
		private string m_strTemplateRoot = "";
		private DateTime m_datAddTime = GeneralData.NullDateTime;
		private int m_intAddUserId = 0;
		/// <summary>
		/// Unlike the add stamp, the update time has no matching update-user field; both times
		/// start at GeneralData.NullDateTime.
		/// </summary>
		private DateTime m_datUpdateTime = GeneralData.NullDateTime;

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
		/// 模板根目录
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string TemplateRoot
		{
			set { m_strTemplateRoot = value; }
			get { return m_strTemplateRoot; }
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
		/// 增加时的用户
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int AddUserId
		{
			set { m_intAddUserId = value; }
			get { return m_intAddUserId; }
		}

		/// <summary>
		/// 修改时间
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public DateTime UpdateTime
		{
			set { m_datUpdateTime = value; }
			get { return m_datUpdateTime; }
		}
	}
}
