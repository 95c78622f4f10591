/*
 * Service contract that returns a jinchal's name text as of a ymd date.
 */
using System.Threading.Tasks;

namespace torteRio.Services
{
    public interface IDoctorService
    {
        Task<string> GetJinchalMyung(string jinchal, string ymd);
    }
}
