// Stand-in for the maker's shared library ConvenientLib (not served by any registry):
// fills an object's properties from the current row of a data reader.
using System;
using System.Data;
using System.Reflection;

namespace ConvenientLib.Common.Sqls
{
    public static class DataReaderEx
    {
        /// <summary>
        /// Sets each writable property whose name matches, ignoring case, the column name after its
        /// first '_' (or the whole name where there is none). DBNull gives the property's default.
        /// </summary>
        public static void SetProperties(this object target, IDataReader dr)
        {
            var flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
            for (int i = 0; i < dr.FieldCount; i++)
            {
                string column = dr.GetName(i);
                string name = column.Substring(column.IndexOf('_') + 1);
                PropertyInfo property = target.GetType().GetProperty(name, flags);
                if (property == null || !property.CanWrite || property.GetSetMethod() == null)
                    continue;
                property.SetValue(target, ConvenientLib.Common.Extensions.DataExtensions.ConvertValue(dr.GetValue(i), property.PropertyType));
            }
        }
    }
}
