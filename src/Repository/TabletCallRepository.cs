/*
 * Passes call requests between computers through the tablet_call table in the emr database.
 * CallComputer writes or replaces a row for the current patient with tc_to set to 1.
 * TryGetCallData polls for a recent row with tc_to = 0 for this computer, and Remove deletes such
 * rows. The computer is identified by SettingManager.ComputerName.
 */
using System;
using System.Threading.Tasks;
using MySql.Data.MySqlClient;
using torteRio.Libs;
using torteRio.Models;
using torteRio.Connection;

namespace torteRio.Repository
{
    public class TabletCallRepository
    {
        private const string TABLE_NAME = "tablet_call";

        /// <summary>
        /// Null becomes an empty string before escaping, so each value goes into the SQL as a
        /// quoted literal.
        /// </summary>
        private static string Escape(object value)
        {
            return MySqlHelper.EscapeString(Convert.ToString(value) ?? "");
        }

        public static bool TryGetCallData(out TabletCall tabletCall)
        {
            var computerName = SettingManager.ComputerName;

            // Only rows under 10 seconds old count, so an older request is ignored even if it was
            // never removed.
            var query = $@"SELECT * FROM tablet_call 
WHERE tc_computer = '" + Escape(computerName) + @"' 
AND TIMESTAMPDIFF(SECOND, tc_date, now()) < 10 
AND tc_to = 0 
";
            using (var db = new Maria("emr"))
            using (var dr = db.GetReader(query))
            {
                if (dr.Read())
                {
                    tabletCall = new TabletCall(dr);
                    return true;
                }
            }

            tabletCall = null;
            return false;
        }

        public static void Remove(string computerName)
        {
            using (var db = new Maria("emr"))
            {
                db.Execute($"DELETE FROM {TABLE_NAME} WHERE tc_computer = '" + Escape(computerName) + "' AND tc_to = 0");
            }
        }

        public static async Task CallComputer()
        {
            var patient = Global.Patient;
            // Without a current patient nothing is written.
            if (patient == null)
            {
                return;
            }

            var strQuery = $"REPLACE INTO {TABLE_NAME}( \n" +
                "  tc_computer, tc_chart, tc_ymd, tc_yuhyung, tc_jinchal, tc_to \n" +
                ") VALUES ( \n" +
                $"  '{Escape(SettingManager.ComputerName)}', '{Escape(patient.Chart)}', '{Global.Var.Date:yyyyMMdd}', '{Escape(patient.Yuhyung)}', '{Escape(patient.Jinchal)}', 1 \n" +
                ") \n";

            using (var db = new Maria("emr"))
            {
                await db.ExecuteAsync(strQuery);
            }
        }
    }
}
