/*
 * Describes one content model: its id, its name, the name of its extension table, a description,
 * and add and update stamps, each made of a time and a user id. Every property is a plain field
 * accessor carrying DataAttribute(FieldType.Normal). The class does not fill in the stamps itself
 * and does not tie TableName to any other object.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 内容模型 类 。
	/// </summary>
	[Serializable]
	public class ModelInfo
	{
		private int m_intModelId = 0;
		private string m_strName = "";
		/// <summary>
		/// TableName holds a table name as plain text; nothing here checks that it is non-empty or
		/// that such a table exists.
		/// </summary>
		private string m_strTableName = "";
		private string m_strDescription = "";
		/// <summary>
		/// Both times start at GeneralData.NullDateTime, so a model that is never updated keeps
		/// that value in UpdateTime unless a caller sets it.
		/// </summary>
		private DateTime m_datAddTime = GeneralData.NullDateTime;
		private int m_intAddUserId = 0;
		private DateTime m_datUpdateTime = GeneralData.NullDateTime;
		private int m_intUpdateUserId = 0;

		/// <summary>
		/// ModelId
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int ModelId
		{
			set { m_intModelId = value; }
			get { return m_intModelId; }
		}

		/// <summary>
		/// 模型名称
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Name
		{
			set { m_strName = value; }
			get { return m_strName; }
		}

		/// <summary>
		/// 扩展表的名称
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string TableName
		{
			set { m_strTableName = value; }
			get { return m_strTableName; }
		}

		/// <summary>
		/// 模型说明
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Description
		{
			set { m_strDescription = value; }
			get { return m_strDescription; }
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
		/// 增加时的用户ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int AddUserId
		{
			set { m_intAddUserId = value; }
			get { return m_intAddUserId; }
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
		/// 更新时的用户ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int UpdateUserId
		{
			set { m_intUpdateUserId = value; }
			get { return m_intUpdateUserId; }
		}
	}
}
