/*
 * Models a form input limit type with an ID, a display name, a keyword and a regular expression
 * string in RegStr. All of them are plain properties tagged for Qualatec.Base mapping, with 0 or
 * empty-string defaults.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 表单输入限制类型实体类 。
	/// </summary> 

	[Serializable]
	public class FormInputLimitTypeInfo
	{
		/// <summary>
		/// 表单输入限制类型的ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int FormInputLimitTypeId
		{
			get { return m_intFormInputLimitTypeId; }
			set { m_intFormInputLimitTypeId = value; }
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
		/// 正则表达式
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string RegStr
		{
			// The pattern is kept as raw text and nothing here compiles or validates it, so an
			// invalid expression is stored unchanged.
			get { return m_strRegStr; }
			set { m_strRegStr = value; }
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

		//表单输入限制类型的ID
		private int m_intFormInputLimitTypeId = 0;
		//名称
		private string m_strName = "";
		//正则表达式
		private string m_strRegStr = "";
		//关键字
		private string m_strKeyWord = "";
	}
}
