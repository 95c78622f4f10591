/*
 * Fetches the progress-note columns for one chart and turns each row into a ProgressNote.
 */
using ConvenientLib.Common.Utils;
using torteRio.Models;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace torteRio.Repositories
{
    public class ProgressNoteRepository : RepositoryBase, IProgressNoteRepository
    {
        public async Task<List<ProgressNote>> GetList(string chart)
        {
            // There is no ORDER BY, so the list follows whatever order the server returns.
            string query = @"SELECT prog_ymd, prog_time, prog_chart, prog_weibgu, prog_yuhyung, prog_jinchal, prog_rtf, prog_username FROM progressnote
WHERE prog_chart = '" + MySqlHelper.EscapeString(chart ?? "") + @"'";

            var prgList = new List<ProgressNote>();

            // Errors are logged inside ReaderAsync, so a failure yields an empty or partly filled
            // list instead of an exception.
            await ReaderAsync(query, dr =>
            {
                while (dr.Read())
                {
                    prgList.Add(new ProgressNote(dr));
                }
            });
            return prgList;
        }
    }
}
