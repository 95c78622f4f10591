/*
 * Runs one query joining a ch table to an la table and turns each result row into an La, returning
 * them in an ObservableCollection that is empty when nothing matches.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using MySql.Data.MySqlClient;

using torteRio.Connection;

namespace torteRio.Models {
    public class LaRepository {
        public static async Task<ObservableCollection<La>> GetGumasList(string chTbl, string laTbl, long gdAuto, string chart, string ymd, string sebuGubun){
            var list = new ObservableCollection<La>();

            using(var maria = new Maria("cs2002")){
                // Table names go in verbatim, while chart, ymd and sebuGubun are escaped with null
                // becoming empty. The la_dc test sits in ON, so a ch row stays even when its la
                // rows are excluded.
                using (var rdr = await maria.GetReaderAsync($@"
SELECT * FROM {chTbl}
LEFT JOIN {laTbl}
ON ch_gdauto = la_gdauto AND ch_auto = la_chauto AND la_dc <> '1'
WHERE ch_gdauto = {gdAuto}
AND ch_chart = '{MySqlHelper.EscapeString(chart ?? "")}'
AND ch_ymd = '{MySqlHelper.EscapeString(ymd ?? "")}'
AND ch_gubun = '03'
AND ch_sebugubun = '{MySqlHelper.EscapeString(sebuGubun ?? "")}'
AND ( ch_mcodegubun = 'J' or ch_mcodegubun = 'M' )
AND ch_dc <> '1' 
ORDER BY ch_yuhyung ASC, ch_jinchal ASC, ch_gubun ASC, ch_dup1 ASC, la_dup ASC
")){
                    while(rdr.Read()){
                        list.Add(new La(rdr));
                    }
                }
            }

            return list;
        }
    }
}
