/*
 * Tests tablet sheets, which are rows keyed by chart, date and kind, and their pages numbered by
 * dup. Tests also cover TabletSheetService, which saves a whole sheet at once. Sheet and Page
 * insert a sheet for T001 and a compressed page holding a single byte. Pages are read back
 * decompressed, so each page is identified by that one byte. The constructor clears earlier test
 * sheets and signs in as tsheet before any rows are written.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using pelnodexModCommon;
using torteRio.Models;
using torteRio.Repository;
using torteRio.Services;
using Xunit;

namespace torteRio.Tests
{
    public class TabletSheetTests : IDisposable
    {
        public TabletSheetTests()
        {
            Dispose();
            Db.SignIn("tsheet");
        }

        public void Dispose()
        {
            Db.DeleteTestSheets();
        }

        private static Task<long> Sheet(string ymd, string kind) =>
            TabletPatientRepository.Save(new TabletPatient { Chart = "T001", Ymd = ymd, Kind = kind });

        /// <summary>
        /// Images are stored compressed, so comparing the reads with raw bytes shows that they come
        /// back decompressed.
        /// </summary>
        private static Task<long> Page(long tpAuto, int dup, params byte[] image) =>
            TabletImageRepository.Save(new TabletImage { TpAuto = tpAuto, Dup = dup, Image = modCommon.CompressByte_FromByte(image) });

        [Fact]
        public async Task SheetsAreSavedFoundAndReplaced()
        {
            long auto = await Sheet("20240315", "0");
            Assert.True(auto > 0);
            Assert.Equal(auto, await TabletPatientRepository.GetAuto("T001", "20240315", "0"));
            // A missing sheet gives 0, not null.
            Assert.Equal(0, await TabletPatientRepository.GetAuto("T001", "20240315", "1"));

            // Saving with an existing Auto updates that row in place and returns the same id; here
            // the kind changes from 0 to 1.
            Assert.Equal(auto, await TabletPatientRepository.Save(new TabletPatient { Auto = auto, Chart = "T001", Ymd = "20240315", Kind = "1" }));
            Assert.Equal("1", TabletPatientRepository.GetKind(auto));
            // An unknown id reads as kind "0".
            Assert.Equal("0", TabletPatientRepository.GetKind(-1));

            // Only charts that have a sheet on that date come back, as chart-kind pairs. An empty
            // chart list gives null, not an empty list.
            Assert.Equal(new[] { ("T001", "1") }, await TabletPatientRepository.GetChartKindListByChartsAndYmd(new[] { "T001", "T002" }, "20240315"));
            Assert.Null(await TabletPatientRepository.GetChartKindListByChartsAndYmd(new string[0], "20240315"));

            await TabletPatientRepository.Delete(auto);
            Assert.Equal(0, await TabletPatientRepository.GetAuto("T001", "20240315", "1"));
        }

        [Fact]
        public async Task PagesComeBackDecompressedInOrder()
        {
            // Pages are inserted out of dup order to show that the reads sort them.
            long older = await Sheet("20240101", "1"), newer = await Sheet("20240315", "1"), first = await Sheet("20240315", "0");
            await Page(newer, 1, 4);
            await Page(newer, 0, 3);
            await Page(older, 0, 1);
            await Page(older, 1, 2);
            await Page(first, 0, 9);

            // Without a date, every page of the chart and kind comes back, newest sheet first and
            // by dup within a sheet: newer gives 3, 4, then older gives 1, 2.
            Assert.Equal(new byte[] { 3, 4, 1, 2 }, (await TabletImageRepository.GetImages("T001", "1")).Select(i => i.Image.Single()));
            Assert.Equal(new[] { 9 }, (await TabletImageRepository.GetImages("T001", "0", "20240315")).Select(i => (int)i.Image.Single()));
            await Sheet("20240201", "0");
            await Page(await TabletPatientRepository.GetAuto("T001", "20240201", "0"), 0, 8);
            // 9 comes before 8 because its sheet has the later date.
            Assert.Equal(new byte[] { 9, 8 }, (await TabletImageRepository.GetImages("T001", "0")).Select(i => i.Image.Single()));

            // Only the kind 1 sheets come back, newest first, and each page carries its sheet's
            // date.
            var sheets = await TabletPatientRepository.GetAllWithImagesByChart("T001");
            Assert.Equal(new[] { "20240315", "20240101" }, sheets.Select(s => s.Ymd));
            Assert.Equal(new[] { (3, "20240315"), (4, "20240315") }, sheets[0].TabletImages.Select(i => ((int)i.Image.Single(), i.Ymd)));
        }

        [Fact]
        public async Task PagesAreReplacedAndDeleted()
        {
            long tpAuto = await Sheet("20240315", "0");
            long page0 = await Page(tpAuto, 0, 1), page1 = await Page(tpAuto, 1, 2), page2 = await Page(tpAuto, 2, 3);
            Assert.Equal(page1, await TabletImageRepository.GetAuto(tpAuto, 1));
            // A missing dup gives 0.
            Assert.Equal(0, await TabletImageRepository.GetAuto(tpAuto, 5));

            // Saving with an existing Auto replaces the image but keeps the page's id and
            // position.
            Assert.Equal(page1, await TabletImageRepository.Save(new TabletImage { Auto = page1, TpAuto = tpAuto, Dup = 1, Image = modCommon.CompressByte_FromByte(new byte[] { 7 }) }));
            // An empty keep list deletes nothing.
            await TabletImageRepository.DeleteWithoutTiAutos(tpAuto, new long[0]);
            Assert.Equal(new byte[] { 1, 7, 3 }, (await TabletImageRepository.GetByTpAuto(tpAuto)).Select(i => i.Image.Single()));

            // Pages not in the list are removed; here that is page2.
            await TabletImageRepository.DeleteWithoutTiAutos(tpAuto, new[] { page0, page1 });
            Assert.Equal(new[] { page0, page1 }, (await TabletImageRepository.GetByTpAuto(tpAuto)).Select(i => i.Auto));

            await TabletImageRepository.Delete(page1);
            Assert.Equal(new[] { page0 }, (await TabletImageRepository.GetByTpAuto(tpAuto)).Select(i => i.Auto));

            // Exists reports whether the sheet still has any pages.
            Assert.True(await TabletImageRepository.Exists(tpAuto));
            await TabletImageRepository.DeleteByTpAuto(tpAuto);
            Assert.False(await TabletImageRepository.Exists(tpAuto));
        }

        [Fact]
        public async Task SavingASheetAgainKeepsItsAutoAndDropsDeletedPages()
        {
            long tpAuto = await TabletSheetService.Save("T001", "20240315", "1", new[] { new byte[] { 1 }, new byte[] { 2 }, new byte[] { 3 } });
            // Saving the same chart, date and kind again returns the same sheet id and drops the
            // page no longer passed, leaving 1 and 3.
            Assert.Equal(tpAuto, await TabletSheetService.Save("T001", "20240315", "1", new[] { new byte[] { 1 }, new byte[] { 3 } }));

            Assert.Equal(new byte[] { 1, 3 }, (await TabletImageRepository.GetImages("T001", "1", "20240315")).Select(i => i.Image.Single()));
        }
    }
}
