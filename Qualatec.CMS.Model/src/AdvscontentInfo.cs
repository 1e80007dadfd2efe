using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 广告内容实体类 。
	/// </summary> 

	[Serializable]
	public class AdvscontentInfo
	{
		/// <summary>
		/// 广告ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int AdID
		{
			// AdID is the key that AdvshitInfo.AdID refers to.
			get { return m_intAdID; }
			set { m_intAdID = value; }
		}
		
		/// <summary>
		/// 客户
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int CustomersID
		{
			get { return m_intCustomersID; }
			set { m_intCustomersID = value; }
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
		/// 展现方式 0文字 1图片 2inner 3js 4页面
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int ShowModel
		{
			// ShowModel takes the codes 0–4 listed above. Other ints are accepted without a check.
			get { return m_intShowModel; }
			set { m_intShowModel = value; }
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
		/// 添加人
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int AddUserId
		{
			get { return m_intAddUserId; }
			set { m_intAddUserId = value; }
		}
		
		/// <summary>
		/// 修改时间
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public DateTime UpdateTime
		{
			get { return m_datUpdateTime; }
			set { m_datUpdateTime = value; }
		}
		
		/// <summary>
		/// 修改人
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int UpdateUserId
		{
			get { return m_intUpdateUserId; }
			set { m_intUpdateUserId = value; }
		}
		
		/// <summary>
		/// 是否生效
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public bool IsValid
		{
			// IsValid defaults to false, so a new advert starts out not in effect until it is set.
			get { return m_blnIsValid; }
			set { m_blnIsValid = value; }
		}
		
		/// <summary>
		/// 投放到期日
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public DateTime MaturityTime
		{
			// MaturityTime starts at GeneralData.NullDateTime. Nothing here compares it with
			// IsValid or with the current time.
			get { return m_datMaturityTime; }
			set { m_datMaturityTime = value; }
		}
		
		/// <summary>
		/// 点击数
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int Hits
		{
			// Hits is a plain int and is not incremented by this class.
			get { return m_intHits; }
			set { m_intHits = value; }
		}
		
		/// <summary>
		/// 描述
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Detial
		{
			// The property is spelled Detial, and that spelling is the mapped name.
			get { return m_strDetial; }
			set { m_strDetial = value; }
		}
		
		/// <summary>
		/// 跳转页名称
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string PageName
		{
			// PageName and Redirect are stored without any URL check.
			get { return m_strPageName; }
			set { m_strPageName = value; }
		}
		
		/// <summary>
		/// 链接
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Redirect
		{
			get { return m_strRedirect; }
			set { m_strRedirect = value; }
		}

		//广告ID
		private int m_intAdID = 0;
		//客户
		private int m_intCustomersID = 0;
		//名称
		private string m_strName = "";
		//展现方式 0文字 1图片 2inner 3js 4页面
		private int m_intShowModel = 0;
		//添加时间
		private DateTime m_datAddTime = GeneralData.NullDateTime;
		//添加人
		private int m_intAddUserId = 0;
		//修改时间
		private DateTime m_datUpdateTime = GeneralData.NullDateTime;
		//修改人
		private int m_intUpdateUserId = 0;
		//是否生效
		private bool m_blnIsValid = false;
		//投放到期日
		private DateTime m_datMaturityTime = GeneralData.NullDateTime;
		//点击数
		private int m_intHits = 0;
		//描述
		private string m_strDetial = "";
		//跳转页名称
		private string m_strPageName = "";
		//链接
		private string m_strRedirect = "";
	}
}
