using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 推荐表 （Recom）实体类 。
	/// </summary> 

	[Serializable]
	public class RecomInfo
	{
		/// <summary>
		/// ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int RecommendId
		{
			// RecommendId maps to the Recom table per the summary, with only a name and a detail
			// text.
			get { return m_intRecommendId; }
			set { m_intRecommendId = value; }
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
		/// 详细
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Detail
		{
			get { return m_strDetail; }
			set { m_strDetail = value; }
		}

		//ID
		private int m_intRecommendId = 0;
		//名称
		private string m_strName = "";
		//详细
		private string m_strDetail = "";
	}
}
