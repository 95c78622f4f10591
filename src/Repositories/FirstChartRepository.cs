/*
 * Loads every firstchart row for one chart number, newest fc_fymd first, and builds a FirstChart
 * from each row.
 */
using torteRio.Models;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace torteRio.Repositories
{
    public class FirstChartRepository : IFirstChartRepository
    {
        public async Task<List<FirstChart>> GetAllByChartAsync(string chart)
        {
            var fcList = new List<FirstChart>();

            string query = @"SELECT * FROM firstchart
WHERE fc_chart = '" + MySqlHelper.EscapeString(chart ?? "") + @"'
ORDER BY fc_fymd DESC
";
            // Opens its own connection instead of using the shared reader helper, so database
            // errors propagate to the caller rather than being logged.
            using (var db = new torteRio.Connection.Maria("cs2002"))
            {
                using (var dr = await db.GetReaderAsync(query))
                {
                    while (dr.Read())
                    {
                        fcList.Add(new FirstChart(dr));
                    }
                }
            }

            return fcList;
        }
    }
}
