using System.Collections.Generic;
using System.Threading.Tasks;
using pelnodexModCommon;
using torteRio.Models;
using torteRio.Repository;

namespace torteRio.Services
{
    /// <summary>
    /// Saves a sheet's pages: the sheet per chart, date and kind, each page by its order, and the
    /// pages deleted on screen removed from the database too.
    /// </summary>
    public static class TabletSheetService
    {
        /// <returns>The sheet's tp_auto.</returns>
        public static async Task<long> Save(string chart, string ymd, string kind, IList<byte[]> pngPages)
        {
            long tpAuto = await TabletPatientRepository.GetAuto(chart, ymd, kind);
            tpAuto = await TabletPatientRepository.Save(new TabletPatient { Auto = tpAuto, Chart = chart, Ymd = ymd, Kind = kind });

            var tiAutos = new List<long>();
            for (int i = 0; i < pngPages.Count; i++)
            {
                long tiAuto = await TabletImageRepository.GetAuto(tpAuto, i);
                tiAutos.Add(await TabletImageRepository.Save(new TabletImage
                {
                    Auto = tiAuto,
                    TpAuto = tpAuto,
                    Dup = i,
                    Image = modCommon.CompressByte_FromByte(pngPages[i]),
                }));
            }

            await TabletImageRepository.DeleteWithoutTiAutos(tpAuto, tiAutos);
            return tpAuto;
        }
    }
}
