// Stand-in for the maker's shared library ConvenientLib (not served by any registry):
// typed column reads on data rows and readers, and bytes to bitmap.
using System;
using System.Data;
using System.Drawing;
using System.IO;

namespace ConvenientLib.Common.Extensions
{
    public static class DataExtensions
    {
        public static T Get<T>(this DataRow dr, string column)
        {
            return (T)ConvertValue(dr[column], typeof(T));
        }

        public static T Get<T>(this IDataReader dr, string column)
        {
            return (T)ConvertValue(dr[column], typeof(T));
        }

        public static object Get(this IDataReader dr, string column)
        {
            return dr[column];
        }

        public static Bitmap ToBitmap(this byte[] bytes)
        {
            if (bytes == null) return null;
            // A bitmap needs its stream for its whole life, so a copy is returned instead.
            using (var ms = new MemoryStream(bytes))
            using (var loaded = new Bitmap(ms))
            {
                return new Bitmap(loaded);
            }
        }

        /// <summary>
        /// DBNull and null give the type's default (null for text, 0 for numbers).
        /// </summary>
        internal static object ConvertValue(object value, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value is DBNull)
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if (target.IsInstanceOfType(value))
                return value;
            if (target == typeof(string))
                return value is byte[] b ? System.Text.Encoding.UTF8.GetString(b) : Convert.ToString(value);
            if (target.IsEnum)
                return Enum.Parse(target, Convert.ToString(value));
            return Convert.ChangeType(value, target);
        }
    }
}
