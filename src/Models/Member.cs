/*
 * Describes a user row: identity, password, sign, certificate, lock and audit columns. It can be
 * filled either from an IDataReader through DataReaderEx.SetProperties or from a DataRow by
 * explicit user_-prefixed column names. PJinchal derives a filter value from Bu and Jinchal; the
 * repository reads it from Global.Member to narrow patient queries. ToUsrR converts the member
 * into a userRecord for the certificate setup routine.
 */
using System.Data;

using ConvenientLib.Common.Sqls;
using ConvenientLib.Common.Extensions;
using pelnodexVarSetup.clsVarSetup;
using pelnodexModCommon;


namespace torteRio.Models
{
    public class Member
    {
        public string Id        { get; set; }
        public string Pass      { get; set; }
        public string Jinchal   { get; set; }
        public string Bu        { get; set; }
        public string Name      { get; set; }
        public string Jungji    { get; set; }
        public string Part      { get; set; }
        public byte[] Sign      { get; set; }
        public string Signpath  { get; set; }
        public string Etc1    { get; set; }
        public string Etc2    { get; set; }
        public string Indate  { get; set; }
        public string Pwdate  { get; set; }
        public string Etc3    { get; set; }
        public string Etc4    { get; set; }
        public string Etc5    { get; set; }
        public string Certid  { get; set; }
        public string Certpass    { get; set; }
        public string Certdn  { get; set; }
        public string Certssn     { get; set; }
        public string Certstatus  { get; set; }
        public string Certsymd    { get; set; }
        public string Certeymd    { get; set; }
        public string Certnumber  { get; set; }
        public string Certdate    { get; set; }
        public string Lock  { get; set; }
        public string Lockdate    { get; set; }
        public string Prevpass    { get; set; }
        public string Ymd   { get; set; }
        public string Inmanager   { get; set; }
        public string Upmanager   { get; set; }
        public string Etc6    { get; set; }
        public string Etc7    { get; set; }
        public string Etc8    { get; set; }
        public string Etc9    { get; set; }
        public string Etc10   { get; set; }

        /// <summary>
        /// Yields Jinchal only when Bu is exactly "06"; any other Bu, including null, gives an
        /// empty string. The empty private setter discards assignments, so the value is always
        /// computed from Bu and Jinchal.
        /// </summary>
        public string PJinchal {
            get {
                return (Bu != "06") ? "": Jinchal;
            }
            private set { }
        }


        public Member() { }

        /// <summary>
        /// Fills the properties by handing this instance and the reader to
        /// DataReaderEx.SetProperties; the reader's lifetime remains with the caller.
        /// </summary>
        public Member(IDataReader dr)
        {
            DataReaderEx.SetProperties(this, dr);
        }

        /// <summary>
        /// Copies the identity fields into a new userRecord. Jinchal goes into SeBu, and the
        /// Bu-dependent PJinchal goes into Jinchal, so a member whose Bu is not "06" gets an empty
        /// Jinchal there. All and the four a* flags are set to "1".
        /// </summary>
        public userRecord ToUsrR()
        {
            var usrR = new userRecord()
            {
                ID = Id,
                Bu = Bu,
                SeBu = Jinchal,
                Jinchal = PJinchal,
                Part = Part,
                aInsert = "1",
                All = "1",
                aUpdate = "1",
                aDelete = "1",
                aPrint = "1",
            };

            // Passed by ref, so SetCertSetting can change fields on the record or replace it
            // entirely before it is returned.
            clsCert.SetCertSetting(ref usrR);

            return usrR;
        }

        /// <summary>
        /// Unlike the reader constructor, each property is mapped from a named user_ column through
        /// the Get extension, and Sign is read as a byte array rather than text.
        /// </summary>
        public Member(System.Data.DataRow dr)
        {
            Id = dr.Get<string> ("user_id");
            Pass = dr.Get<string> ("user_pass");
            Jinchal = dr.Get<string>("user_jinchal");
            Bu = dr.Get<string>("user_bu");
            Name = dr.Get<string>("user_name");
            Jungji = dr.Get<string>("user_jungji");
            Part = dr.Get<string>("user_part");
            Sign = dr.Get<byte[]>("user_sign");
            Signpath = dr.Get<string>("user_signpath");
            Etc1 = dr.Get<string>("user_etc1");
            Etc2 = dr.Get<string>("user_etc2");
            Indate = dr.Get<string>("user_indate");
            Pwdate = dr.Get<string>("user_pwdate");
            Etc3 = dr.Get<string>("user_etc3");
            Etc4 = dr.Get<string>("user_etc4");
            Etc5 = dr.Get<string>("user_etc5");
            Certid = dr.Get<string>("user_certid");
            Certpass = dr.Get<string>("user_certpass");
            Certdn = dr.Get<string>("user_certdn");
            Certssn = dr.Get<string>("user_certssn");
            Certstatus = dr.Get<string>("user_certstatus");
            Certsymd = dr.Get<string>("user_certsymd");
            Certeymd = dr.Get<string>("user_certeymd");
            Certnumber = dr.Get<string>("user_certnumber");
            Certdate = dr.Get<string>("user_certdate");
            Lock = dr.Get<string>("user_lock");
            Lockdate = dr.Get<string>("user_lockdate");
            Prevpass = dr.Get<string>("user_prevpass");
            Ymd = dr.Get<string>("user_ymd");
            Inmanager = dr.Get<string>("user_inmanager");
            Upmanager = dr.Get<string>("user_upmanager");
            Etc6 = dr.Get<string>("user_etc6");
            Etc7 = dr.Get<string>("user_etc7");
            Etc8 = dr.Get<string>("user_etc8");
            Etc9 = dr.Get<string>("user_etc9");
            Etc10 = dr.Get<string>("user_etc10");
        }
    }
}
