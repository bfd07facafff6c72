// Stands in for the maker's Common.ConvertHelper<T>: DataTable rows to objects, columns to
// properties of the same name.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;

namespace Common
{
    public class ConvertHelper<T> where T : new()
    {
        /// <summary>
        /// One T per row. A column with no writable property of its name, and an empty cell, are
        /// skipped; text is converted to the property's type (invariant culture, enums by name).
        /// </summary>
        public List<T> ConvertToList(DataTable dt)
        {
            List<T> list = new List<T>();
            foreach (DataRow row in dt.Rows)
            {
                T item = new T();
                foreach (PropertyInfo pi in typeof(T).GetProperties())
                {
                    if (!pi.CanWrite || !dt.Columns.Contains(pi.Name) || row[pi.Name] == DBNull.Value) continue;
                    Type type = Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType;
                    object value = row[pi.Name];
                    pi.SetValue(item, type.IsEnum ? Enum.Parse(type, value.ToString()) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture), null);
                }
                list.Add(item);
            }
            return list;
        }
    }
}
