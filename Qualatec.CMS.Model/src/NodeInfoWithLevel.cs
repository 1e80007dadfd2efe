/*
 * Adds one tagged int, Level, to NodeInfo; it defaults to 0 so that a node can carry its tree
 * level alongside all its inherited fields.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 节点带层级数目实体类 。
	/// </summary> 

	[Serializable]
	public class NodeInfoWithLevel:NodeInfo
	{
		/// <summary>
		/// 树的层级
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int Level
		{
			get { return m_intLevel; }
			set { m_intLevel = value; }
		}

		//树的层级
		private int m_intLevel = 0;
	}
}
