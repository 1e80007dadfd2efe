/*
 * Holds a user's base record: an ID, a login name and password string, a display name, a bool Sex,
 * last-login and creation times, and a count of published content. Each property wraps a private
 * field tagged DataAttribute(FieldType.Normal) for Qualatec.Base mapping, with no validation or
 * derived values. Strings default to empty, numbers to 0, Sex to false and both times to
 * GeneralData.NullDateTime.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 用户基础信息实体类 。
	/// </summary> 

	[Serializable]
	public class UserBaseInfo
	{
		/// <summary>
		/// 用户基础信息的ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int UserBaseId
		{
			get { return m_intUserBaseId; }
			set { m_intUserBaseId = value; }
		}
		
		/// <summary>
		/// 登录名称
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string LogName
		{
			get { return m_strLogName; }
			set { m_strLogName = value; }
		}
		
		/// <summary>
		/// 登录密码
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string LogPWD
		{
			// LogPWD stores exactly the string it is given, and no transformation happens in this
			// class.
			get { return m_strLogPWD; }
			set { m_strLogPWD = value; }
		}
		
		/// <summary>
		/// 姓名
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Name
		{
			get { return m_strName; }
			set { m_strName = value; }
		}
		
		/// <summary>
		/// 性别
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public bool Sex
		{
			get { return m_blnSex; }
			set { m_blnSex = value; }
		}
		
		/// <summary>
		/// 最近登录时间
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public DateTime LastLogTime
		{
			get { return m_datLastLogTime; }
			set { m_datLastLogTime = value; }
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
		/// 发布内容数目
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int PubCount
		{
			// PubCount is a plain stored int that is not recomputed or incremented here, so it
			// reflects whatever value was last set.
			get { return m_intPubCount; }
			set { m_intPubCount = value; }
		}

		//用户基础信息的ID
		private int m_intUserBaseId = 0;
		//登录名称
		private string m_strLogName = "";
		//登录密码
		private string m_strLogPWD = "";
		//姓名
		private string m_strName = "";
		//性别
		private bool m_blnSex = false;
		//最近登录时间
		private DateTime m_datLastLogTime = GeneralData.NullDateTime;
		//添加时间
		private DateTime m_datAddTime = GeneralData.NullDateTime;
		//发布内容数目
		private int m_intPubCount = 0;
	}
}
