/*
 * Looks up a doctor's name text for a jinchal code as of a ymd date.
 */
using System.Threading.Tasks;

namespace torteRio.Repositories
{
    public interface IDoctorRepository
    {
        Task<string> GetJinchalMyung(string jinchal, string ymd);
    }
}
