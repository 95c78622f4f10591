// Stand-in for the maker's shared library ConvenientLib (not served by any registry):
// logging to a file, SHA-256 text hashing and property copying.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ConvenientLib.Common.Utils
{
    public static class LogUtils
    {
        /// <summary>
        /// Appends the text with a time stamp to log.txt beside the program.
        /// </summary>
        public static void Save(string text)
        {
            File.AppendAllText(Path.Combine(AppContext.BaseDirectory, "log.txt"), $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {text}{Environment.NewLine}");
        }
    }
}

namespace ConvenientLib.Common.Cryption
{
    public static class Encrypt
    {
        /// <summary>
        /// Lower-case hex of the SHA-256 of the text's UTF-8 bytes.
        /// </summary>
        public static string Sha256(string text)
        {
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text ?? ""))).ToLowerInvariant();
        }
    }
}

namespace ConvenientLib.Common.Reflections
{
    public static class ReflectionExtensions
    {
        /// <summary>
        /// Copies each readable public property of source onto the writable property of the same
        /// name on target.
        /// </summary>
        public static void CopyClassProperties(this object target, object source)
        {
            if (target == null || source == null) return;
            foreach (var from in source.GetType().GetProperties())
            {
                var to = target.GetType().GetProperty(from.Name);
                if (from.CanRead && to != null && to.CanWrite && to.GetSetMethod() != null && to.PropertyType.IsAssignableFrom(from.PropertyType))
                    to.SetValue(target, from.GetValue(source));
            }
        }
    }
}
