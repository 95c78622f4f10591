/*
 * Reads the station list from bsbase rows whose bsb_index is '1' and returns each row as a
 * KeyValue of station code and name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using torteRio.Models.Common;
using torteRio.Connection;

namespace torteRio.Repository
{
    public class BsBaseRepository : IBsBaseRepository
    {
        /// <summary>
        /// 진료실 정보 로드.
        /// </summary>
        /// <returns></returns>
        public async Task<List<KeyValue>> GetStations()
        {
            List<KeyValue> list = new List<KeyValue>();

            var query = $@"
SELECT bsb_station, bsb_stationname
FROM bsbase
WHERE bsb_index =  '1'";

            using (var db = new Maria("cs2002"))
            using (var dr = await db.GetReaderAsync(query))
            {
                while (dr.Read())
                {
                    // The direct string casts throw on a NULL column, and nothing here catches, so
                    // any failure reaches the caller.
                    list.Add(new KeyValue
                    {
                        Key = (string)dr["bsb_station"],
                        Value = (string)dr["bsb_stationname"],
                    });
                }
            }
            return list;
        }
    }
}
