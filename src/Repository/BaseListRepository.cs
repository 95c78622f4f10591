/*
 * Stores, reads and deletes a mapping from a code to a form code in the cs2002 baselist table.
 * Every row it touches carries the same bl_gubun tag, which keeps these rows apart from other
 * baselist entries. GetMrfCode reads bl_myung, SaveMrfCode writes it and DeleteMrfCode removes it,
 * and each call opens and disposes its own connection.
 */
using MySql.Data.MySqlClient;
using System.Threading.Tasks;
using torteRio.Connection;
using ConvenientLib.Common.Extensions;

namespace torteRio.Repository
{
    public class BaseListRepository
    {
        #region constants
        private const string gubun_tablet_form = "TabletForm";   // 양식에 대한 구분값
        #endregion

        #region public methods
        /// <summary>
        /// Returns the first matching bl_myung, or an empty string when no row matches; a null code
        /// is searched as ''.
        /// </summary>
        public static async Task<string> GetMrfCode(string code)
        {
            string sql = $@"
SELECT bl_myung 
FROM baselist
WHERE bl_gubun = '{gubun_tablet_form}'
AND bl_code = '{MySqlHelper.EscapeString(code ?? "")}'";

            using (var cs2002 = new Maria("cs2002"))
            {
                using (var dr = await cs2002.GetReaderAsync(sql))
                {
                    if (dr.Read())
                    {
                        return dr.Get<string>("bl_myung");
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// REPLACE overwrites any row with the same key, so saving twice for one code leaves one
        /// mapping; the result is whatever ExecuteAsync reports.
        /// </summary>
        public static async Task<long> SaveMrfCode(string code, string mrfCode)
        {
            using (var cs2002 = new Maria("cs2002"))
            {
                return await cs2002.ExecuteAsync($@"
REPLACE baselist SET
  bl_gubun = '{gubun_tablet_form}'
, bl_code = '{MySqlHelper.EscapeString(code ?? "")}'
, bl_myung = '{MySqlHelper.EscapeString(mrfCode ?? "")}'");
            }
        }

        public static async Task DeleteMrfCode(string code)
        {
            using (var cs2002 = new Maria("cs2002"))
            {
                await cs2002.ExecuteAsync($@"
DELETE FROM baselist
WHERE bl_gubun = '{gubun_tablet_form}'
AND bl_code = '{MySqlHelper.EscapeString(code ?? "")}'");
            }
        }
        #endregion
    }
}
