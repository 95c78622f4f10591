/*
 * Holds one gd_ row as a flat object with 65 scalar properties, each tagged with its source
 * column, plus a LaList collection of La rows. An instance is built only from a data source: the
 * IDataReader constructor hands the current row to the SetProperties extension, while the DataRow
 * constructor reads each gd_ column by name in declaration order. Neither constructor touches
 * LaList, so it stays null until a caller assigns it, for example with the
 * ObservableCollection<La> returned by LaRepository.GetGumasList.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using ConvenientLib.Common.Extensions;
using ConvenientLib.Common.Sqls;

namespace torteRio.Models {
    /// <summary>
    /// There is no parameterless constructor, so new Gd() does not compile and callers must supply
    /// a reader or a row.
    /// </summary>
    public class Gd {
        public long Auto { get; set; } // gd_auto
        public long Jrauto { get; set; } // gd_jrauto
        /// <summary>
        /// Every property except Auto, Jrauto, Acsign and Opsign is a string, so values arrive
        /// unconverted and any comparison on them is a text comparison unless the caller parses
        /// them first.
        /// </summary>
        public string Saup { get; set; } // gd_saup
        public string Weibgu { get; set; } // gd_weibgu
        public string Chart { get; set; } // gd_chart
        public string Yuhyung { get; set; } // gd_yuhyung
        public string Jinchal { get; set; } // gd_jinchal
        public string Ymd { get; set; } // gd_ymd
        public string Ibymd { get; set; } // gd_ibymd
        public string Time { get; set; } // gd_time
        public string Gubun { get; set; } // gd_gubun
        public string SebuGubun { get; set; } // gd_sebugubun
        public string Chk { get; set; } // gd_chk
        public string Jupymd { get; set; } // gd_jupymd
        public string Juptime { get; set; } // gd_juptime
        public string Jupchk { get; set; } // gd_jupchk
        public string Cymd { get; set; } // gd_cymd
        public string Ctime { get; set; } // gd_ctime
        public string Suname { get; set; } // gd_suname
        public string Jumin { get; set; } // gd_jumin
        public string Birthday { get; set; } // gd_birthday
        public string Sex { get; set; } // gd_sex
        public string Nai { get; set; } // gd_nai
        public string Bscode { get; set; } // gd_bscode
        public string Erchk { get; set; } // gd_erchk
        public string Spchk { get; set; } // gd_spchk
        public string Snchk { get; set; } // gd_snchk
        public string Techk { get; set; } // gd_techk
        public string Okchk { get; set; } // gd_okchk
        public string Chamgo { get; set; } // gd_chamgo
        public string Jinryochk { get; set; } // gd_jinryochk
        public string Username { get; set; } // gd_username
        public string Jusername { get; set; } // gd_jusername
        public string Cusername { get; set; } // gd_cusername
        public string Etc1 { get; set; } // gd_etc1
        public string Etc2 { get; set; } // gd_etc2
        public string Etc3 { get; set; } // gd_etc3
        public string Etc4 { get; set; } // gd_etc4
        public string Etc5 { get; set; } // gd_etc5
        public string Dc { get; set; } // gd_dc
        public string Progress { get; set; } // gd_progress
        public string Progressrtf { get; set; } // gd_progressrtf
        public string Indate { get; set; } // gd_indate
        public string Acdate { get; set; } // gd_acdate
        public string Opdate { get; set; } // gd_opdate
        public string Acuser { get; set; } // gd_acuser
        public string Opuser { get; set; } // gd_opuser
        /// <summary>
        /// Acsign and Opsign are the only binary properties and are read with Get&lt;byte[]&gt;, so
        /// code that shows or compares them works with raw bytes rather than text.
        /// </summary>
        public byte[] Acsign { get; set; } // gd_acsign
        public byte[] Opsign { get; set; } // gd_opsign
        public string Accert { get; set; } // gd_accert
        public string Opcert { get; set; } // gd_opcert
        public string Etc6 { get; set; } // gd_etc6
        public string Etc7 { get; set; } // gd_etc7
        public string Etc8 { get; set; } // gd_etc8
        public string Etc9 { get; set; } // gd_etc9
        public string Etc10 { get; set; } // gd_etc10
        public string Dursend { get; set; } // gd_dursend
        public string Etc11 { get; set; } // gd_etc11
        public string Etc12 { get; set; } // gd_etc12
        public string Etc13 { get; set; } // gd_etc13
        public string Etc14 { get; set; } // gd_etc14
        public string Etc15 { get; set; } // gd_etc15
        public string Joje { get; set; } // gd_joje
        public string Yakgubun { get; set; } // gd_yakgubun
        public string Ordergubun { get; set; } // gd_ordergubun

        /// <summary>
        /// Not tied to any gd_ column and never set by either constructor; as an
        /// ObservableCollection it raises change notifications when items are added or removed, so
        /// a bound list follows later changes.
        /// </summary>
        public ObservableCollection<La> LaList { get; set; }

        public Gd(IDataReader dr) {
            // SetProperties works on the reader's current row, so the caller must already have
            // advanced it with Read; LaList is not filled here either.
            this.SetProperties(dr);
        }

        public Gd(DataRow dr) {
            // Reads the 65 gd_ columns in the same order the properties are declared; a new column
            // needs both a property and a Get<T> line here whose type argument matches the
            // property, as long does for Auto and Jrauto.
            Auto = dr.Get<long>("gd_auto");
            Jrauto = dr.Get<long>("gd_jrauto");
            Saup = dr.Get<string>("gd_saup");
            Weibgu = dr.Get<string>("gd_weibgu");
            Chart = dr.Get<string>("gd_chart");
            Yuhyung = dr.Get<string>("gd_yuhyung");
            Jinchal = dr.Get<string>("gd_jinchal");
            Ymd = dr.Get<string>("gd_ymd");
            Ibymd = dr.Get<string>("gd_ibymd");
            Time = dr.Get<string>("gd_time");
            Gubun = dr.Get<string>("gd_gubun");
            SebuGubun = dr.Get<string>("gd_sebugubun");
            Chk = dr.Get<string>("gd_chk");
            Jupymd = dr.Get<string>("gd_jupymd");
            Juptime = dr.Get<string>("gd_juptime");
            Jupchk = dr.Get<string>("gd_jupchk");
            Cymd = dr.Get<string>("gd_cymd");
            Ctime = dr.Get<string>("gd_ctime");
            Suname = dr.Get<string>("gd_suname");
            Jumin = dr.Get<string>("gd_jumin");
            Birthday = dr.Get<string>("gd_birthday");
            Sex = dr.Get<string>("gd_sex");
            Nai = dr.Get<string>("gd_nai");
            Bscode = dr.Get<string>("gd_bscode");
            Erchk = dr.Get<string>("gd_erchk");
            Spchk = dr.Get<string>("gd_spchk");
            Snchk = dr.Get<string>("gd_snchk");
            Techk = dr.Get<string>("gd_techk");
            Okchk = dr.Get<string>("gd_okchk");
            Chamgo = dr.Get<string>("gd_chamgo");
            Jinryochk = dr.Get<string>("gd_jinryochk");
            Username = dr.Get<string>("gd_username");
            Jusername = dr.Get<string>("gd_jusername");
            Cusername = dr.Get<string>("gd_cusername");
            Etc1 = dr.Get<string>("gd_etc1");
            Etc2 = dr.Get<string>("gd_etc2");
            Etc3 = dr.Get<string>("gd_etc3");
            Etc4 = dr.Get<string>("gd_etc4");
            Etc5 = dr.Get<string>("gd_etc5");
            Dc = dr.Get<string>("gd_dc");
            Progress = dr.Get<string>("gd_progress");
            Progressrtf = dr.Get<string>("gd_progressrtf");
            Indate = dr.Get<string>("gd_indate");
            Acdate = dr.Get<string>("gd_acdate");
            Opdate = dr.Get<string>("gd_opdate");
            Acuser = dr.Get<string>("gd_acuser");
            Opuser = dr.Get<string>("gd_opuser");
            // The two signature columns use byte[] as the type argument, while every column other
            // than these and Auto and Jrauto is read as string.
            Acsign = dr.Get<byte[]>("gd_acsign");
            Opsign = dr.Get<byte[]>("gd_opsign");
            Accert = dr.Get<string>("gd_accert");
            Opcert = dr.Get<string>("gd_opcert");
            Etc6 = dr.Get<string>("gd_etc6");
            Etc7 = dr.Get<string>("gd_etc7");
            Etc8 = dr.Get<string>("gd_etc8");
            Etc9 = dr.Get<string>("gd_etc9");
            Etc10 = dr.Get<string>("gd_etc10");
            Dursend = dr.Get<string>("gd_dursend");
            Etc11 = dr.Get<string>("gd_etc11");
            Etc12 = dr.Get<string>("gd_etc12");
            Etc13 = dr.Get<string>("gd_etc13");
            Etc14 = dr.Get<string>("gd_etc14");
            Etc15 = dr.Get<string>("gd_etc15");
            Joje = dr.Get<string>("gd_joje");
            Yakgubun = dr.Get<string>("gd_yakgubun");
            Ordergubun = dr.Get<string>("gd_ordergubun");
        }
    }
}
