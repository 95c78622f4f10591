/*
 * Integration tests of the patient search service, run against the live databases. The constructor
 * reseeds six T-prefixed patients with reception rows on one fixed ymd. Dispose removes every
 * T-prefixed row from each table touched, plus the month table and the test sheets. Dispose also
 * runs first, so rows left by an interrupted run cannot skew the counts. Each test checks one
 * search kind, the sheet-kind flags or the station list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using pelnodexModCommon;
using torteRio.Models;
using torteRio.Repository;
using torteRio.Src.Services.FindPatient;
using torteRio.ViewModels;
using Xunit;

namespace torteRio.Tests
{
    public class FindPatientTests : IDisposable
    {
        private const string ymd = "20240315";
        /// <summary>
        /// The service comes from the application's own provider, so the tests use the same
        /// registrations as the program.
        /// </summary>
        private readonly IFindPatientService service = Program.Services.GetService<IFindPatientService>();

        public FindPatientTests()
        {
            Dispose();
            // Signs in as tfind with default values; later SignIn calls with a branch and doctor
            // change what the reception search returns.
            Db.SignIn("tfind");
            for (int i = 1; i <= 6; i++)
                Db.Run("cs2002", "INSERT INTO wj SET wj_chart = ?, wj_suname = ?, wj_sex = 'M', wj_birthday = ?, wj_hptel = '010'", $"T00{i}", $"환자{i}테스트", i == 2 ? "20000615" : "19900101");
            // T001 gets two bh rows; the whole-register test expects yuhyung "20", the value of
            // the later row.
            Db.Run("cs2002", "INSERT INTO bh VALUES ('T001', '20200101', '10'), ('T001', '20230101', '20')");
            // chart, jd_check, jd_etc1, jd_jinchal: T002/T005/T006 are checked out (2, 4, 5), T003 is a hanbang reception.
            foreach (var (chart, check, etc1, jinchal) in new[] { ("T001", "1", "10", "D1"), ("T002", "2", "10", "D1"), ("T003", "1", "85", "D1"), ("T004", "3", "10", "D9"), ("T005", "4", "10", "D1"), ("T006", "5", "10", "D1") })
                Db.Run("cs2002", "INSERT INTO jd SET jd_chart = ?, jd_ymd = ?, jd_check = ?, jd_etc1 = ?, jd_jinchal = ?, jd_suname = 'x', jd_nai = '034Y'", chart, ymd, check, etc1, jinchal);
        }

        public void Dispose()
        {
            // Every seeded table is cleaned by the T prefix, so the tests must use only chart and
            // station codes that start with T.
            foreach (var sql in new[] { "DELETE FROM wj WHERE wj_chart LIKE 'T%'", "DELETE FROM bh WHERE bh_chart LIKE 'T%'", "DELETE FROM jd WHERE jd_chart LIKE 'T%'",
                "DELETE FROM it WHERE it_chart LIKE 'T%'", "DELETE FROM ich WHERE ch_chart LIKE 'T%'", "DELETE FROM bsh WHERE bsh_chart LIKE 'T%'", "DELETE FROM bsbase WHERE bsb_station LIKE 'T%'" })
                Db.Run("cs2002", sql);
            Db.DeleteTestSheets();
            // The month table is dropped here because only the finished-search test creates it.
            Db.Run("jinryo01", "DROP TABLE IF EXISTS jr202403");
        }

        /// <summary>
        /// Runs a search and keeps only the chart numbers, in result order, for compact assertions.
        /// </summary>
        private async Task<string[]> Charts(PatientSearch search, string text = "", string station = "") =>
            (await service.GetPatients(ymd, search, text, station)).Select(p => p.Chart).ToArray();

        [Fact]
        public async Task ReceptionLeavesOutCheckedOutRowsAndSplitsByBranchAndDoctor()
        {
            // Under the default sign-in, T002, T005 and T006 are checked out and T003 is a hanbang
            // reception, so only T001 and T004 remain. The age 34 comes from jd_nai "034Y".
            var patients = await service.GetPatients(ymd, PatientSearch.접수, "", "");
            Assert.Equal(new[] { "T001", "T004" }, patients.Select(p => p.Chart));
            Assert.Equal(("34", "19900101"), (patients[0].Age, patients[0].Birthday));

            // Signing in with branch 06 and doctor D9 limits the list to T004, the only reception
            // with jinchal D9.
            Db.SignIn("tfind", "06", "D9");
            Assert.Equal(new[] { "T004" }, await Charts(PatientSearch.접수));

            Db.SignIn("tfind");
            // With kSetup11 set to Y, only the hanbang reception (etc1 85) is listed. The finally
            // block resets the shared global so the other tests see N.
            modCommon.WKSREC[1].kSetup11 = "Y";
            try { Assert.Equal(new[] { "T003" }, await Charts(PatientSearch.접수)); }
            finally { modCommon.WKSREC[1].kSetup11 = "N"; }
        }

        [Fact]
        public async Task FinishedComesFromTheMonthTable()
        {
            // The finished search reads a table named after the ymd's month, created here from the
            // jr000000 template.
            Db.Run("jinryo01", "CREATE TABLE jr202403 LIKE jr000000");
            // T002 has weibgu 1 and T003 has dc 1, and both are left out, so only T001 comes back,
            // with age 34 and jinchal D1.
            Db.Run("jinryo01", "INSERT INTO jr202403 (jr_chart, jr_ymd, jr_weibgu, jr_dc, jr_age, jr_jinchal) VALUES ('T001', ?, '2', '0', 34, 'D1'), ('T002', ?, '1', '0', 5, 'D1'), ('T003', ?, '2', '1', 5, 'D1')", ymd, ymd, ymd);

            var patients = await service.GetPatients(ymd, PatientSearch.완료, "", "");

            Assert.Equal(new[] { ("T001", "34", "D1") }, patients.Select(p => (p.Chart, p.Age, p.Jinchal)));
        }

        [Fact]
        public async Task AnErrorGivesAnEmptyList()
        {
            // No month table exists for that year, so the query fails and the service returns an
            // empty list instead of throwing.
            Assert.Empty(await service.GetPatients("19000101", PatientSearch.완료, "", ""));
        }

        [Fact]
        public async Task WholeRegisterSearchesAndPages()
        {
            // The whole register matches the text as a chart number, a birthday or part of a name,
            // as "3테스" inside 환자3테스트.
            Assert.Equal(new[] { "T001" }, await Charts(PatientSearch.전체, "T001"));
            Assert.Equal(new[] { "T002" }, await Charts(PatientSearch.전체, "20000615"));
            Assert.Equal(new[] { "T003" }, await Charts(PatientSearch.전체, "3테스"));

            var all = await service.GetPatients(ymd, PatientSearch.전체, "테스트", "");
            // "테스트" is in all six names, so all six patients come back.
            Assert.Equal(6, all.Count);
            // The age is this year minus the birth year, so for 19900101 it is today's year minus
            // 1990.
            Assert.Equal(((DateTime.Today.Year - 1990).ToString(), "20"), (all[0].Age, all[0].Yuhyung));
            // With 4 passed, the first four matches are skipped and T005 and T006 are returned.
            Assert.Equal(new[] { "T005", "T006" }, (await FindPatientRepository.GetAllLimit("테스트", 4)).Select(p => p.Chart));
        }

        [Fact]
        public async Task AdmittedArePresentOnTheDateWithTheirLatestWard()
        {
            // it_auto, chart, admission, gubun, discharge: T002 left before the date, T003 came after it.
            foreach (var (auto, chart, ibymd, gubun, teymd) in new[] { (900001, "T001", "20240301", "1", ""), (900002, "T002", "20240301", "2", "20240310"), (900003, "T003", "20240320", "1", ""), (900004, "T004", "20240302", "2", "20240331") })
            {
                Db.Run("cs2002", "INSERT INTO it VALUES (?, ?, ?, ?, ?)", auto, chart, ibymd, gubun, teymd);
                Db.Run("cs2002", "INSERT INTO ich SET ch_itauto = ?, ch_chart = ?, ch_saup = '01', ch_yuhyung = '11', ch_jabo = '1', ch_startymd = '20240101'", auto, chart);
                Db.Run("cs2002", "INSERT INTO bsh SET bsh_chart = ?, bsh_ibymd = ?, bsh_ymd = ?, bsh_jinchal = 'D1', bsh_bscode = '101-1'", chart, ibymd, ibymd);
            }
            // T001 has one ward move before the search ymd and one after it. Only the latest move
            // on or before the date (D2, 201-3) applies.
            Db.Run("cs2002", "INSERT INTO bsh SET bsh_chart = 'T001', bsh_ibymd = '20240301', bsh_ymd = ?, bsh_jinchal = ?, bsh_bscode = ?", "20240310", "D2", "201-3");
            Db.Run("cs2002", "INSERT INTO bsh SET bsh_chart = 'T001', bsh_ibymd = '20240301', bsh_ymd = ?, bsh_jinchal = ?, bsh_bscode = ?", "20240320", "D3", "301-1");

            var patients = await service.GetPatients(ymd, PatientSearch.입원, "", "");
            // T002 left before the ymd and T003 came after it, so only T004 and T001 are present
            // that day.
            Assert.Equal(new[] { "T004", "T001" }, patients.Select(p => p.Chart));
            var p1 = patients[1];
            Assert.Equal(("D2", "201-3", "20240301", "11", "1", "환자1테스트"), (p1.Jinchal, p1.BsCode, p1.IbYmd, p1.Yuhyung, p1.Jabo, p1.Suname));
            // The station filter 201 matches T001's ward 201-3 and leaves out T004's 101-1.
            Assert.Equal(new[] { "T001" }, await Charts(PatientSearch.입원, station: "201"));
        }

        [Fact]
        public async Task KindFlagsAndStations()
        {
            // T004's row on another date is ignored, so T004 gets only the kind 1 flag.
            Db.Run("emr", "INSERT INTO tablet_patient (tp_chart, tp_ymd, tp_kind) VALUES ('T001', ?, '0'), ('T004', ?, '1'), ('T004', '20240101', '0')", ymd, ymd);
            var patients = new ObservableCollection<Patient> { new Patient("T001"), new Patient("T004") };

            await service.UpdatePatientsKind(patients, ymd);
            // Kind 0 sets IsFirstchartExists and kind 1 sets IsProgressExists, on the patients
            // already in the collection.
            Assert.Equal(new[] { (true, false), (false, true) }, patients.Select(p => (p.IsFirstchartExists, p.IsProgressExists)));

            Db.Run("cs2002", "INSERT INTO bsbase VALUES ('T201', '1', '2병동'), ('T101', '2', '외래')");
            var stations = await service.GetStations();
            // The station list starts with an all-stations entry whose key is empty.
            Assert.Equal(("", "전체"), (stations[0].Key, stations[0].Value));
            // Of the two seeded rows, only T201, with "1" in its second column, is listed as a
            // station; T101 with "2" is not.
            Assert.Equal(new[] { "T201" }, stations.Skip(1).Select(s => s.Key).Where(k => k.StartsWith("T")));
        }
    }
}
