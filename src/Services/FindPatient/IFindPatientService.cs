/*
 * Patient search contract: stations, the patients of a ymd date by search kind, text and station,
 * and flags for the sheets each patient already has that date.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using torteRio.Models.Common;
using torteRio.ViewModels;

namespace torteRio.Src.Services.FindPatient
{
  public interface IFindPatientService
  {
    Task<List<KeyValue>> GetStations();

    Task UpdatePatientsKind(ObservableCollection<torteRio.Models.Patient> patients, string ymd);

    Task<ObservableCollection<torteRio.Models.Patient>> GetPatients(string ymd, PatientSearch search, string searchText, string station);
  }
}
