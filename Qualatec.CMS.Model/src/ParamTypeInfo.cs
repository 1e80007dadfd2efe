/*
 * Holds one custom parameter type with an ID, a name, a keyword and an IsSysParam flag. Each is a
 * property over a private field tagged for Qualatec.Base data mapping.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 自定义参数类型实体类 。
	/// </summary> 

	[Serializable]
	public class ParamTypeInfo
	{
		/// <summary>
		/// 自定义参数类型的ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int ParamTypeId
		{
			get { return m_intParamTypeId; }
			set { m_intParamTypeId = value; }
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
		/// 是否为系统内置参数
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public bool IsSysParam
		{
			// Defaults to false, so a new instance counts as not built-in until the flag is set,
			// and nothing here prevents changing it later.
			get { return m_blnIsSysParam; }
			set { m_blnIsSysParam = value; }
		}

		//自定义参数类型的ID
		private int m_intParamTypeId = 0;
		//名称
		private string m_strName = "";
		//关键字
		private string m_strKeyWord = "";
		//是否为系统内置参数
		private bool m_blnIsSysParam = false;
	}
}
