using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 节点类型实体类 。
	/// </summary> 

	[Serializable]
	public class NodeTypeInfo
	{
		/// <summary>
		/// 节点类型的ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int NodeTypeId
		{
			// NodeTypeId is the id that NodeInfo.NodeTypeId refers to.
			get { return m_intNodeTypeId; }
			set { m_intNodeTypeId = value; }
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

		//节点类型的ID
		private int m_intNodeTypeId = 0;
		//名称
		private string m_strName = "";
		//关键字
		private string m_strKeyWord = "";
	}
}
