using System;

namespace Qualatec.Base
{
    /// <summary>
    /// Kind of a model property that maps to a data column.
    /// </summary>
    public enum FieldType
    {
        Normal,
        Data,
        Int
    }

    /// <summary>
    /// Marks a model property that ModelHelper.LoadInfoData fills from the column of the same
    /// name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DataAttribute : Attribute
    {
        public DataAttribute(FieldType fieldType)
        {
            FieldType = fieldType;
        }

        public FieldType FieldType { get; private set; }
    }
}
