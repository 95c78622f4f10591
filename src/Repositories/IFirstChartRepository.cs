/*
 * Loads every FirstChart row stored for one chart number, asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using torteRio.Models;

namespace torteRio.Repositories
{
    public interface IFirstChartRepository
    {
        Task<List<FirstChart>> GetAllByChartAsync(string chart);
    }
}
