/*
 * Keeps a per-chart flag in tablet_chart_set that says whether the first chart is excluded.
 * IsFirstChartExcluded reads the flag and SaveFirstChartExcluded writes it.
 */
using torteRio.Connection;
using MySql.Data.MySqlClient;

namespace torteRio.Repository
{
    public class TabletChartSetRepository
    {
        private const string TABLE_NAME = "tablet_chart_set";

        public static bool IsFirstChartExcluded(string chart)
        {
            using (var db = new Maria("emr"))
            using (var dr = db.GetReader($"SELECT 1 FROM {TABLE_NAME} WHERE tcs_chart = '{MySqlHelper.EscapeString(chart ?? "")}' AND tcs_firstex = 1"))
            {
                // Returns true when any row matches, so a chart with no row counts as not
                // excluded.
                return dr.Read();
            }
        }

        public static bool SaveFirstChartExcluded(string chart, bool isExcluded)
        {
            var exclusion = isExcluded == true ? 1 : 0;
            //있으면 수정, 없으면 입력
            var strQuery = $"INSERT INTO {TABLE_NAME}(\n" +
                        "  tcs_chart, tcs_firstex\n" +
                        ") VALUES (\n" +
                        $"  '{MySqlHelper.EscapeString(chart ?? "")}', {exclusion})\n" +
                        "ON DUPLICATE KEY UPDATE\n" +
                        "tcs_firstex = VALUES(tcs_firstex)\n";

            using (var db = new Maria("emr"))
            {
                db.Execute(strQuery);
            }

            // Returns true whenever Execute returns normally, so false is never returned.
            return true;
        }
    }
}
