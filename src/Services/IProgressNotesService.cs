/*
 * Service contract that returns ProgressNote rows without the caller passing a chart.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using torteRio.Models;

namespace torteRio.Services
{
    public interface IProgressNotesService
    {
        Task<List<ProgressNote>> GetList();
    }
}
