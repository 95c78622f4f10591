/*
 * Opens a connection, runs a query and hands the open reader to a callback, logging rather than
 * throwing on any failure.
 */
using ConvenientLib.Common.Utils;
using torteRio.Libs;
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Threading.Tasks;

namespace torteRio.Repositories
{
    public class RepositoryBase
    {
        public async Task ReaderAsync(string query, Action<IDataReader> readerCallBack)
        {
            try
            {
                using (var db = new torteRio.Connection.Maria("cs2002"))
                {
                    using (var dr = await db.GetReaderAsync(query))
                    {
                        // The callback must read all rows here, because the reader and connection
                        // close as soon as it returns.
                        readerCallBack.Invoke(dr);
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtils.Save(ex.ToString());
            }
        }
    }
}
