/*
 * Represents one progress-note row: identifiers, date and time, note text and RTF, extra columns,
 * and audit fields with byte-array signs. The reader constructor delegates filling to
 * DataReaderEx.SetProperties. Detail holds the user name and jinchal display name, which are not
 * columns of the row. DateString formats the stored date and time for display.
 */
using ConvenientLib.Common.Sqls;
using System;
using System.Data;

namespace torteRio.Models
{
    public class ProgressNote
    {
        public long Auto        { get; set; }
        public string Gubun     { get; set; }
        public string Saup      { get; set; }
        public string Weibgu    { get; set; }
        public string Chart     { get; set; }
        public string Yuhyung   { get; set; }
        public string Jinchal   { get; set; }
        public string Ymd       { get; set; }
        public string Ibymd     { get; set; }
        /// <summary>
        /// Unlike the other identifying fields, this is numeric rather than text.
        /// </summary>
        public int Dup          { get; set; }

        public string Time      { get; set; }
        public string Progress  { get; set; }
        public string Rtf       { get; set; }
        public string Username  { get; set; }
        public string Etc1      { get; set; }
        public string Etc2      { get; set; }
        public string Etc3      { get; set; }
        public string Etc4      { get; set; }
        public string Etc5      { get; set; }
        public string Dc        { get; set; }
        public string Indate    { get; set; }
        public string Update    { get; set; }
        public string Dcdate    { get; set; }
        public string Inuser    { get; set; }
        public string Upuser    { get; set; }
        public string Dcuser    { get; set; }
        public byte[] Insign    { get; set; }
        public byte[] Upsign    { get; set; }
        public byte[] Dcsign    { get; set; }
        public string Incert    { get; set; }
        public string Upcert    { get; set; }
        public string Dccert    { get; set; }
        public string Etc6      { get; set; }
        public string Etc7      { get; set; }
        public string Etc8      { get; set; }
        public string Etc9      { get; set; }
        public string Etc10     { get; set; }

        private DetailData _detail;
        public DetailData Detail {
            // Lazily creates an empty DetailData on first read, so callers can set Detail.UserName
            // without a null check. Assigning null resets it, and the next read creates a fresh
            // instance.
            get {
                if (_detail == null)
                    _detail = new DetailData();
                return _detail;
            }
            set { _detail = value; }
        }

        public string DateString {
            get {
                // Expects Ymd as 8 digits and Time as 6 digits including seconds, 14 characters in
                // total. A 4-digit Time fails the parse and leaves DateTime.MinValue. Seconds are
                // parsed but dropped in the output format.
                DateTime.TryParseExact(Ymd + Time, "yyyyMMddHHmmss", 
                    null, System.Globalization.DateTimeStyles.None, out DateTime dt);
                return dt.ToString("yyyy-MM-dd HH:mm");
            }
        }

        public class DetailData
        {
            public string UserName      { get; set; }
            public string JinchalMyung  { get; set; }
        }

        public ProgressNote() { }

        public ProgressNote(IDataReader dr)
        {
            DataReaderEx.SetProperties(this, dr);
        }
    }

}
