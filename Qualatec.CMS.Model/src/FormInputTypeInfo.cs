/*
 * Represents one form input type as a settable record: an int id, a name, the form item text, a
 * description, and who added it and when. Every property is a pass-through get/set pair marked
 * DataAttribute(FieldType.Normal), with no checks and no derived values.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 表单类型 类 。
	/// </summary>
	[Serializable]
	public class FormInputTypeInfo
	{
		private int m_intFormInputTypeId = 0;
		private string m_strName = "";
		/// <summary>
		/// FormItem is stored as free text; nothing here parses it or checks it against a set of
		/// known input kinds.
		/// </summary>
		private string m_strFormItem = "";
		private string m_strDescription = "";
		/// <summary>
		/// Starts at GeneralData.NullDateTime rather than default(DateTime); that value is what
		/// marks an add time that has not been set.
		/// </summary>
		private DateTime m_datAddTime = GeneralData.NullDateTime;
		private int m_intAddUserId = 0;

		/// <summary>
		/// FormInputTypeId
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int FormInputTypeId
		{
			set { m_intFormInputTypeId = value; }
			get { return m_intFormInputTypeId; }
		}

		/// <summary>
		/// Name
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Name
		{
			set { m_strName = value; }
			get { return m_strName; }
		}

		/// <summary>
		/// 表单类型
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string FormItem
		{
			set { m_strFormItem = value; }
			get { return m_strFormItem; }
		}

		/// <summary>
		/// 备注信息
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Description
		{
			set { m_strDescription = value; }
			get { return m_strDescription; }
		}

		/// <summary>
		/// 添加时间
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public DateTime AddTime
		{
			set { m_datAddTime = value; }
			get { return m_datAddTime; }
		}

		/// <summary>
		/// 添加的用户
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int AddUserId
		{
			set { m_intAddUserId = value; }
			get { return m_intAddUserId; }
		}
	}
}
