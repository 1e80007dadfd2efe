/*
 * Serializable data holder for one user row, where each property is tagged with
 * DataAttribute(FieldType.Normal) and its summary names the user-table column it maps to. Each
 * property simply reads or writes a private field that starts with a default value. These defaults
 * are 0, false, empty strings and GeneralData.NullDateTime, so a fresh instance never holds null
 * strings until a setter stores one. The Serializable attribute allows instances to be
 * binary-serialized as whole objects.
 */
using System;

using Qualatec.Base;

namespace Qualatec.CMS.UserManage
{
    /// <summary>
    /// 实体对象：AdminUserInfo
    /// </summary>
    [Serializable]
    public class AdminUserInfo
    {
		#region data
        /// <summary>
        /// Stays 0 on a new instance until it is loaded or assigned, so 0 marks an object that
        /// holds no stored row's id.
        /// </summary>
        private int m_intUserBaseId = 0;
        private string m_strLogName = "";
        private string m_strLogPWD = "";
        private string m_strName = "";
        /// <summary>
        /// False by default, which the Sex summary maps to the 0 value.
        /// </summary>
        private bool m_blnSex = false;
        /// <summary>
        /// GeneralData.NullDateTime marks "no time set", since DateTime cannot be null; AddTime
        /// below uses the same sentinel.
        /// </summary>
        private DateTime m_datLastLogTime = GeneralData.NullDateTime;
        private DateTime m_datAddTime = GeneralData.NullDateTime;
        private int m_intPubCount = 0;
        /// <summary>
        /// A single string, defaulting to empty; how the ids inside it are separated is not defined
        /// by this class.
        /// </summary>
        private string m_strPermissionIds = "";
        /// <summary>
        /// Also a string with an empty default; the class stores it as given and never parses it.
        /// </summary>
        private string m_strNodeIds = "";
		#endregion
		
		#region contructor

		/// <summary>
		/// 构造方法
		/// </summary>
        public AdminUserInfo() { }
		#endregion
		
	#region properties
	
 		#region UserBaseId
		/// <summary>
		/// 用户编号
        /// 1.获取或设置 用户编号，供你存取使用。
        /// 2.对应表（列）：gem_User_UserBase.UserBaseId (Int32)
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int UserBaseId {
			get {return  m_intUserBaseId ;}
			set {m_intUserBaseId = value;}
		}
 		#endregion
		
 		#region LogName
		/// <summary>
		/// 登录名
        /// 1.获取或设置 登录名，供你存取使用。
        /// 2.对应表（列）：gem_User_UserBase.LogName (NVarchar)
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string LogName {
			get {return  m_strLogName ;}
			// Setters do no validation, so assigning null replaces the empty-string default with
			// null.
			set {m_strLogName = value;}
		}
 		#endregion
		
 		#region LogPWD
		/// <summary>
		/// 登录密码
        /// 1.获取或设置 登录密码，供你存取使用。
        /// 2.对应表（列）：gem_User_UserBase.LogPWD (NVarchar)
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string LogPWD {
			get {return  m_strLogPWD ;}
			set {m_strLogPWD = value;}
		}
 		#endregion
		
 		#region Name
		/// <summary>
		/// 用户名
        /// 1.获取或设置 用户名，供你存取使用。
        /// 2.对应表（列）：gem_User_UserBase.Name (NVarchar)
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Name {
			get {return  m_strName ;}
			set {m_strName = value;}
		}
 		#endregion
		
 		#region Sex
		/// <summary>
		/// 1:男;0:女
        /// 1.获取或设置 1:男;0:女，供你存取使用。
        /// 2.对应表（列）：gem_User_UserBase.Sex (Bit)
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public bool Sex {
			get {return  m_blnSex ;}
			set {m_blnSex = value;}
		}
 		#endregion
		
 		#region LastLogTime
		/// <summary>
        /// 2.对应表（列）：gem_User_UserBase.LastLogTime (DateTime)
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public DateTime LastLogTime {
			get {return  m_datLastLogTime ;}
			set {m_datLastLogTime = value;}
		}
 		#endregion
		
 		#region AddTime
		/// <summary>
        /// 2.对应表（列）：gem_User_UserBase.AddTime (DateTime)
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public DateTime AddTime {
			get {return  m_datAddTime ;}
			set {m_datAddTime = value;}
		}
 		#endregion
		
		#region PubCount
		/// <summary>
		/// 个人原创文章数
        /// 1.获取或设置 个人原创文章数，供你存取使用。
        /// 2.对应表（列）：gem_User_UserBase.PubCount (Int)
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int PubCount {
			get {return  m_intPubCount ;}
			set {m_intPubCount = value;}
		}
		#endregion
		
		#region PermissionIds
		/// <summary>
        /// 2.对应表（列）：gem_User_UserBase.PermissionIds (NVarchar)
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string PermissionIds {
			get {return  m_strPermissionIds ;}
			set {m_strPermissionIds = value;}
		}
		#endregion
		
		#region NodeIds
		/// <summary>
		/// 用户对栏目的权限
        /// 1.获取或设置 用户对栏目的权限，供你存取使用。
        /// 2.对应表（列）：gem_User_UserBase.NodeIds (NVarchar)
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string NodeIds {
			get {return  m_strNodeIds ;}
			set {m_strNodeIds = value;}
		}
		#endregion
		
		#endregion
    }
}
