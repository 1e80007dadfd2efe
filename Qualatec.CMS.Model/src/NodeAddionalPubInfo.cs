/*
 * Describes an extra publishing target for a node. NodeId links it to a node, Template names the
 * template it replaces, and PubName, PageName, SelfPSN, SelfPSNURL, Root and Url hold the output
 * naming, location and address strings. The add and update user IDs and times record who created
 * and last changed the record. All properties are plain get/set wrappers tagged
 * DataAttribute(FieldType.Normal) for Qualatec.Base mapping, and no validation or link between
 * fields is enforced here. Strings start empty, IDs start at 0 and both times start at
 * GeneralData.NullDateTime.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 节点扩展发布实体类 。
	/// </summary> 

	[Serializable]
	public class NodeAddionalPubInfo
	{
		/// <summary>
		/// 节点扩展发布ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int NodeAddionalPubId
		{
			get { return m_intNodeAddionalPubId; }
			set { m_intNodeAddionalPubId = value; }
		}
		
		/// <summary>
		/// 节点ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int NodeId
		{
			// Stays 0 until set, and nothing here checks that the ID refers to an existing node.
			get { return m_intNodeId; }
			set { m_intNodeId = value; }
		}
		
		/// <summary>
		/// 所要替代的模板
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Template
		{
			get { return m_strTemplate; }
			set { m_strTemplate = value; }
		}
		
		/// <summary>
		/// 发布名称
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string PubName
		{
			get { return m_strPubName; }
			set { m_strPubName = value; }
		}
		
		/// <summary>
		/// 发布页面
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string PageName
		{
			get { return m_strPageName; }
			set { m_strPageName = value; }
		}
		
		/// <summary>
		/// 发布位置
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string SelfPSN
		{
			// SelfPSN and SelfPSNURL are separate strings, so setting one does not update the
			// other. Callers must keep the location and its link in step.
			get { return m_strSelfPSN; }
			set { m_strSelfPSN = value; }
		}
		
		/// <summary>
		/// 发布链接
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string SelfPSNURL
		{
			get { return m_strSelfPSNURL; }
			set { m_strSelfPSNURL = value; }
		}
		
		/// <summary>
		/// 发布根
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Root
		{
			// Root is stored verbatim with no trailing-separator or casing normalization, unlike
			// the lowercasing that ContentUpFileInfo applies to FileRoot.
			get { return m_strRoot; }
			set { m_strRoot = value; }
		}
		
		/// <summary>
		/// 访问链接
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Url
		{
			get { return m_strUrl; }
			set { m_strUrl = value; }
		}
		
		/// <summary>
		/// 说明
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Intro
		{
			get { return m_strIntro; }
			set { m_strIntro = value; }
		}
		
		/// <summary>
		/// 修改时间
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public DateTime UpdateTime
		{
			// UpdateTime and AddTime both start at GeneralData.NullDateTime and neither setter
			// stamps the clock, so callers must set them explicitly.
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

		//节点扩展发布ID
		private int m_intNodeAddionalPubId = 0;
		//节点ID
		private int m_intNodeId = 0;
		//所要替代的模板
		private string m_strTemplate = "";
		//发布名称
		private string m_strPubName = "";
		//发布页面
		private string m_strPageName = "";
		//发布位置
		private string m_strSelfPSN = "";
		//发布链接
		private string m_strSelfPSNURL = "";
		//发布根
		private string m_strRoot = "";
		//访问链接
		private string m_strUrl = "";
		//说明
		private string m_strIntro = "";
		//修改时间
		private DateTime m_datUpdateTime = GeneralData.NullDateTime;
		//修改人
		private int m_intUpdateUserId = 0;
		//添加时间
		private DateTime m_datAddTime = GeneralData.NullDateTime;
		//添加人
		private int m_intAddUserId = 0;
	}
}
