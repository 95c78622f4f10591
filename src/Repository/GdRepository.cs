/*
 * Loads the gd03 rows for one chart between two dates, both inclusive, into an
 * ObservableCollection of Gd so a bound view can observe it. Rows with gd_dc = '1' are left out,
 * and results run newest date first, then by gd_weibgu.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using MySql.Data.MySqlClient;
using torteRio.Models;
using torteRio.Connection;
using ConvenientLib.Common.Extensions;

namespace torteRio.Repository
{
    public class GdRepository
    {
        #region public methods
        public static async Task<ObservableCollection<Gd>> GetGumsaList(string chart, string sYmd, string eYmd)
        {
            // An empty collection is returned when no row matches.
            var list = new ObservableCollection<Gd>();
            using (var cs2002 = new Maria("cs2002"))
            {
                string sql = $@"
SELECT gd_auto, gd_saup, gd_weibgu, gd_chart, gd_yuhyung, gd_jinchal, gd_ymd, gd_sebugubun, gd_chamgo, gd_sex, gd_nai FROM gd03
WHERE gd_chart = '{MySqlHelper.EscapeString(chart ?? "")}'
AND gd_ymd >= '{MySqlHelper.EscapeString(sYmd ?? "")}'
AND gd_ymd <= '{MySqlHelper.EscapeString(eYmd ?? "")}'
AND gd_dc <> '1' 
ORDER BY gd_ymd DESC, gd_weibgu ";

                using (var dr = await cs2002.GetReaderAsync(sql))
                {
                    while (dr.Read())
		            {
                        list.Add(new Gd(dr));
                    }
                }
            }
            return list;
        }
        #endregion
    }
}
