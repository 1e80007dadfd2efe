using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;

namespace Qualatec.Base
{
    /// <summary>
    /// 实体类辅助
    /// </summary>
    public static class ModelHelper
    {
        /// <summary>
        /// Fills the properties of info that carry a DataAttribute from the reader's current row:
        /// each from the column of the same name (case ignored), converted to the property's
        /// type. A column the reader lacks, or a DBNull, leaves the property as it is.
        /// </summary>
        public static void LoadInfoData(object info, IDataReader reader)
        {
            Dictionary<string, int> columns = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < reader.FieldCount; i++)
                columns[reader.GetName(i)] = i;

            foreach (PropertyInfo property in info.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                int ordinal;
                if (!property.CanWrite || !property.IsDefined(typeof(DataAttribute), true) || !columns.TryGetValue(property.Name, out ordinal))
                    continue;
                object value = reader.GetValue(ordinal);
                if (value == null || value is DBNull)
                    continue;
                property.SetValue(info, ChangeType(value, property.PropertyType), null);
            }
        }

        private static object ChangeType(object value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsInstanceOfType(value))
                return value;
            if (type.IsEnum)
                return value is string ? Enum.Parse(type, (string)value, true) : Enum.ToObject(type, value);
            if (type == typeof(bool) && value is string)
                return (string)value == "1" || string.Equals((string)value, "true", StringComparison.OrdinalIgnoreCase);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
