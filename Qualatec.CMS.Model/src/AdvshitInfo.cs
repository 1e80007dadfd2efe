using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 广告ＩＰ记录表。留存到月初删除。(AdvshitInfo)实体类 。
	/// </summary> 

	[Serializable]
	public class AdvshitInfo
	{
		/// <summary>
		/// ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int HID
		{
			// Per the class summary, this is a visit log per advert and IP, kept until the start
			// of the month and then removed.
			get { return m_intHID; }
			set { m_intHID = value; }
		}
		
		/// <summary>
		/// 广告
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int AdID
		{
			// AdID points to AdvscontentInfo.AdID.
			get { return m_intAdID; }
			set { m_intAdID = value; }
		}
		
		/// <summary>
		/// 添加时间
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public DateTime AddTime
		{
			get { return m_datAddTime; }
			set { m_datAddTime = value; }
		}
		
		/// <summary>
		/// ip
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string ip
		{
			// The IP is kept as a plain string with no format check.
			get { return m_strip; }
			set { m_strip = value; }
		}
		
		/// <summary>
		/// 添加人
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int AddUserId
		{
			get { return m_intAddUserId; }
			set { m_intAddUserId = value; }
		}

		//ID
		private int m_intHID = 0;
		//广告
		private int m_intAdID = 0;
		//添加时间
		private DateTime m_datAddTime = GeneralData.NullDateTime;
		//ip
		private string m_strip = "";
		//添加人
		private int m_intAddUserId = 0;
	}
}
