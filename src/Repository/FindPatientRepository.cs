/*
 * Loads patient lists from MariaDB/MySQL through the Maria wrapper: the day's registered visits,
 * completed visits from a monthly table, all patients, a paged search, and inpatients for a date,
 * plus a single chart lookup. Each method builds SQL text with interpolated values passed through
 * Escape, opens a connection, and turns every row into a Patient tagged with a PatientSearch kind.
 * Filters read shared static state from Global: Var.IsHanbang, Var.JinryoDB, Var.Saup and
 * Member.PJinchal. Global.Member must therefore be set before GetList or GetComplteList run.
 */
using ConvenientLib.Common.Sqls;
using torteRio.Models;
using torteRio.Connection;
using torteRio.ViewModels;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;

namespace torteRio.Repository
{
    class FindPatientRepository
    {
        /// <summary>
        /// Null stays null, which interpolates as nothing between the quotes. Other values go
        /// through MySqlHelper.EscapeString, so quotes or backslashes in them cannot end the SQL
        /// literal.
        /// </summary>
        private static string Escape(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }

        public static async Task<ObservableCollection<Patient>> GetList(string ymd)
        {
            // Drops jd_check values 2, 4 and 5, then splits rows at jd_etc1 '80' by string
            // comparison depending on IsHanbang. It adds a jinchal filter only when PJinchal is
            // non-empty. GROUP BY jd_auto keeps one row per jd_auto even if the join repeats it.
            string sql = $@"
SELECT jd.*, wj_birthday, wj_tel, wj_hptel, wj_lymd FROM jd 
INNER JOIN wj
ON jd_chart = wj_chart
WHERE jd_ymd = '{Escape(ymd)}'
AND jd_check <> '2' AND jd_check <> '4' AND jd_check <> '5' 
{(Global.Var.IsHanbang ? "\nAND jd_etc1 >= '80'" : "\nAND jd_etc1 < '80'")}
{(Global.Member.PJinchal != "" ? $"\nAND jd_jinchal = '{Escape(Global.Member.PJinchal)}'" : "")}
GROUP BY jd_auto ";

            var list = new ObservableCollection<Patient>();
            using (var maria = new Maria("cs2002"))
            {
                using (var dr = await maria.GetReaderAsync(sql))
                {
                    while (dr.Read())
                        list.Add(new Patient(dr, PatientSearch.접수));
                }
            }
            return list;
        }

        public static async Task<ObservableCollection<Patient>> GetComplteList(string ymd)
        {
            var list = new ObservableCollection<Patient>();
            // Table name is jr plus the first six characters of ymd, so a yyyyMMdd value selects
            // the yyyyMM table. A ymd shorter than six characters throws before any query runs.
            string monthTable = $"jr{ymd.Substring(0, 6)}";

            // Connects to the database named in Global.Var.JinryoDB, which is why wj is qualified
            // with cs2002 in the join.
            using (var maria = new Maria(Global.Var.JinryoDB))
            {
                using (var dr = await maria.GetReaderAsync($@"
SELECT {monthTable}.*, wj_birthday, wj_tel, wj_hptel, wj_lymd FROM {monthTable}
INNER JOIN cs2002.wj
ON jr_chart = wj_chart
WHERE jr_ymd = '{Escape(ymd)}'
AND jr_weibgu = '2'
AND jr_dc <> '1' 
{(Global.Member.PJinchal != "" ? $"\nAND jr_jinchal = '{Escape(Global.Member.PJinchal)}'" : "")}
GROUP BY jr_auto "))
                {
                    while (dr.Read())
                        list.Add(new Patient(dr, PatientSearch.완료));
                }
            }
            return list;
        }

        public static async Task<ObservableCollection<Patient>> GetAllList()
        {
            var list = new ObservableCollection<Patient>();

            using (var maria = new Maria("cs2002"))
            {
                // No filter and no limit, so every wj row is returned. The subquery takes
                // bh_yuhyung from the chart's bh row with the greatest bh_chymd, or null when the
                // chart has none.
                using (var dr = await maria.GetReaderAsync(@"
SELECT wj_chart, wj_suname, wj_sex, wj_jinchal, wj_birthday, wj_tel, wj_hptel, wj_lymd
, (SELECT bh_yuhyung FROM bh WHERE bh_chart = wj_chart ORDER BY bh_chymd DESC LIMIT 1) bh_yuhyung
FROM wj
ORDER BY wj_chart "))
                {
                    while (dr.Read())
                        list.Add(new Patient(dr, PatientSearch.전체));
                }
            }
            return list;
        }

        public static async Task<ObservableCollection<Patient>> GetAllLimit(string searchValue, int limitStart = 0)
        {
            var list = new ObservableCollection<Patient>();

            string escaped = Escape(searchValue);
            // A null or whitespace search adds no WHERE clause. Otherwise a row matches on exact
            // chart, a name substring or exact birthday.
            string query = string.IsNullOrWhiteSpace(searchValue) ? "" : 
                $"WHERE (wj_chart = '{escaped}' OR wj_suname LIKE '%{escaped}%' OR wj_birthday = '{escaped}')";

            using (var maria = new Maria("cs2002"))
            {
                // LIMIT limitStart, 100 returns at most 100 rows from a zero-based offset. For
                // example, limitStart 100 yields rows 101 to 200 of the ordered list.
                string sql = $@"
SELECT wj_chart, wj_suname, wj_sex, wj_jinchal, wj_birthday, wj_tel, wj_hptel, wj_lymd
, (SELECT bh_yuhyung FROM bh WHERE bh_chart = wj_chart ORDER BY bh_chymd DESC LIMIT 1) bh_yuhyung
FROM wj
{query}
ORDER BY wj_chart 
LIMIT {limitStart}, 100";

                using (var dr = await maria.GetReaderAsync(sql))
                {
                    while (dr.Read())
                        list.Add(new Patient(dr, PatientSearch.전체));
                }
            }
            return list;
        }

        public static async Task<ObservableCollection<Patient>> GetIbList(string ymd, List<string> wards)
        {
            string safeYmd = Escape(ymd);
            // Several steps build the inpatient list. Admissions from it are kept when they
            // started by ymd and are either gubun 2 ending on or after ymd, or any other gubun.
            // Entries from ich are kept when active on ymd for the current Saup, with ch_jabo
            // below '2' or equal to '4'. @bshdata stores the usf_bsh_latestdata result once per
            // row, so both usf_bsh_conv calls reuse it.
            string sql = $@"
WITH i AS (
  SELECT it_auto, it_chart, it_ibymd FROM it 
  WHERE it_ibymd <= '{safeYmd}'
  AND (it_gubun = '2' AND it_teymd >= '{safeYmd}' OR it_gubun <> '2')
),
c AS (
  SELECT ch_itauto, ch_chart, ch_yuhyung, ch_jabo FROM ich 
  WHERE ch_startymd <= '{safeYmd}'
  AND (ch_endymd = '' OR ch_endymd >= '{safeYmd}')  
  AND ch_saup = '{Escape(Global.Var.Saup)}'
  AND (ch_jabo < '2' OR ch_jabo = '4' )            # AND ch_jabo <= '1'
),
w AS (
  SELECT wj_chart, wj_suname, wj_sex, wj_birthday, wj_tel, wj_hptel FROM wj  
)
SELECT *, @bshdata:=usf_bsh_latestdata(i.it_chart, '{safeYmd}', it_ibymd),
  usf_bsh_conv('jinchal', @bshdata) jinchal,
  usf_bsh_conv('bscode', @bshdata) bscode FROM i
INNER JOIN c
ON i.it_auto = c.ch_itauto
INNER JOIN w
ON w.wj_chart = i.it_chart
GROUP BY i.it_auto ";

            // A null or empty wards list skips the ward filter, so all matching inpatients are
            // returned.
            if (wards?.Count > 0)
            {
                // HAVING rather than WHERE because bscode is a computed alias. Each ward is
                // compared with the first three characters of bscode.
                sql += $"\r\nHAVING LEFT(bscode, 3) IN ('{string.Join("','", wards.Select(Escape))}')";
            }

            // Appended last because ORDER BY must follow any HAVING clause.
            sql += "\r\nORDER BY bscode, i.it_chart ";

            var list = new ObservableCollection<Patient>();
            using (var maria = new Maria("cs2002"))
            {
                using (var dr = await maria.GetReaderAsync(sql))
                {
                    while (dr.Read())
                        list.Add(new Patient(dr, PatientSearch.입원));
                }
            }
            return list;
        }

        public static bool TryGetPatient(string chart, out Patient patient)
        {
            using (var maria = new Maria("cs2002"))
            {
                // Synchronous, unlike the list loaders, because of the out parameter.
                using (var dr = maria.GetReader($@"
SELECT wj_chart, wj_suname, wj_sex, wj_birthday, wj_tel, wj_hptel, wj_lymd
FROM wj
WHERE wj_chart = '{Escape(chart)}'
  "))
                {
                    // Only the first row is used. An unknown chart returns false with patient set
                    // to null.
                    if (dr.Read())
                    {
                        patient = new Patient();
                        DataReaderEx.SetProperties(patient, dr);
                        return true;
                    }
                    else
                    {
                        patient = null;
                        return false;
                    }
                }
            }
        }
    }
}
