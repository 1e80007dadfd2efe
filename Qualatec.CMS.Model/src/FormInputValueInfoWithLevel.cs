/*
 * Adds an int Level to the fields inherited from FormInputValueInfo, and repeats [Serializable]
 * because that attribute is not inherited by subclasses.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 枚举数据 类 。
	/// </summary>
	[Serializable]
	public class FormInputValueInfoWithLevel:FormInputValueInfo 
	{
		private int m_intLevel = 0;

		/// <summary>
		/// Level
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int Level
		{
			set { m_intLevel = value; }
			get { return m_intLevel; }
		}
	}
}
