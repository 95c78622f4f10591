/*
 * Carries one row of computer, chart, date-text and type fields plus a DateTime value. It can only
 * be built from a reader, through DataReaderEx.SetProperties, because no parameterless constructor
 * exists.
 */
using ConvenientLib.Common.Sqls;
using System;
using System.Data;

namespace torteRio.Models
{
    public class TabletCall
    {
        public string Computer      { get; set; }
        public string Chart         { get; set; }
        public string Ymd           { get; set; }
        public string Yuhyung       { get; set; }
        public string Jinchal       { get; set; }
        public DateTime Date        { get; set; }

        public TabletCall(IDataReader dr)
        {
            DataReaderEx.SetProperties(this, dr);
        }
    }
}
