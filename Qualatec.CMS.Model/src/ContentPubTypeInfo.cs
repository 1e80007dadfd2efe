/*
 * Holds one content publishing type record: an integer ID, a name, a static flag and a counter.
 * Each value is a property over a private field and is tagged DataAttribute(FieldType.Normal) for
 * Qualatec.Base mapping. Fields start at 0, empty string or false, so a new instance can be read
 * before anything is loaded.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 内容发布类型实体类 。
	/// </summary> 

	[Serializable]
	public class ContentPubTypeInfo
	{
		/// <summary>
		/// 内容发布类型的ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int ContentPubTypeId
		{
			get { return m_intContentPubTypeId; }
			set { m_intContentPubTypeId = value; }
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
		/// 是否静态
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public bool IsStatic
		{
			get { return m_blnIsStatic; }
			set { m_blnIsStatic = value; }
		}
		
		/// <summary>
		/// IIS处理次数
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int DisposeNum
		{
			// Stored as given with no range check, so negative values pass through unchanged.
			get { return m_intDisposeNum; }
			set { m_intDisposeNum = value; }
		}

		//内容发布类型的ID
		private int m_intContentPubTypeId = 0;
		//名称
		private string m_strName = "";
		//是否静态
		private bool m_blnIsStatic = false;
		//IIS处理次数
		private int m_intDisposeNum = 0;
	}
}
