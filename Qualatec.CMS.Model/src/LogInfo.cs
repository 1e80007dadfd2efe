/*
 * Stores one log entry: an id, an int type code, free-text detail, and the time and user that
 * added it. It is a plain serializable holder whose properties store and return values unchanged.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 登录日志 类 。
	/// </summary>
	[Serializable]
	public class LogInfo
	{
		private int m_intLogId = 0;
		/// <summary>
		/// Type is a bare int with no enum in this class, so the meaning of each code is set by the
		/// code that writes the log entries.
		/// </summary>
		private int m_intType = 0;
		private string m_strDetail = "";
		private DateTime m_datAddTime = GeneralData.NullDateTime;
		private int m_intAddUserId = 0;

		/// <summary>
		/// LogId
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int LogId
		{
			set { m_intLogId = value; }
			get { return m_intLogId; }
		}

		/// <summary>
		/// Type
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int Type
		{
			set { m_intType = value; }
			get { return m_intType; }
		}

		/// <summary>
		/// Detail
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Detail
		{
			set { m_strDetail = value; }
			get { return m_strDetail; }
		}

		/// <summary>
		/// 添加时间
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public DateTime AddTime
		{
			set { m_datAddTime = value; }
			get { return m_datAddTime; }
		}

		/// <summary>
		/// 添加该记录的人
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int AddUserId
		{
			set { m_intAddUserId = value; }
			get { return m_intAddUserId; }
		}
	}
}
