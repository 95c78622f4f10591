/*
 * Manages tablet_image rows, each tied to a tablet_patient row through ti_tpauto and ordered
 * within it by ti_dup. Writes and deletes are recorded through CsLog with a where-fragment naming
 * the affected rows. A save is logged after the REPLACE, using the id it returned, and a delete is
 * logged before the DELETE runs. Reads either join tablet_patient to filter by chart, kind and
 * date, or go straight to one patient row's images. GetAuto and DeleteWithoutTiAutos work on ids
 * within one patient row: they look up an image by its ti_dup, or drop every image whose id is not
 * in a given list.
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
    public class TabletImageRepository
    {
        #region constants
        private const string tableName = "tablet_image";
        #endregion

        #region private methods
        /// <summary>
        /// Records the change against the emr tablet_image table under the current member's id, and
        /// whereQuery names the rows.
        /// </summary>
        private static void SaveLog(SaveLogKind logKind, string whereQuery)
        {
            CsLog.Save("emr", tableName, logKind, Global.Member.Id, whereQuery);
        }
        #endregion

        #region public methods
        public static async Task<long> Save(TabletImage ti)
        {
            using (var emr = new Maria("emr"))
            {
                // The image bytes go in as a parameter bound to the ?, not spliced into the text;
                // the value returned is treated as the row's ti_auto.
                long auto = await emr.ExecuteAsync($@"
REPLACE {tableName} SET 
  ti_auto = {ti.Auto}
, ti_tpauto = '{ti.TpAuto}'
, ti_dup = {ti.Dup}
, ti_image = ? ", ti.Image);

                // An Auto of 0 is logged as an insert, and any other value as an update.
                SaveLog((ti.Auto == 0) ? SaveLogKind.Insert : SaveLogKind.Update, $"AND ti_auto = {auto}");
                return auto;
            }
        }

        public static async Task<List<TabletImage>> GetImages(string chart, string kind = "0", string ymd = "")
        {
            var images = new List<TabletImage>();
            // An empty ymd adds no date filter, so rows for every date of that chart and kind come
            // back.
            var ymdQuery = string.IsNullOrEmpty(ymd) ? "" : $"AND tp_ymd = '{MySqlHelper.EscapeString(ymd)}' ";

            // Kind "1" lists the newest patient rows first, with each row's images in ti_dup
            // order; any other kind sorts only by date, newest first.
            var orderByQuery = (kind == "1")
                ? "ORDER BY tp_auto DESC, ti_dup "
                : "ORDER BY tp_ymd DESC ";

            string sql = $@"
SELECT tp_chart, tp_ymd, tablet_image.* FROM tablet_patient
INNER JOIN tablet_image
ON tp_auto = ti_tpauto
WHERE tp_chart = '{MySqlHelper.EscapeString(chart ?? "")}'
AND tp_kind = '{MySqlHelper.EscapeString(kind ?? "")}' 
{ymdQuery}{orderByQuery}";

            using (var emr = new Maria("emr"))
            {
                using (var dr = await emr.GetReaderAsync(sql))
                {
                    while (dr.Read())
                    {
                        images.Add(new TabletImage(dr));
                    }
                }
            }

            return images;
        }

        public static async Task<List<TabletImage>> GetByTpAuto(long tpAuto)
        {
            string selectSql =
    $@"
SELECT ti_auto, ti_tpauto, ti_dup, ti_image 
FROM tablet_image
WHERE ti_tpauto = {tpAuto}
ORDER BY ti_dup ";

            var ti = new List<TabletImage>();
            using (var emr = new Maria("emr"))
            {
                using (var dr = await emr.GetReaderAsync(selectSql))
                {
                    while (dr.Read())
                    {
                        ti.Add(new TabletImage(dr));
                    }
                    return ti;
                }
            }
        }

        public static async Task DeleteByTpAuto(long tpAuto)
        {
            SaveLog(SaveLogKind.Delete, $"AND ti_tpauto = {tpAuto}");

            using (var emr = new Maria("emr"))
            {
                await emr.ExecuteAsync($@"
DELETE FROM tablet_image WHERE ti_tpauto = {tpAuto}");
            }
        }

        public static async Task Delete(long tiAuto)
        {
            SaveLog(SaveLogKind.Delete, $"AND ti_auto = {tiAuto}");

            using (var emr = new Maria("emr"))
            {
                await emr.ExecuteAsync($@"
DELETE FROM tablet_image WHERE ti_auto = {tiAuto}");
            }
        }

        public static async Task<bool> Exists(long tpAuto)
        {
            using (var emr = new Maria("emr"))
            {
                using (var dr = await emr.GetReaderAsync($@"
SELECT 1 FROM tablet_image WHERE ti_tpauto = {tpAuto}"))
                {
                    return dr.Read();
                }
            }
        }

        internal static async Task<long> GetAuto(long tpAuto, int dup)
        {
            string sql = "SELECT ti_auto FROM tablet_image\n" +
                        $"WHERE ti_tpauto = {tpAuto}\n" +
                        $"AND ti_dup = {dup}";

            using (var emr = new Maria("emr"))
            {
                using (var dr = await emr.GetReaderAsync(sql))
                {
                    // Returns 0 when no image has that tpAuto and dup.
                    return dr.Read() ? (long)dr["ti_auto"] : 0;
                }
            }
        }

        internal static async Task DeleteWithoutTiAutos(long tpAuto, IEnumerable<long> tiAutos)
        {
            // An empty list returns before any delete, so this method never removes every image of
            // a tpAuto.
            if (!tiAutos.Any()) return;

            // For example, tpAuto 5 with ids 3 and 7 gives "AND ti_tpauto = 5 AND ti_auto NOT IN
            // (3,7)". The same fragment is logged and then appended after WHERE 1=1.
            var orQuery = $@"AND ti_tpauto = {tpAuto} AND ti_auto NOT IN ({string.Join(",", tiAutos)})";
            SaveLog(SaveLogKind.Delete, orQuery);

            using (var emr = new Maria("emr"))
            {
                await emr.ExecuteAsync("DELETE FROM tablet_image\nWHERE 1=1 " + orQuery);
            }
        }
        #endregion
    }
}
