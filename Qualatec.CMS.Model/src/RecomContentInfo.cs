/*
 * Records one content contribution: which content item, whether it was anonymous, the adding
 * user's id and name, when it was added, whether it has been audited, and an IP string. It is a
 * passive serializable holder, and its flags and user fields are independent, so setting one
 * property never changes another.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 投稿情况 类 。
	/// </summary>
	[Serializable]
	public class RecomContentInfo
	{
		private int m_intRecomId = 0;
		private int m_intContentId = 0;
		/// <summary>
		/// IsAnonymity is stored apart from AddUserId and UserName; setting it to true clears
		/// neither, so code that shows a contribution must check the flag itself.
		/// </summary>
		private bool m_blnIsAnonymity = false;
		private int m_intAddUserId = 0;
		private string m_strUserName = "";
		private DateTime m_datAddTime = GeneralData.NullDateTime;
		/// <summary>
		/// IsAudit starts false, so a newly built record reads as not yet audited until a caller
		/// sets it.
		/// </summary>
		private bool m_blnIsAudit = false;
		/// <summary>
		/// IP is free text; the setter checks no IPv4 or IPv6 format.
		/// </summary>
		private string m_strIP = "";

		/// <summary>
		/// RecomId
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int RecomId
		{
			set { m_intRecomId = value; }
			get { return m_intRecomId; }
		}

		/// <summary>
		/// 投稿内容ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int ContentId
		{
			set { m_intContentId = value; }
			get { return m_intContentId; }
		}

		/// <summary>
		/// 是否匿名
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public bool IsAnonymity
		{
			set { m_blnIsAnonymity = value; }
			get { return m_blnIsAnonymity; }
		}

		/// <summary>
		/// 增加时用户ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int AddUserId
		{
			set { m_intAddUserId = value; }
			get { return m_intAddUserId; }
		}

		/// <summary>
		/// 增加时的用户
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string UserName
		{
			set { m_strUserName = value; }
			get { return m_strUserName; }
		}

		/// <summary>
		/// 增加时间
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public DateTime AddTime
		{
			set { m_datAddTime = value; }
			get { return m_datAddTime; }
		}

		/// <summary>
		/// 记录是否已经审阅过
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public bool IsAudit
		{
			set { m_blnIsAudit = value; }
			get { return m_blnIsAudit; }
		}

		/// <summary>
		/// IP
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string IP
		{
			set { m_strIP = value; }
			get { return m_strIP; }
		}
	}
}
