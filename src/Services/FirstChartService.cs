/*
 * Loads the current patient's first-chart records and fills in each record's JinchalMyung through
 * the doctor repository. The chart number comes from the shared Global.Patient, which must be set
 * before this service is called.
 */
using torteRio.Models;
using static torteRio.Models.Global;
using torteRio.Repositories;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace torteRio.Services
{
    public class FirstChartService : IFirstChartService
    {
        private readonly IFirstChartRepository _firstChartRepository;
        private readonly IDoctorRepository _doctorRepository;

        public FirstChartService(IFirstChartRepository firstChartRepository, IDoctorRepository doctorRepository)
        {
            _firstChartRepository = firstChartRepository;
            _doctorRepository = doctorRepository;
        }

        public async Task<List<FirstChart>> GetAllByChartAsync()
        {
            List<FirstChart> fcList = await _firstChartRepository.GetAllByChartAsync(Models.Global.Patient.Chart);

            // Each record triggers its own awaited lookup, one after another, so loading n records
            // costs n doctor queries in sequence.
            foreach(FirstChart fc in fcList)
            {
                // The lookup uses each record's own Jinchal and Fymd, so the name resolved matches
                // that record's date.
                fc.JinchalMyung = await _doctorRepository.GetJinchalMyung(fc.Jinchal, fc.Fymd);
            }

            return fcList;
        }
    }
}
