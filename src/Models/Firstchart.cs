/*
 * Holds one record made of chart, patient, date and time fields plus a series of history, plan,
 * sign and audit text columns. The reader-based constructor passes this instance and the reader to
 * DataReaderEx.SetProperties to fill it. The parameterless constructor leaves every property at
 * its default. DateString joins the date and time text into one display form.
 */
using ConvenientLib.Common.Sqls;
using System;
using System.Data;

namespace torteRio.Models
{
    public class FirstChart
    {
        public double Auto              { get; set; }
        public string Saup              { get; set; }
        public string Chart             { get; set; }
        public string Suname            { get; set; }
        public string Weibgu            { get; set; }
        public string Yuhyung           { get; set; }
        public string Jinchal           { get; set; }
        public string Fymd              { get; set; }
        public string Time              { get; set; }
        public string Sex               { get; set; }
        public string Age               { get; set; }
        public string Cc                { get; set; }
        public string Pi                { get; set; }
        public string Phx               { get; set; }
        public string Shx               { get; set; }
        public string Fhx               { get; set; }
        public string Ros               { get; set; }
        public string Plan              { get; set; }
        public string Inuser            { get; set; }
        public string Indate            { get; set; }
        public string Insign            { get; set; }
        public string Upuser            { get; set; }
        public string Update            { get; set; }
        public string Upsign            { get; set; }
        public string Dcuser            { get; set; }
        public string Dcdate            { get; set; }
        public string Dcsign            { get; set; }
        public string Dc                { get; set; }
        public string Etc1              { get; set; }
        public string Etc2              { get; set; }
        public string Etc3              { get; set; }
        public string Etc4              { get; set; }
        public string Etc5              { get; set; }

        /// <summary>
        /// Virtual so a derived type can override it; nothing in this class assigns it.
        /// </summary>
        public virtual string JinchalMyung { get; set; }

        public string DateString {
            get {
                // Fymd and Time are concatenated and parsed as yyyyMMddHHmm, so an 8-digit date
                // plus a 4-digit time, 12 characters in all, is expected. If the text is null, has
                // a different length or includes seconds, the parse result is ignored and dt stays
                // DateTime.MinValue, which is then formatted instead.
                DateTime.TryParseExact(Fymd + Time, "yyyyMMddHHmm", null, System.Globalization.DateTimeStyles.None, out DateTime dt);
                return dt.ToString("yyyy-MM-dd HH:mm");
            }
        }

        public FirstChart() { }

        public FirstChart(IDataReader dr)
        {
            DataReaderEx.SetProperties(this, dr);
        }
    }
}
