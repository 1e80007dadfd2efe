/*
 * Holds one enumerated form value: its id, the type it belongs to, a parent id, the value text, a
 * status and its order among values of the same type. Properties only store and return their
 * fields. FormInputValueInfoWithLevel extends this class with a Level field.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 枚举数据 类 。
	/// </summary>
	[Serializable]
	public class FormInputValueInfo
	{
		private int m_intFormInputValueId = 0;
		private int m_intFormInputValueTypeId = 0;
		/// <summary>
		/// ParentId starts at 0 and is a bare int; values form a tree only if the code filling them
		/// builds one, since nothing here looks up or checks the parent.
		/// </summary>
		private int m_intParentId = 0;
		private string m_strName = "";
		private int m_intStatus = 0;
		/// <summary>
		/// Duplicate DisplayOrder values within one type are not rejected here, so two values can
		/// share a position.
		/// </summary>
		private int m_intDisplayOrder = 0;

		/// <summary>
		/// FormInputValueId
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int FormInputValueId
		{
			set { m_intFormInputValueId = value; }
			get { return m_intFormInputValueId; }
		}

		/// <summary>
		/// 枚举类型
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int FormInputValueTypeId
		{
			set { m_intFormInputValueTypeId = value; }
			get { return m_intFormInputValueTypeId; }
		}

		/// <summary>
		/// 所属类型
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int ParentId
		{
			set { m_intParentId = value; }
			get { return m_intParentId; }
		}

		/// <summary>
		/// 枚举数据的值
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Name
		{
			set { m_strName = value; }
			get { return m_strName; }
		}

		/// <summary>
		/// 状态
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int Status
		{
			set { m_intStatus = value; }
			get { return m_intStatus; }
		}

		/// <summary>
		/// 同类中的排序
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int DisplayOrder
		{
			set { m_intDisplayOrder = value; }
			get { return m_intDisplayOrder; }
		}
	}
}
