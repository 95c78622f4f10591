/*
 * Supplies the patient search screen with three things: station choices, patient lists chosen by
 * search mode, and per-patient flags. The station list and the flags come from repository calls,
 * and the lists come from static FindPatientRepository queries. Errors while loading a list are
 * logged, and an empty collection is returned instead.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using pelnodexModCommon;
using ConvenientLib.Common.Utils;
using torteRio.Models.Common;
using static torteRio.Models.Global;
using torteRio.Repository;
using torteRio.ViewModels;

namespace torteRio.Src.Services.FindPatient
{
  public class FindPatientService : IFindPatientService
  {
    private readonly IBsBaseRepository _bsBaseRepository;

    public FindPatientService(IBsBaseRepository bsBaseRepository)
    {
      _bsBaseRepository = bsBaseRepository;
    }

    public async Task<List<KeyValue>> GetStations()
    {
      var stations = await _bsBaseRepository.GetStations();

      // An entry with an empty Key, labeled 전체, is put first so the station selector starts with
      // an unfiltered choice.
      stations.Insert(0, new KeyValue { Key = "", Value = "전체" });

      return stations;
    }

    public async Task UpdatePatientsKind(ObservableCollection<torteRio.Models.Patient> patients, string ymd)
    {
      // One query fetches chart kinds for every patient's chart on the given day, rather than one
      // query per patient.
      var chartKindList = await TabletPatientRepository.GetChartKindListByChartsAndYmd(patients?.Select(x => x.Chart), ymd);
      foreach (torteRio.Models.Patient pat in patients)
      {
        // Kind "0" sets IsFirstchartExists and kind "1" sets IsProgressExists. A null result
        // leaves both flags false.
        pat.IsFirstchartExists = chartKindList?.Any(x => x.chart == pat.Chart && x.kind == "0") ?? false;
        pat.IsProgressExists = chartKindList?.Any(x => x.chart == pat.Chart && x.kind == "1") ?? false;
      }
    }

    public async Task<ObservableCollection<torteRio.Models.Patient>> GetPatients(string ymd, PatientSearch search, string searchText, string station)
    {
      try
      {
        switch (search)
        {
          case PatientSearch.완료:
            // The 완료 mode lists by date.
            return await FindPatientRepository.GetComplteList(ymd);
          case PatientSearch.전체:
            // The 전체 mode ignores the date and searches by text.
            return await FindPatientRepository.GetAllLimit(searchText, 0);
          case PatientSearch.입원:
            // The 입원 mode first turns the selected station into its wards, then lists by date and
            // those wards.
            List<string> wards = BsBaseData.GetWardsByStation(station);
            return await FindPatientRepository.GetIbList(ymd, wards);
          // Every other enum value falls back to the plain date list.
          default:
            return await FindPatientRepository.GetList(ymd);
        }
      }
      catch (Exception ex)
      {
        // Any exception from a repository is logged and swallowed, so callers always get a
        // collection.
        LogUtils.Save(ex.ToString());
        return new ObservableCollection<torteRio.Models.Patient>();
      }
    }
  }
}
