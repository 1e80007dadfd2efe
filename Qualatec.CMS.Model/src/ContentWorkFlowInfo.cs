/*
 * Carries one content workflow record with an integer ID, a name and a description, each a
 * property over a private field tagged DataAttribute(FieldType.Normal). The defaults of 0 and
 * empty string keep a fresh instance free of nulls until a setter is given null.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 内容工作流实体类 。
	/// </summary> 

	[Serializable]
	public class ContentWorkFlowInfo
	{
		/// <summary>
		/// 内容工作流的ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int ContentWorkFlowId
		{
			get { return m_intContentWorkFlowId; }
			set { m_intContentWorkFlowId = value; }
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
		/// 描述
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Description
		{
			get { return m_strDescription; }
			set { m_strDescription = value; }
		}

		//内容工作流的ID
		private int m_intContentWorkFlowId = 0;
		//名称
		private string m_strName = "";
		//描述
		private string m_strDescription = "";
	}
}
