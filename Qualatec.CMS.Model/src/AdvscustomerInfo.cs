/*
 * Holds one advertising customer record as a plain mutable object: an int id and seven contact
 * strings, each reached through a get/set property that checks nothing and carries
 * DataAttribute(FieldType.Normal). Because the class is [Serializable], its private fields are
 * what runtime serializers copy.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 广告客户 类 。
	/// </summary>
	[Serializable]
	public class AdvscustomerInfo
	{
		/// <summary>
		/// Starts at 0 until a caller assigns it; the setter takes any int, zero and negatives
		/// included.
		/// </summary>
		private int m_intCustomersID = 0;
		/// <summary>
		/// Every string field starts as "" rather than null, so a fresh instance never returns
		/// null; a setter can still store null because none of them checks its value.
		/// </summary>
		private string m_strCustomerName = "";
		private string m_strContact = "";
		private string m_strTel = "";
		private string m_strFax = "";
		private string m_strQQ = "";
		private string m_strMail = "";
		private string m_strAddress = "";

		/// <summary>
		/// CustomersID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int CustomersID
		{
			set { m_intCustomersID = value; }
			get { return m_intCustomersID; }
		}

		/// <summary>
		/// 客户名称
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string CustomerName
		{
			set { m_strCustomerName = value; }
			get { return m_strCustomerName; }
		}

		/// <summary>
		/// 联系人
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Contact
		{
			set { m_strContact = value; }
			get { return m_strContact; }
		}

		/// <summary>
		/// 手机
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Tel
		{
			set { m_strTel = value; }
			get { return m_strTel; }
		}

		/// <summary>
		/// 传真
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Fax
		{
			set { m_strFax = value; }
			get { return m_strFax; }
		}

		/// <summary>
		/// QQ
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string QQ
		{
			set { m_strQQ = value; }
			get { return m_strQQ; }
		}

		/// <summary>
		/// 电子邮件
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Mail
		{
			set { m_strMail = value; }
			get { return m_strMail; }
		}

		/// <summary>
		/// 地址
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Address
		{
			set { m_strAddress = value; }
			get { return m_strAddress; }
		}
	}
}
