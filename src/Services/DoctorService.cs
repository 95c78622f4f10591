/*
 * Passes name lookups straight through to the injected doctor repository, adding no logic of its
 * own.
 */
using torteRio.Repositories;
using System.Threading.Tasks;

namespace torteRio.Services
{
    public class DoctorService : IDoctorService
    {
        private readonly IDoctorRepository _doctorRepository;

        public DoctorService(IDoctorRepository doctorRepository) 
        {
            _doctorRepository = doctorRepository;
        }

        /// <summary>
        /// The returned task is the repository's own, not awaited here.
        /// </summary>
        public Task<string?> GetJinchalMyung(string? jinchal, string ymd)
        {
            return _doctorRepository.GetJinchalMyung(jinchal, ymd);
        }
    } 
}
