/*
 * Describes one uploaded file attached to content: the node, content item and attribute it belongs
 * to, plus its path, category, size and who added it and when. Every property reads and writes a
 * private field tagged for Qualatec.Base data mapping. FileRoot is the only setter that changes
 * its input, because it stores the path lowercased. DateTime fields start at
 * GeneralData.NullDateTime and strings start as empty strings.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 发布内容的上传文件实体类 。
	/// </summary> 

	[Serializable]
	public class ContentUpFileInfo
	{
		/// <summary>
		/// 上传文件的ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int ContentUpFileId
		{
			get { return m_intContentUpFileId; }
			set { m_intContentUpFileId = value; }
		}
		
		/// <summary>
		/// 节点ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int NodeID
		{
			get { return m_intNodeID; }
			set { m_intNodeID = value; }
		}
		
		/// <summary>
		/// 内容ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int ContentId
		{
			get { return m_intContentId; }
			set { m_intContentId = value; }
		}
		
		/// <summary>
		/// 内容上传文件物理路径
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string FileRoot
		{
			get { return m_strFileRoot; }
			// Lowercasing here means every read sees one casing; for example, setting
			// "Up/Img/A.JPG" stores "up/img/a.jpg". ToLower uses the current culture, and a null
			// value throws NullReferenceException instead of being stored.
			set { m_strFileRoot = value.ToLower(); }
		}
		
		/// <summary>
		/// 上传文件的分类关键字
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public string Category
		{
			get { return m_strCategory; }
			set { m_strCategory = value; }
		}
		
		/// <summary>
		/// 属性ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int AttributeID
		{
			get { return m_intAttributeID; }
			set { m_intAttributeID = value; }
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
		/// 添加人ID
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public int AddUserId
		{
			get { return m_intAddUserId; }
			set { m_intAddUserId = value; }
		}
		
		/// <summary>
		/// 文件大小
		/// </summary>
		[DataAttribute(FieldType.Normal)]
		public decimal FileSize
		{
			// Held as a decimal, so fractional sizes are kept; this class fixes no unit for the
			// value.
			get { return m_decFileSize; }
			set { m_decFileSize = value; }
		}

		//上传文件的ID
		private int m_intContentUpFileId = 0;
		//节点ID
		private int m_intNodeID = 0;
		//内容ID
		private int m_intContentId = 0;
		//内容上传文件物理路径
		private string m_strFileRoot = "";
		//上传文件的分类关键字
		private string m_strCategory = "";
		//属性ID
		private int m_intAttributeID = 0;
		//添加时间
		private DateTime m_datAddTime = GeneralData.NullDateTime;
		//添加人ID
		private int m_intAddUserId = 0;
		//文件大小
		private decimal m_decFileSize = 0;
	}
}
