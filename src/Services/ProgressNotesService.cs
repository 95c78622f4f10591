/*
 * Loads the current patient's progress notes, taken from the shared Global.Patient chart, and
 * enriches each note's Detail with two lookups. One is the doctor name from the doctor repository.
 * The other is the writer's name from the static MemberRepository.
 */
using torteRio.Models;
using static torteRio.Models.Global;
using torteRio.Repositories;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace torteRio.Services
{
    public class ProgressNotesService : IProgressNotesService
    {
        private readonly IProgressNoteRepository _progressNoteRepository;
        private readonly IDoctorRepository _doctorRepository;

        public ProgressNotesService(IProgressNoteRepository progressNoteRepository, IDoctorRepository doctorRepository)
        {
            _progressNoteRepository = progressNoteRepository;
            _doctorRepository = doctorRepository;
        }

        public async Task<List<ProgressNote>> GetList()
        {
            // Global.Patient must already be set, because its Chart selects the notes.
            var resultList = await _progressNoteRepository.GetList(Models.Global.Patient.Chart);

            // Each note triggers two awaited queries in sequence, so n notes cost 2n lookups.
            // Detail is expected to be non-null on every note.
            foreach (ProgressNote x in resultList)
            {
                x.Detail.JinchalMyung = await _doctorRepository.GetJinchalMyung(x.Jinchal, x.Ymd);
                // GetName returns null when no member matches Username, and an empty string when
                // the member has no name.
                x.Detail.UserName = await Src.Repository.MemberRepository.GetName(x.Username);
            }

            return resultList;
        }
    }
}
