/*
 * Loads the ProgressNote rows stored for one chart number, asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using torteRio.Models;

namespace torteRio.Repositories
{
    public interface IProgressNoteRepository
    {
        Task<List<ProgressNote>> GetList(string chart);
    }
}
