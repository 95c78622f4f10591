/*
 * Tests the desk-to-tablet call flow through tablet_call and the patient lookup in wj. DeskCall
 * stands in for the desk: it writes a tc_to = 0 row for a computer, backdated by a number of
 * seconds. TryGetCallData must report only a fresh call addressed to this tablet's computer name.
 */
using System;
using torteRio.Libs;
using torteRio.Models;
using torteRio.Repository;
using Xunit;

namespace torteRio.Tests
{
    public class TabletCallTests : IDisposable
    {
        /// <summary>
        /// This is read once at construction, so Dispose clears the same computer's rows that the
        /// test used.
        /// </summary>
        private readonly string computer = SettingManager.ComputerName;

        public TabletCallTests()
        {
            Dispose();
            Db.Run("cs2002", "INSERT INTO wj SET wj_chart = 'T001', wj_suname = '환자1', wj_birthday = '19900101'");
        }

        public void Dispose()
        {
            Db.Run("emr", "DELETE FROM tablet_call WHERE tc_computer IN (?, 'OTHER')", computer);
            Db.Run("cs2002", "DELETE FROM wj WHERE wj_chart = 'T001'");
        }

        /// <summary>
        /// REPLACE lets a later call overwrite a row with the same key instead of failing.
        /// secondsAgo sets how stale the call looks.
        /// </summary>
        private static void DeskCall(string computer, string chart, int secondsAgo) =>
            Db.Run("emr", "REPLACE tablet_call SET tc_computer = ?, tc_to = 0, tc_chart = ?, tc_ymd = '20240315', tc_yuhyung = '11', tc_jinchal = 'D2', tc_date = NOW() - INTERVAL ? SECOND", computer, chart, secondsAgo);

        [Fact]
        public async System.Threading.Tasks.Task OnlyAFreshCallToThisTabletIsSeenAndRemoved()
        {
            Global.Patient = new Patient { Chart = "T001", Yuhyung = "11", Jinchal = "D1" };
            Global.Var.Date = new DateTime(2024, 3, 15);
            // CallComputer writes a tc_to = 1 row from Global.Patient and Global.Var.Date.
            // TryGetCallData does not report that row, so it returns false with a null call.
            await TabletCallRepository.CallComputer();
            Assert.False(TabletCallRepository.TryGetCallData(out var call));
            Assert.Null(call);

            // A call for another computer and a 30-second-old call are both ignored.
            DeskCall("OTHER", "T009", 0);
            DeskCall(computer, "T001", 30);
            Assert.False(TabletCallRepository.TryGetCallData(out _));

            DeskCall(computer, "T001", 0);
            Assert.True(TabletCallRepository.TryGetCallData(out call));
            Assert.Equal(("T001", "20240315", "11", "D2"), (call.Chart, call.Ymd, call.Yuhyung, call.Jinchal));

            // Remove clears the incoming call, but the query below shows that the tc_to = 1 row
            // written by CallComputer survives.
            TabletCallRepository.Remove(computer);
            Assert.False(TabletCallRepository.TryGetCallData(out _));
            using (var maria = new Connection.Maria("emr"))
            using (var dr = maria.GetReader($"SELECT tc_chart, tc_ymd FROM tablet_call WHERE tc_to = 1 AND tc_computer = '{computer}'"))
            {
                Assert.True(dr.Read());
                Assert.Equal(("T001", "20240315"), (dr.GetString(0), dr.GetString(1)));
            }
        }

        [Fact]
        public void TryGetPatientFindsAndMisses()
        {
            // A hit returns true with the filled patient, and a miss returns false with null.
            Assert.True(FindPatientRepository.TryGetPatient("T001", out var patient));
            Assert.Equal(("T001", "환자1", "19900101"), (patient.Chart, patient.Suname, patient.Birthday));
            Assert.False(FindPatientRepository.TryGetPatient("T999", out patient));
            Assert.Null(patient);
        }
    }
}
