/*
 * Reads history rows for one chart from a table whose name HistoryTableNameSeek picks from the
 * chart and Var.IsHanbang, so different charts may read different tables. GetHistoryList returns
 * the rows within a date range as Dd objects built from the reader. GetYmds returns the dates that
 * have any rows. Each method opens its own cs2002 connection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MySql.Data.MySqlClient;
using pelnodexModCommon;
using torteRio.Models;
using static torteRio.Models.Global;
using ConvenientLib.Common.Extensions;

namespace torteRio.Repository
{
    public class DdRepository
    {
        #region public methods
        public static async Task<List<Dd>> GetHistoryList(string chart, string sYmd, string eYmd)
        {
            var list = new List<Dd>();

            using (var cs2002 = new torteRio.Connection.Maria("cs2002"))
            {
                string historyTable = modCommon.HistoryTableNameSeek(chart, Var.IsHanbang);

                // Both date bounds are inclusive and compared as stored strings, so sYmd and eYmd
                // must use the same format as dd_ymd. Newest dates come first, and the remaining
                // ORDER BY columns break ties within a date.
                string sql = $@"
SELECT dd_gubun, dd_saup, dd_weibgu, dd_yuhyung, dd_jinchal, dd_ymd,
  dd_chojae, dd_code, dd_gupyeo, dd_seq, dd_mcseq, dd_myung,
  dd_ilto, dd_haesu, dd_chongto, dd_yewe, dd_yongbup, dd_chamgo,
  dd_mcode, dd_chart, dd_dup
FROM {historyTable}
WHERE dd_chart = '{MySqlHelper.EscapeString(chart ?? "")}'
AND dd_ymd >= '{MySqlHelper.EscapeString(sYmd ?? "")}'
AND dd_ymd <= '{MySqlHelper.EscapeString(eYmd ?? "")}'
ORDER BY dd_ymd DESC, dd_saup, dd_weibgu, dd_yuhyung, dd_jinchal, dd_gubun DESC, dd_dup ";

                using (var dr = await cs2002.GetReaderAsync(sql))
                {
                    while (dr.Read())
                    {
                        // An empty list is returned when nothing matches.
                        list.Add(new Dd(dr));
                    }
                }
            }

            return list;
        }

        public static async Task<List<string>> GetYmds(string chart)
        {
            string historyTable = modCommon.HistoryTableNameSeek(chart, Var.IsHanbang);
            // GROUP BY collapses repeated dates to one entry each; with no ORDER BY, the list
            // keeps whatever order the server returns.
            string sql = $@"
SELECT dd_ymd
FROM {historyTable}
WHERE dd_chart = '{MySqlHelper.EscapeString(chart ?? "")}'
GROUP BY dd_ymd";

            var list = new List<string>();
            using (var cs2002 = new torteRio.Connection.Maria("cs2002"))
            {
                using (var dr = await cs2002.GetReaderAsync(sql))
                {
                    while (dr.Read())
                    {
                        list.Add(dr.Get<string>("dd_ymd"));
                    }
                }
            }
            return list;
        }
        #endregion
    }
}
