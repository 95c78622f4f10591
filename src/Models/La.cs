/*
 * Represents one la_ row joined with four ch_ columns, as produced by the LEFT JOIN in
 * LaRepository.GetGumasList. Both constructors load the la_ values, through SetProperties for a
 * reader and by explicit column name for a DataRow, then read ch_yscode, ch_myung, ch_chk and
 * ch_mcodegubun by name, and finally fall back from SubMyung to ChMyung when SubMyung is blank.
 * Because the join is a LEFT JOIN, a ch row with no matching la row still yields an La whose la_
 * columns are NULL, and the fallback can then supply the name from the ch side.
 */
using System.Data;
using ConvenientLib.Common.Extensions;
using ConvenientLib.Common.Sqls;

namespace torteRio.Models {
    public class La {
        public long Auto { get; set; } // la_auto
        /// <summary>
        /// GdAuto and ChAuto are the values the repository join matches against ch_gdauto and
        /// ch_auto, linking each result to the ch row it was joined with.
        /// </summary>
        public long GdAuto { get; set; } // la_gdauto
        public long ChAuto { get; set; } // la_chauto
        public long JyAuto { get; set; } // la_jyauto
        public string Key { get; set; } // la_key
        /// <summary>
        /// Dup is the last sort key in GetGumasList, ordering la rows whose ch_ sort columns are
        /// equal.
        /// </summary>
        public int Dup { get; set; } // la_dup
        public string BarNo { get; set; } // la_barno
        public string YsCode { get; set; } // la_yscode
        public string SubCode { get; set; } // la_subcode
        public string SubMyung { get; set; } // la_submyung
        public string Chk { get; set; } // la_chk
        public string BeginYmd { get; set; } // la_beginymd
        public string FinishYmd { get; set; } // la_finishymd
        public string Values { get; set; } // la_values
        public string Jungsang { get; set; } // la_jungsang
        public string Chamgo { get; set; } // la_chamgo
        public string Abnormal { get; set; } // la_abnormal
        public string Danwi { get; set; } // la_danwi
        public int EquipNo { get; set; } // la_equipno
        public string EquipComputer { get; set; } // la_equipcomputer
        public int EquipLink { get; set; } // la_equiplink
        public string MidCode { get; set; } // la_midcode
        public string SampleType { get; set; } // la_sampletype
        public string Labs { get; set; } // la_labs
        public string LinkNo { get; set; } // la_linkno
        public string Bartype { get; set; } // la_bartype
        public string UserName { get; set; } // la_username
        public string Etc1 { get; set; } // la_etc1
        public string Etc2 { get; set; } // la_etc2
        public string Etc3 { get; set; } // la_etc3
        public string Etc4 { get; set; } // la_etc4
        public string Etc5 { get; set; } // la_etc5
        public string Dc { get; set; } // la_dc
        public string InDate { get; set; } // la_indate
        public string AcDate { get; set; } // la_acdate
        public string OpDate { get; set; } // la_opdate
        public string AcUser { get; set; } // la_acuser
        public string OpUser { get; set; } // la_opuser
        public byte[] AcSign { get; set; } // la_acsign
        public byte[] OpSign { get; set; } // la_opsign
        public string AcCert { get; set; } // la_accert
        public string OpCert { get; set; } // la_opcert
        public string Etc6 { get; set; } // la_etc6
        public string Etc7 { get; set; } // la_etc7
        public string Etc8 { get; set; } // la_etc8
        public string Etc9 { get; set; } // la_etc9
        public string Etc10 { get; set; } // la_etc10

        /// <summary>
        /// These four hold ch_ columns from the joined table, not la_ ones, so the source query has
        /// to select them alongside the la_ columns, as GetGumasList does with SELECT *.
        /// </summary>
        public string ChYsCode { get; set; } // ch_yscode
        public string ChMyung { get; set; } // ch_myung
        public string ChChk { get; set; } // ch_chk
        public string ChMCodeGubun { get; set; } // ch_mcodegubun
        public La(IDataReader dr) {
            this.SetProperties(dr);

            // Read after SetProperties and before the fallback below, because the fallback needs
            // ChMyung already set.
            this.ChYsCode = dr.Get<string>("ch_yscode");
            this.ChMyung = dr.Get<string>("ch_myung");
            this.ChChk = dr.Get<string>("ch_chk");
            this.ChMCodeGubun = dr.Get<string>("ch_mcodegubun");



            // IsNullOrWhiteSpace treats null, empty and blank text alike: a SubMyung of " " with
            // ChMyung "ABC" becomes "ABC", while a non-blank SubMyung is kept even if ChMyung
            // differs. If ChMyung is blank as well, SubMyung takes that blank value.
            if(string.IsNullOrWhiteSpace(this.SubMyung)){
                this.SubMyung = this.ChMyung;
            }
        }
        /// <summary>
        /// Gives the same result as the reader constructor, but every la_ column is read by name,
        /// so a new la_ property needs a line here while the reader path depends on SetProperties.
        /// </summary>
        public La(DataRow dr) {
            Auto = dr.Get<long>("la_auto");
            GdAuto = dr.Get<long>("la_gdauto");
            ChAuto = dr.Get<long>("la_chauto");
            JyAuto = dr.Get<long>("la_jyauto");
            Key = dr.Get<string>("la_key");
            Dup = dr.Get<int>("la_dup");
            BarNo = dr.Get<string>("la_barno");
            YsCode = dr.Get<string>("la_yscode");
            SubCode = dr.Get<string>("la_subcode");
            SubMyung = dr.Get<string>("la_submyung");
            Chk = dr.Get<string>("la_chk");
            BeginYmd = dr.Get<string>("la_beginymd");
            FinishYmd = dr.Get<string>("la_finishymd");
            Values = dr.Get<string>("la_values");
            Jungsang = dr.Get<string>("la_jungsang");
            Chamgo = dr.Get<string>("la_chamgo");
            Abnormal = dr.Get<string>("la_abnormal");
            Danwi = dr.Get<string>("la_danwi");
            EquipNo = dr.Get<int>("la_equipno");
            EquipComputer = dr.Get<string>("la_equipcomputer");
            EquipLink = dr.Get<int>("la_equiplink");
            MidCode = dr.Get<string>("la_midcode");
            SampleType = dr.Get<string>("la_sampletype");
            Labs = dr.Get<string>("la_labs");
            LinkNo = dr.Get<string>("la_linkno");
            Bartype = dr.Get<string>("la_bartype");
            UserName = dr.Get<string>("la_username");
            Etc1 = dr.Get<string>("la_etc1");
            Etc2 = dr.Get<string>("la_etc2");
            Etc3 = dr.Get<string>("la_etc3");
            Etc4 = dr.Get<string>("la_etc4");
            Etc5 = dr.Get<string>("la_etc5");
            Dc = dr.Get<string>("la_dc");
            InDate = dr.Get<string>("la_indate");
            AcDate = dr.Get<string>("la_acdate");
            OpDate = dr.Get<string>("la_opdate");
            AcUser = dr.Get<string>("la_acuser");
            OpUser = dr.Get<string>("la_opuser");
            // The two signature columns are the only binary ones and use byte[] as the type
            // argument.
            AcSign = dr.Get<byte[]> ("la_acsign");
            OpSign = dr.Get<byte[]> ("la_opsign");
            AcCert = dr.Get<string>("la_accert");
            OpCert = dr.Get<string>("la_opcert");
            Etc6 = dr.Get<string>("la_etc6");
            Etc7 = dr.Get<string>("la_etc7");
            Etc8 = dr.Get<string>("la_etc8");
            Etc9 = dr.Get<string>("la_etc9");
            Etc10 = dr.Get<string>("la_etc10");

            ChYsCode = dr.Get<string>("ch_yscode");
            ChMyung = dr.Get<string>("ch_myung");
            ChChk = dr.Get<string>("ch_chk");
            ChMCodeGubun = dr.Get<string>("ch_mcodegubun");

            // Same fallback as in the reader constructor; it has to stay after the ch_ reads so
            // that ChMyung is already set.
            if(string.IsNullOrWhiteSpace(this.SubMyung)){
                this.SubMyung = this.ChMyung;
            }
        }
    }
}
