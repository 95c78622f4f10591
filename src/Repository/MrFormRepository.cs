/*
 * Reads form definitions from the emr mrform table. GetList returns every form. GetEnrolledMrForm
 * finds the form mapped to a code through the cs2002 baselist rows, using the same 'TabletForm'
 * tag that BaseListRepository writes.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using torteRio.Models;
using static torteRio.Models.Global;
using torteRio.Connection;

namespace torteRio.Repository
{
    public class MrFormRepository
    {
        #region public methods
        public static async Task<List<MrForm>> GetList()
        {
            var list = new List<MrForm>();

            using (var emr = new Maria("emr"))
            {
                using (var dr = await emr.GetReaderAsync("SELECT mrf_code, mrf_name FROM mrform"))
                {
                    while (dr.Read())
                    {
                        list.Add(new MrForm(dr));
                    }
                }
            }

            return list;
        }

        public static async Task<MrForm> GetEnrolledMrForm(string code)
        {
            var mrForm = new MrForm();

            using (var emr = new Maria("emr"))
            {
                // The subquery reaches into the cs2002 schema over the emr connection, joining the
                // stored mapping to the form list in one round trip.
                string sql = $@"
SELECT mrf_code, mrf_name FROM mrform 
WHERE mrf_code = (
  SELECT bl_myung FROM cs2002.baselist
  WHERE bl_gubun = 'TabletForm'
  AND bl_code = '{MySqlHelper.EscapeString(code ?? "")}' 
)";

                using (var dr = await emr.GetReaderAsync(sql))
                {
                    // If several rows come back, the last one read wins; if none come back, the
                    // empty MrForm created above is kept.
                    while (dr.Read())
                    {
                        mrForm = new MrForm(dr);
                    }
                }
            }

            // CodeOfForm is set even when no form matched, so callers always get the requested
            // code back.
            mrForm.CodeOfForm = code;
            return mrForm;
        }
        #endregion
    }
}
