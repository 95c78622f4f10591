/*
 * Maps one dd_ database row onto a plain data object, either through the SetProperties extension
 * on an open IDataReader or through explicit by-name reads from a DataRow. The DataRow path names
 * every column as dd_ plus the lowercased property name, while the reader path leaves the mapping
 * to SetProperties, so a property added here also needs a matching line in the DataRow constructor
 * to be filled there.
 */
using System.Data;
using ConvenientLib.Common.Extensions;
using ConvenientLib.Common.Sqls;

namespace torteRio.Models {
    public class Dd {
        public string Saup { get; set; }
        public string Weibgu { get; set; }
        public string Chart { get; set; }
        public string Yuhyung { get; set; }
        public string Jinchal { get; set; }
        public string Ymd { get; set; }
        public string Ibymd { get; set; }
        public int Dup { get; set; }
        public string Chojae { get; set; }
        public string Gubun { get; set; }
        public string Code { get; set; }
        public string Myung { get; set; }
        public string Ilto { get; set; }
        public string Haesu { get; set; }
        public string Chongto { get; set; }
        public string Yongbup { get; set; }
        public string Gupyeo { get; set; }
        public string Yewe { get; set; }
        public string Gyobu { get; set; }
        public string Username { get; set; }
        public string Chamgo { get; set; }
        public string Hcode { get; set; }
        public string Mcode { get; set; }
        public long Seq { get; set; }
        public long Mcseq { get; set; }
        public string Etc1 { get; set; }
        public string Etc2 { get; set; }
        public string Etc3 { get; set; }
        public string Etc4 { get; set; }
        public string Etc5 { get; set; }

        /// <summary>
        /// Leaves every string property null and Dup, Seq and Mcseq at zero, for callers that fill
        /// the object themselves.
        /// </summary>
        public Dd() { }

        public Dd(IDataReader dr) {
            // Reads from the reader's current row, so the caller must already have called Read and
            // had it return true before constructing.
            this.SetProperties(dr);
        }

        public Dd(DataRow dr) {
            // Each value is read under its dd_ column name with Get<T>, and the type argument has
            // to match the property, as with int for Dup and long for Seq and Mcseq below.
            this.Saup = dr.Get<string>("dd_saup");
            this.Weibgu = dr.Get<string>("dd_weibgu");
            this.Chart = dr.Get<string>("dd_chart");
            this.Yuhyung = dr.Get<string>("dd_yuhyung");
            this.Jinchal = dr.Get<string>("dd_jinchal");
            this.Ymd = dr.Get<string>("dd_ymd");
            this.Ibymd = dr.Get<string>("dd_ibymd");
            this.Dup = dr.Get<int>("dd_dup");
            this.Chojae = dr.Get<string>("dd_chojae");
            this.Gubun = dr.Get<string>("dd_gubun");
            this.Code = dr.Get<string>("dd_code");
            this.Myung = dr.Get<string>("dd_myung");
            this.Ilto = dr.Get<string>("dd_ilto");
            this.Haesu = dr.Get<string>("dd_haesu");
            this.Chongto = dr.Get<string>("dd_chongto");
            this.Yongbup = dr.Get<string>("dd_yongbup");
            this.Gupyeo = dr.Get<string>("dd_gupyeo");
            this.Yewe = dr.Get<string>("dd_yewe");
            this.Gyobu = dr.Get<string>("dd_gyobu");
            this.Username = dr.Get<string>("dd_username");
            this.Chamgo = dr.Get<string>("dd_chamgo");
            this.Hcode = dr.Get<string>("dd_hcode");
            this.Mcode = dr.Get<string>("dd_mcode");
            this.Seq = dr.Get<long>("dd_seq");
            this.Mcseq = dr.Get<long>("dd_mcseq");
            this.Etc1 = dr.Get<string>("dd_etc1");
            this.Etc2 = dr.Get<string>("dd_etc2");
            this.Etc3 = dr.Get<string>("dd_etc3");
            this.Etc4 = dr.Get<string>("dd_etc4");
            this.Etc5 = dr.Get<string>("dd_etc5");
        }
    }
}
