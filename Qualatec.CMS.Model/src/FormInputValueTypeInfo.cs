/*
 * Holds one form input value type: an ID, name, keyword, integer step, description, and the
 * creation time and user. Each property wraps a private field and carries
 * DataAttribute(FieldType.Normal) for mapping in Qualatec.Base. Integers default to 0, strings to
 * empty and AddTime to GeneralData.NullDateTime, so a new instance reports no creation time until
 * one is set.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 表单输入值类型实体类 。
	/// </summary> 

	[Serializable]
	public class FormInputValueTypeInfo
	{
		/// <summary>
		/// 表单输入限制值类型的ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int FormInputValueTypeId
		{
			get { return m_intFormInputValueTypeId; }
			set { m_intFormInputValueTypeId = value; }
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
		/// 步增值
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int Step
		{
			// Step is an unchecked int: zero is the default and negative values are accepted as
			// they are.
			get { return m_intStep; }
			set { m_intStep = value; }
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
			// Compare AddTime with GeneralData.NullDateTime to tell an unset time from a real one.
			get { return m_datAddTime; }
			set { m_datAddTime = value; }
		}
		
		/// <summary>
		/// 添加人ＩＤ
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int AddUserId
		{
			get { return m_intAddUserId; }
			set { m_intAddUserId = value; }
		}

		//表单输入限制值类型的ID
		private int m_intFormInputValueTypeId = 0;
		//名称
		private string m_strName = "";
		//关键字
		private string m_strKeyWord = "";
		//步增值
		private int m_intStep = 0;
		//描述
		private string m_strDescription = "";
		//添加时间
		private DateTime m_datAddTime = GeneralData.NullDateTime;
		//添加人ＩＤ
		private int m_intAddUserId = 0;
	}
}
