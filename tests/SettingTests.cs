/*
 * Integration tests run against the emr and cs2002 databases and the settings file. They check
 * that tablet form enrolment, first-chart exclusion and tablet settings persist. xUnit builds a
 * new instance for each test and disposes it afterwards, so every test starts from the same seeded
 * rows. All test data uses the T- prefix, chart T001 or code T0, so cleanup touches only those
 * rows.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ConvenientLib.Common.IniFiles;
using torteRio.Libs;
using torteRio.Models;
using torteRio.Repository;
using Xunit;

namespace torteRio.Tests
{
    public class SettingTests : IDisposable
    {
        public SettingTests()
        {
            // Clearing first lets the INSERT succeed even when an aborted earlier run left the T-
            // forms behind.
            Dispose();
            Db.Run("emr", "INSERT INTO mrform VALUES ('T-F1', '초진지'), ('T-F2', '경과지')");
        }

        public void Dispose()
        {
            Db.Run("emr", "DELETE FROM mrform WHERE mrf_code LIKE 'T-%'");
            Db.Run("emr", "DELETE FROM tablet_chart_set WHERE tcs_chart = 'T001'");
            Db.Run("cs2002", "DELETE FROM baselist WHERE bl_gubun = 'TabletForm' AND bl_code = 'T0'");
        }

        [Fact]
        public async Task FormsAreEnrolledReplacedAndDeleted()
        {
            // Only T- codes are compared, and they are sorted first, so other forms in the shared
            // table don't affect the result.
            Assert.Equal(new[] { "T-F1", "T-F2" }, (await MrFormRepository.GetList()).Select(f => f.Code).Where(c => c.StartsWith("T-")).OrderBy(c => c));

            // A second save for T0 replaces the first rather than adding to it, so T0 then reads
            // T-F2 and carries that form's name.
            await BaseListRepository.SaveMrfCode("T0", "T-F1");
            await BaseListRepository.SaveMrfCode("T0", "T-F2");
            Assert.Equal("T-F2", await BaseListRepository.GetMrfCode("T0"));
            var enrolled = await MrFormRepository.GetEnrolledMrForm("T0");
            Assert.Equal(("T-F2", "경과지", "T0"), (enrolled.Code, enrolled.Name, enrolled.CodeOfForm));

            // After deletion, the code reads as an empty string, and GetEnrolledMrForm still
            // returns an object that keeps the requested CodeOfForm.
            await BaseListRepository.DeleteMrfCode("T0");
            Assert.Equal("", await BaseListRepository.GetMrfCode("T0"));
            enrolled = await MrFormRepository.GetEnrolledMrForm("T0");
            Assert.Equal(("", "T0"), (enrolled.Code, enrolled.CodeOfForm));
        }

        [Fact]
        public void FirstChartExclusionIsSavedAndChanged()
        {
            Assert.False(TabletChartSetRepository.IsFirstChartExcluded("T001"));
            Assert.True(TabletChartSetRepository.SaveFirstChartExcluded("T001", true));
            Assert.True(TabletChartSetRepository.IsFirstChartExcluded("T001"));
            TabletChartSetRepository.SaveFirstChartExcluded("T001", false);
            Assert.False(TabletChartSetRepository.IsFirstChartExcluded("T001"));
        }

        [Fact]
        public void TabletSettingsLastAcrossAReloadOfTheSettingsFile()
        {
            // SettingManager is pointed at a temp copy so its writes never touch the real file;
            // finally restores the original and deletes the copy even when an assertion fails.
            var settings = Global.IniLib;
            var copy = Path.GetTempFileName();
            File.Copy(settings.Path, copy, true);
            try
            {
                Global.IniLib = new IniFileEx(copy);
                SettingManager.ComputerName = "TAB-9";
                SettingManager.CanvasControlButtonToTop = true;
                SettingManager.NoImageRepeat = true;
                SettingManager.InkCanvasExThickness = 7;

                // A new IniFileEx on the same path reads the values back from disk, which proves
                // the setters wrote them through.
                Global.IniLib = new IniFileEx(copy);
                Assert.Equal(("TAB-9", true, true, 7), (SettingManager.ComputerName, SettingManager.CanvasControlButtonToTop, SettingManager.NoImageRepeat, SettingManager.InkCanvasExThickness));
                // The copied Database section keeps its value, so the setters left unrelated keys
                // alone.
                Assert.Equal("localhost", Global.IniLib.Read("Database", "Server"));
            }
            finally
            {
                Global.IniLib = settings;
                File.Delete(copy);
            }
        }
    }
}
