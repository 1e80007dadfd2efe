/*
 * Holds one field definition as a serializable record of plain values: integer ids, strings for
 * names, type text and default value, and bool flags. Each public property reads and writes its
 * own private backing field with no checks. Each property carries DataAttribute(FieldType.Data).
 * Clone produces a copy that can be changed without affecting the source.
 */
using System;
using Qualatec.Base;
namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 类ModelFieldInfo。
	/// </summary>
	[System.Serializable]
	public class ModelFieldInfo:ICloneable
	{
		#region ICloneable 成员

		/// <summary>
		/// Returns a shallow copy made by MemberwiseClone. Every member is an int, a bool or an
		/// immutable string, so setting a property on the copy never changes the original. The copy
		/// keeps the runtime type, so a derived instance clones as the derived type.
		/// </summary>
		public virtual object Clone()
		{
			return this.MemberwiseClone(); 
		}

		#endregion
		public ModelFieldInfo()
		{}

		/// <summary>
		/// Backing fields start at 0, an empty string or false. A new instance never returns null
		/// from a string property unless null is assigned later, and the setters do not reject
		/// null.
		/// </summary>
		private int m_intModelFieldId=0;
		private int m_intFormInputTypeId=0;
		private int m_intFormInputLimitTypeId=0;
		private int m_intFormInputValueTypeId=0;
		private int m_intModelId=0;
		private string m_strName="";
		private string m_strFieldName="";
		private string m_strFieldTypeStr="";
		/// <summary>
		/// Starts at 0, and nothing here ties this value to the length of DefaultValue or of any
		/// other string.
		/// </summary>
		private int m_intFieldLength=0;
		private string m_strDefaultValue="";
		private int m_intDisplayOrder=0;
		private bool m_blnIsContribute=false;
		private bool m_blnIsSearch=false;
		private bool m_blnIsCollect=false;
		private bool m_blnIsEdit=false;
		/// <summary>
		/// These flags are independent of each other and of other instances; nothing here limits
		/// how many fields are marked.
		/// </summary>
		private bool m_blnIsTitleField=false;
		private bool m_blnIsMainField=false;
		private bool m_blnFieldListDisplay=false;
		private string m_strFieldInputPicker="";

		/// <summary>
		/// Each property below passes straight through to one backing field; no setter checks
		/// ranges, lengths or duplicates.
		/// </summary>
		[DataAttribute(FieldType.Data)]
		public int ModelFieldId
		{
			get
			{
				return this.m_intModelFieldId;
			}
			set
			{
				this.m_intModelFieldId=value;
			}
		}
		[DataAttribute(FieldType.Data)]
		public int FormInputTypeId
		{
			get
			{
				return this.m_intFormInputTypeId;
			}
			set
			{
				this.m_intFormInputTypeId=value;
			}
		}
		[DataAttribute(FieldType.Data)]
		public int FormInputLimitTypeId
		{
			get
			{
				return this.m_intFormInputLimitTypeId;
			}
			set
			{
				this.m_intFormInputLimitTypeId=value;
			}
		}
		[DataAttribute(FieldType.Data)]
		public int FormInputValueTypeId
		{
			get
			{
				return this.m_intFormInputValueTypeId;
			}
			set
			{
				this.m_intFormInputValueTypeId=value;
			}
		}
		[DataAttribute(FieldType.Data)]
		public int ModelId
		{
			get
			{
				return this.m_intModelId;
			}
			set
			{
				this.m_intModelId=value;
			}
		}
		[DataAttribute(FieldType.Data)]
		public string Name
		{
			get
			{
				return this.m_strName;
			}
			set
			{
				this.m_strName=value;
			}
		}
		[DataAttribute(FieldType.Data)]
		public string FieldName
		{
			get
			{
				return this.m_strFieldName;
			}
			set
			{
				this.m_strFieldName=value;
			}
		}
		[DataAttribute(FieldType.Data)]
		public string FieldTypeStr
		{
			get
			{
				return this.m_strFieldTypeStr;
			}
			set
			{
				this.m_strFieldTypeStr=value;
			}
		}
		[DataAttribute(FieldType.Data)]
		public int FieldLength
		{
			get
			{
				return this.m_intFieldLength;
			}
			set
			{
				this.m_intFieldLength=value;
			}
		}
		[DataAttribute(FieldType.Data)]
		public string DefaultValue
		{
			get
			{
				return this.m_strDefaultValue;
			}
			set
			{
				this.m_strDefaultValue=value;
			}
		}
		[DataAttribute(FieldType.Data)]
		public int DisplayOrder
		{
			get
			{
				return this.m_intDisplayOrder;
			}
			set
			{
				this.m_intDisplayOrder=value;
			}
		}
		[DataAttribute(FieldType.Data)]
		public bool IsContribute
		{
			get
			{
				return this.m_blnIsContribute;
			}
			set
			{
				this.m_blnIsContribute=value;
			}
		}
		[DataAttribute(FieldType.Data)]
		public bool IsSearch
		{
			get
			{
				return this.m_blnIsSearch;
			}
			set
			{
				this.m_blnIsSearch=value;
			}
		}
		[DataAttribute(FieldType.Data)]
		public bool IsCollect
		{
			get
			{
				return this.m_blnIsCollect;
			}
			set
			{
				this.m_blnIsCollect=value;
			}
		}
		[DataAttribute(FieldType.Data)]
		public bool IsEdit
		{
			get
			{
				return this.m_blnIsEdit;
			}
			set
			{
				this.m_blnIsEdit=value;
			}
		}
		[DataAttribute(FieldType.Data)]
		public bool IsTitleField
		{
			get
			{
				return this.m_blnIsTitleField;
			}
			set
			{
				this.m_blnIsTitleField=value;
			}
		}
		[DataAttribute(FieldType.Data)]
		public bool IsMainField
		{
			get
			{
				return this.m_blnIsMainField;
			}
			set
			{
				this.m_blnIsMainField=value;
			}
		}
		[DataAttribute(FieldType.Data)]
		public bool FieldListDisplay
		{
			get
			{
				return this.m_blnFieldListDisplay;
			}
			set
			{
				this.m_blnFieldListDisplay=value;
			}
		}
		[DataAttribute(FieldType.Data)]
		public string FieldInputPicker
		{
			get
			{
				return this.m_strFieldInputPicker;
			}
			set
			{
				this.m_strFieldInputPicker=value;
			}
		}
	}
}
