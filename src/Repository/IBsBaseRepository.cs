/*
 * Loads the station list as key and value pairs, asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using torteRio.Models.Common;

namespace torteRio.Repository
{
    public interface IBsBaseRepository
    {
        Task<List<KeyValue>> GetStations();
    }
}
