// Stands in for the maker's Common.TypeHelper: reads an enum value's [Description] text.
using System;
using System.ComponentModel;
using System.Reflection;

namespace Common
{
    public class TypeHelper
    {
        private static readonly TypeHelper ins = new TypeHelper();

        public static TypeHelper GetIns()
        {
            return ins;
        }

        /// <summary>
        /// The [Description] of the value's field, or the value's name when it has none.
        /// </summary>
        public string GetDescription<T>(T value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            DescriptionAttribute attr = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attr == null ? value.ToString() : attr.Description;
        }
    }
}
