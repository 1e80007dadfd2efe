/*
 * Extends the field record with a TableName string that starts empty. Cloning copies it together
 * with every inherited value in one shallow MemberwiseClone.
 */
using System;
using Qualatec.Base;
namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 类ModelFieldInfoWithTableName。
	/// </summary>
	[System.Serializable]
	public class ModelFieldInfoWithTableName:ModelFieldInfo,ICloneable
	{
		public ModelFieldInfoWithTableName()
		{}

		private string m_strTableName="";

		[DataAttribute(FieldType.Data)]
		public string TableName
		{
			get
			{
				return this.m_strTableName;
			}
			set
			{
				this.m_strTableName=value;
			}
		}
		public override object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
