/*
 * Implements IItIchRepository with only a parameterless constructor and no members of its own.
 */
using torteRio.Connection;
using torteRio.Src.Models;

namespace torteRio.Src.Repository
{
    public class ItIchRepository : IItIchRepository
    {
        public ItIchRepository()
        {
        }
    }
}
