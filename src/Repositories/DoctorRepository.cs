/*
 * Returns the doctor_myung for a doctor code as of a date, or an empty string on no match or a
 * logged query failure.
 */
using ConvenientLib.Common.Utils;
using torteRio.Libs;
using MySql.Data.MySqlClient;
using System;
using System.Data.Common;
using System.Threading.Tasks;

namespace torteRio.Repositories
{
    public class DoctorRepository : RepositoryBase, IDoctorRepository
    {
        public async Task<string> GetJinchalMyung(string jinchal, string ymd)
        {
            string query = @"SELECT doctor_myung FROM doctor
WHERE doctor_code = '" + MySqlHelper.EscapeString(jinchal ?? "") + @"'
AND doctor_ymd <= '" + MySqlHelper.EscapeString(ymd ?? "") + @"'ORDER BY doctor_ymd DESC 
";
            string doctorMyung = "";

            await ReaderAsync(query, dr =>
            {
                // Only the first row counts; the descending order makes it the newest entry on or
                // before ymd.
                if (dr.Read())
                {
                    doctorMyung = dr["doctor_myung"] as string;
                }
            });
            return doctorMyung;
        }
    }
}
