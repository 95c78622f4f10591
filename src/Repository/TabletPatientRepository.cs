/*
 * Manages tablet_patient rows, each keyed by tp_auto and described by chart, date and kind; the
 * tablet_image rows in TabletImageRepository point to them. Save writes a row with REPLACE, stamps
 * the current member and the server time, and logs the change through CsLog. Delete logs before it
 * removes the row. GetAuto and GetKind look up single rows, GetAllByChart lists a chart's kind '1'
 * rows, and GetAllWithImagesByChart attaches each row's images. GetChartKindListByChartsAndYmd
 * reports which charts have kind '0' or '1' rows on a date.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using MySql.Data.MySqlClient;
using pelnodexModCommon;
using torteRio.Models;
using static torteRio.Models.Global;
using torteRio.Connection;

namespace torteRio.Repository
{
    public class TabletPatientRepository
    {
        #region constants
        private const string tableName = "tablet_patient";
        #endregion

        #region private methods
        private static void SaveLog(SaveLogKind logKind, string whereQuery)
        {
            CsLog.Save("emr", tableName, logKind, Global.Member.Id, whereQuery);
        }
        #endregion

        #region public methods
        public static async Task<long> Save(TabletPatient tp)
        {
            using (var emr = new Maria("emr"))
            {
                long auto = await emr.ExecuteAsync($@"
REPLACE {tableName} SET 
  tp_auto = {tp.Auto}
, tp_chart = '{MySqlHelper.EscapeString(tp.Chart ?? "")}'
, tp_ymd = '{MySqlHelper.EscapeString(tp.Ymd ?? "")}'
, tp_kind = '{MySqlHelper.EscapeString(tp.Kind ?? "")}'
, tp_inuser = '{MySqlHelper.EscapeString(Global.Member.Id ?? "")}'
, tp_update = DATE_FORMAT(now(), '%Y%m%d%H%i%s')");

                // As with images, an Auto of 0 is logged as an insert, and the id returned by
                // ExecuteAsync names the row in the log.
                SaveLog((tp.Auto == 0) ? SaveLogKind.Insert : SaveLogKind.Update, $"AND tp_auto = {auto}");
                return auto;
            }
        }

        public static async Task Delete(long tpAuto)
        {
            SaveLog(SaveLogKind.Delete, $"AND tp_auto = {tpAuto}");

            using (var emr = new Maria("emr"))
            {
                // This statement names only tablet_patient; image rows whose ti_tpauto equals
                // tpAuto are not part of it.
                await emr.ExecuteAsync($@"
DELETE FROM tablet_patient WHERE tp_auto = {tpAuto}");
            }
        }

        internal static async Task<long> GetAuto(string chart, string ymd, string kind)
        {
            string sql = "SELECT tp_auto FROM tablet_patient\n" +
                        $"WHERE tp_chart = '{MySqlHelper.EscapeString(chart ?? "")}'\n" +
                        $"AND tp_ymd = '{MySqlHelper.EscapeString(ymd ?? "")}'\n" +
                        $"AND tp_kind = '{MySqlHelper.EscapeString(kind ?? "")}'\n";

            using (var emr = new Maria("emr"))
            {
                using (var dr = await emr.GetReaderAsync(sql))
                {
                    // Returns 0 when no row matches all three of chart, date and kind.
                    return dr.Read() ? (long)dr["tp_auto"] : 0;
                }
            }
        }

        /// <summary>
        /// Unlike the other lookups, this one runs synchronously and blocks the caller; a missing
        /// row yields "0".
        /// </summary>
        internal static string GetKind(long tpAuto)
        {
            string sql = "SELECT tp_kind FROM tablet_patient\n" +
                        $"WHERE tp_auto = {tpAuto}\n";

            using (var emr = new Maria("emr"))
            {
                using (MySqlDataReader dr = emr.GetReader(sql))
                {
                    return (dr.Read()) ? (string)dr["tp_kind"] : "0";
                }
            }
        }

        public static async Task<List<TabletPatient>> GetAllByChart(string chart)
        {
            string selectSql = $@"
SELECT tp_auto, tp_chart, tp_ymd FROM tablet_patient
WHERE tp_chart = '{MySqlHelper.EscapeString(chart ?? "")}'
AND tp_kind = '1' 
ORDER BY tp_ymd DESC ";

            var tabletPatients = new List<TabletPatient>();
            using (var emr = new Maria("emr"))
            {
                using (var dr = await emr.GetReaderAsync(selectSql))
                {
                    while (dr.Read())
                    {
                        tabletPatients.Add(new TabletPatient(dr));
                    }
                }
            }

            return tabletPatients;
        }

        public static async Task<List<TabletPatient>> GetAllWithImagesByChart(string chart)
        {
            // Each patient costs one extra image query, and these run one after another.
            var patients = await GetAllByChart(chart);
            foreach (var p in patients)
            {
                p.TabletImages = await TabletImageRepository.GetByTpAuto(p.Auto);
                // The image query returns no date, so each image takes its patient row's tp_ymd.
                p.TabletImages.ForEach(ti => ti.Ymd = p.Ymd);
            }

            return patients;
        }

        public static async Task<List<(string chart, string kind)>> GetChartKindListByChartsAndYmd(IEnumerable<string> charts, string ymd)
        {
            // Null or empty charts return null rather than an empty list, so callers must check
            // for null.
            if (charts == null || !charts.Any()) return null;

            string sql = $@"
SELECT tp_chart, tp_kind FROM tablet_patient
WHERE tp_ymd = '{MySqlHelper.EscapeString(ymd ?? "")}'
AND tp_chart IN ('{string.Join("', '", charts.Select(c => MySqlHelper.EscapeString(c ?? "")))}')
AND tp_kind IN ('0', '1') ";

            var chartKindList = new List<(string chart, string kind)>();

            using (var emr = new Maria("emr"))
            {
                using (var dr = await emr.GetReaderAsync(sql))
                {
                    while (dr.Read())
                    {
                        var chart = System.Convert.ToString(dr["tp_chart"]);
                        var kind = System.Convert.ToString(dr["tp_kind"]);
                        chartKindList.Add((chart, kind));
                    }
                }
            }

            return chartKindList;
        }
        #endregion
    }
}
