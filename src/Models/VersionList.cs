/*
 * A plain data holder is built from one DataRow of version records. Each property is read from a
 * column with the matching vl_ name through the Get<T> DataRow extension. All the columns are read
 * as strings except Convfile, which holds binary content.
 */
using System;
using System.Data;
using ConvenientLib.Common.Extensions;

namespace torteRio.Src.Models
{
    public class VersionList
    {
        public string? Gubun { get; set; }
        public string? Version { get; set; }
        public string? Date { get; set; }
        public string? Conversion { get; set; }
        public byte[]? Convfile { get; set; }
        public string? Subject { get; set; }
        public string? Note { get; set; }
        public string? Etc1 { get; set; }
        public string? Etc2 { get; set; }
        public string? Etc3 { get; set; }

        /// <summary>
        /// The row must contain every listed vl_ column, because the constructor reads all ten
        /// unconditionally.
        /// </summary>
        public VersionList(DataRow dr)
        {
            Gubun = dr.Get<string>("vl_gubun");
            Version = dr.Get<string>("vl_version");
            Date = dr.Get<string>("vl_date");
            Conversion = dr.Get<string>("vl_conversion");
            Convfile = dr.Get<byte[]>("vl_convfile");
            Subject = dr.Get<string>("vl_subject");
            Note = dr.Get<string>("vl_note");
            Etc1 = dr.Get<string>("vl_etc1");
            Etc2 = dr.Get<string>("vl_etc2");
            Etc3 = dr.Get<string>("vl_etc3");
        }
    }
}
