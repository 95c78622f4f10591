/*
 * Integration tests of the history screen's data. The constructor seeds doctors, a member, first
 * charts and a progress note for patient T001, which it sets as Global.Patient. Dispose removes
 * these rows and the test sheets, and it also runs first to clear leftovers. Results are checked
 * newest first, each with the doctor name valid on its own date.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using torteRio.Models;
using torteRio.Services;
using torteRio.ViewModels;
using Xunit;

namespace torteRio.Tests
{
    public class HistoryTests : IDisposable
    {
        public HistoryTests()
        {
            Dispose();
            // The services read the current chart from Global.Patient, so it is set before any
            // query runs.
            Global.Patient = new Patient("T001");
            // TD1 has an earlier name and a later one; each record must show the name in force on
            // its own date.
            Db.Run("cs2002", "INSERT INTO doctor VALUES ('TD1', '20230101', '김의사'), ('TD1', '20240201', '이의사')");
            Db.Run("cs2002", "INSERT INTO member SET user_id = 'thistory', user_name = '작성자'");
            // The T002 row checks that only the current patient's charts are listed.
            Db.Run("cs2002", "INSERT INTO firstchart (fc_chart, fc_fymd, fc_time, fc_jinchal, fc_cc) VALUES ('T001', '20240101', '0930', 'TD1', 'cough'), ('T001', '20240301', '1000', 'TD1', ''), ('T002', '20240301', '1000', 'TD1', '')");
            Db.Run("cs2002", "INSERT INTO progressnote (prog_chart, prog_ymd, prog_time, prog_jinchal, prog_rtf, prog_username) VALUES ('T001', '20240115', '093000', 'TD1', ?, 'thistory')", @"{\rtf1 note}");
        }

        public void Dispose()
        {
            Db.Run("cs2002", "DELETE FROM doctor WHERE doctor_code = 'TD1'");
            Db.Run("cs2002", "DELETE FROM member WHERE user_id = 'thistory'");
            Db.Run("cs2002", "DELETE FROM firstchart WHERE fc_chart LIKE 'T%'");
            Db.Run("cs2002", "DELETE FROM progressnote WHERE prog_chart LIKE 'T%'");
            Db.DeleteTestSheets();
        }

        [Fact]
        public async Task FirstChartsAndSheetsNewestFirstWithTheDoctorOfTheirDate()
        {
            Db.SignIn("thistory");
            // Sheets for T001 on two dates, with one and two pages, plus one sheet for T002 that
            // must not appear.
            await TabletSheetService.Save("T001", "20240101", "1", new[] { new byte[] { 1 } });
            await TabletSheetService.Save("T001", "20240301", "1", new[] { new byte[] { 2 }, new byte[] { 3 } });
            await TabletSheetService.Save("T002", "20240301", "1", new[] { new byte[] { 4 } });
            var history = Program.Services.GetService<HistoryViewModel>();
            await history.LoadList();

            var charts = history.FirstChartListViewModel.FirstChartList;

            // fc_time 0930 shows as 09:30 in DateString, and the newer chart takes the later
            // doctor name.
            Assert.Equal(new[] { ("2024-03-01 10:00", "이의사"), ("2024-01-01 09:30", "김의사") }, charts.Select(c => (c.DateString, c.JinchalMyung)));
            Assert.Equal("cough", charts[1].Cc);
            Assert.Equal(new[] { ("20240301", 2), ("20240101", 1) }, history.TabletPatientList.Select(p => (p.Ymd, p.TabletImages.Count)));
        }

        [Fact]
        public async Task ProgressNotesWithDoctorAndWriterNames()
        {
            var notes = await Program.Services.GetService<IProgressNotesService>().GetList();

            var note = Assert.Single(notes);
            // prog_time 093000 shows as 09:30 without seconds, and the writer name comes from
            // member through prog_username.
            Assert.Equal(("2024-01-15 09:30", "김의사", "작성자", @"{\rtf1 note}"), (note.DateString, note.Detail.JinchalMyung, note.Detail.UserName, note.Rtf));
        }
    }
}
