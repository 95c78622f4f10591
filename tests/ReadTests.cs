/*
 * Integration tests of read-only repositories: dd history rows and dates, gd03 tests with their
 * ch03 items and la03 results, and the version check. Dispose clears the T-prefixed rows from each
 * table and the T version row. The constructor calls it first, so every test starts without
 * leftovers.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using pelnodexModCommon;
using torteRio.Models;
using torteRio.Repository;
using torteRio.Src.Repository;
using Xunit;

namespace torteRio.Tests
{
    public class ReadTests : IDisposable
    {
        public ReadTests()
        {
            Dispose();
        }

        public void Dispose()
        {
            foreach (var table in new[] { "dd WHERE dd_chart", "gd03 WHERE gd_chart", "ch03 WHERE ch_chart", "la03 WHERE la_submyung" })
                Db.Run("cs2002", $"DELETE FROM {table} LIKE 'T%'");
            Db.Run("cs2002", "DELETE FROM versionlist WHERE vl_gubun = 'T'");
        }

        [Fact]
        public async Task HistoryRowsAndDatesOfAChart()
        {
            Db.Run("cs2002", "INSERT INTO dd (dd_chart, dd_ymd, dd_gubun, dd_code, dd_dup, dd_seq) VALUES ('T001', '20240101', '01', 'A', 1, 11), ('T001', '20240301', '02', 'B', 2, 12), ('T001', '20240301', '01', 'C', 1, 13), ('T001', '20250101', '01', 'D', 1, 14)");

            // Only dates inside the range count, so row D is left out. Rows come newest date
            // first, with B before C on the shared date.
            var rows = await DdRepository.GetHistoryList("T001", "20240101", "20241231");
            Assert.Equal(new[] { ("B", 2, 12L), ("C", 1, 13L), ("A", 1, 11L) }, rows.Select(d => (d.Code, d.Dup, d.Seq)));
            // GetYmds takes no range, so all three dates come back; they are sorted here because
            // their order is not asserted.
            Assert.Equal(new[] { "20240101", "20240301", "20250101" }, (await DdRepository.GetYmds("T001")).OrderBy(y => y));
        }

        [Fact]
        public async Task TestsAndTheirItemsWithResults()
        {
            Db.Run("cs2002", "INSERT INTO gd03 (gd_chart, gd_ymd, gd_sebugubun, gd_nai, gd_dc) VALUES ('T001', '20240301', 'S1', '034', '0'), ('T001', '20240302', 'S1', '034', '1')");
            // The row with gd_dc "1" is left out, so exactly one test remains.
            var tests = await GdRepository.GetGumsaList("T001", "20240101", "20241231");
            var gd = Assert.Single(tests);
            Assert.Equal(("20240301", "S1", "034"), (gd.Ymd, gd.SebuGubun, gd.Nai));

            // myung, mcodegubun, dc, dup1: 'X' items and dc '1' items are left out.
            foreach (var (myung, kind, dc, dup) in new[] { ("TCBC", "J", "0", 1), ("TESR", "M", "0", 2), ("TXRAY", "X", "0", 3), ("TOLD", "J", "1", 4) })
                Db.Run("cs2002", "INSERT INTO ch03 SET ch_gdauto = ?, ch_chart = 'T001', ch_ymd = '20240301', ch_gubun = '03', ch_sebugubun = 'S1', ch_mcodegubun = ?, ch_dc = ?, ch_dup1 = ?, ch_myung = ?", gd.Auto, kind, dc, dup, myung);
            // Two la03 results are added to the TCBC item; TRBC has la_dc "1".
            Db.Run("cs2002", "INSERT INTO la03 (la_gdauto, la_chauto, la_dup, la_submyung, la_values, la_jungsang, la_dc) SELECT ch_gdauto, ch_auto, 1, 'TWBC', '7.5', '4|10|4|9|5|12', '0' FROM ch03 WHERE ch_myung = 'TCBC' UNION ALL SELECT ch_gdauto, ch_auto, 2, 'TRBC', '1', '', '1' FROM ch03 WHERE ch_myung = 'TCBC'");

            var items = await LaRepository.GetGumasList("ch03", "la03", gd.Auto, "T001", "20240301", "S1");

            // TCBC appears as its TWBC result and TRBC is dropped. TESR has no la03 row yet is
            // listed with null Values. TXRAY (kind X) and TOLD (dc 1) are not listed.
            Assert.Equal(new[] { ("TWBC", "7.5"), ("TESR", null) }, items.Select(l => (l.SubMyung, l.Values)));
            var ranges = new LaValues(items[0].Jungsang);
            // "4|10|4|9|5|12" gives the highs 10, 9 and 12 for male, female and child.
            Assert.Equal((10f, 9f, 12f), (ranges.MaleHigh, ranges.FemaleHigh, ranges.ChildHigh));
        }

        [Fact]
        public void AnUpdateWaitsBetweenTheInstalledAndTheAllowedVersion()
        {
            // With the version list at 1.1.0, Setup59 1.2.0 reports an update and 1.0.5 does not.
            // The finally block clears the shared global.
            Db.Run("cs2002", "INSERT INTO versionlist (vl_gubun, vl_version) VALUES ('T', '1.1.0')");
            try
            {
                modCommon.WSREC.Setup59 = "1.2.0";
                Assert.True(VersionListRepository.UpdateExists());
                modCommon.WSREC.Setup59 = "1.0.5";
                Assert.False(VersionListRepository.UpdateExists());
            }
            finally
            {
                modCommon.WSREC.Setup59 = "";
            }
        }
    }
}
