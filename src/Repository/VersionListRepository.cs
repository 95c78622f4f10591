/*
 * Checks whether any versionlist row falls between the program version read from the ini settings
 * and the version held in modCommon.WSREC.Setup59. The check runs synchronously.
 */
using torteRio.Connection;
using static torteRio.Models.Global;
using pelnodexModCommon;
using MySql.Data.MySqlClient;

namespace torteRio.Src.Repository
{
    public class VersionListRepository
    {
        /// <summary>
        /// versionlist 테이블의 버전과 WSREC의 버전을 비교해서 업데이트가 있는지 확인
        /// </summary>
        /// <returns></returns>
        public static bool UpdateExists()
        {
            string iniProgramVersion = torteRio.Models.Global.IniLib.Read("0002", "150");
            // The bounds are compared as strings, so ordering is lexicographic. With an ini
            // version of "1.0.3" and a Setup59 value of "1.0.5", a row "1.0.4" matches. However,
            // "1.10" sorts below "1.9".
            string sql = $@"
SELECT 1 FROM versionlist
WHERE vl_version > '{MySqlHelper.EscapeString(iniProgramVersion ?? "")}'
AND vl_version <= '{MySqlHelper.EscapeString($"{modCommon.WSREC.Setup59}")}'
";
            using (Maria cs = new Maria("cs2002"))
            using (var dr = cs.GetReader(sql))
            {
                // True when at least one version lies in the half-open range (ini, Setup59].
                return dr.Read();
            }
        }
    }
}
