/*
 * Holds one publishing time zone as an id, a name and a float time lag. Inside Qualatec.CMS.Model
 * this name hides System.TimeZoneInfo, so code there that needs the framework type must write
 * System.TimeZoneInfo.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 发布时区 类 。
	/// </summary>
	[Serializable]
	public class TimeZoneInfo
	{
		private int m_intTimeZoneId = 0;
		private string m_strName = "";
		/// <summary>
		/// TimeLag is a float, so fractional lags such as 5.5 fit; this class does not fix its
		/// unit.
		/// </summary>
		private float m_fltTimeLag = 0;

		/// <summary>
		/// TimeZoneId
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int TimeZoneId
		{
			set { m_intTimeZoneId = value; }
			get { return m_intTimeZoneId; }
		}

		/// <summary>
		/// 时区名称
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Name
		{
			set { m_strName = value; }
			get { return m_strName; }
		}

		/// <summary>
		/// 时间滞后值，负数表示时间提前。
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public float TimeLag
		{
			set { m_fltTimeLag = value; }
			get { return m_fltTimeLag; }
		}
	}
}
