/*
 * Holds one stored tablet image row. Both data constructors decompress the stored bytes, so Image
 * holds the raw picture that the Bitmap and BitmapImage properties convert.
 */
using ConvenientLib.Common.Extensions;
using ConvenientLib.Common.Sqls;
using ConvenientLib.WPF.Extensions;
using pelnodexModCommon;
using System.Data;
using System.Drawing;
using System.Windows.Media.Imaging;

namespace torteRio.Models
{
    public class TabletImage
    {
        public long Auto { get; set; }

        public long TpAuto { get; set; }

        public string Chart { get; set; } = "";

        public string Ymd { get; set; } = "";

        public byte[] Image { get; set; }

        public int Dup { get; set; }

        /// <summary>
        /// Each access converts the bytes again, so every read of BitmapImage builds a new bitmap,
        /// which is disposed once it is converted.
        /// </summary>
        public Bitmap Bitmap => Image.ToBitmap();

        /// <summary>
        /// Nothing is cached: two reads give two separate BitmapImage objects, each built from its
        /// own decoding of Image.
        /// </summary>
        public BitmapImage BitmapImage
        {
            get
            {
                using (var bitmap = Bitmap)
                    return bitmap.ToBitmapImage();
            }
        }
        public TabletImage() {}
        
        public TabletImage(IDataReader dr)
        {
            this.SetProperties(dr);
            
            // Decompression runs after SetProperties, so it works on whatever bytes that call
            // placed in Image.
            Image = modCommon.DecompressByte_FromByte(Image);
        }

        /// <summary>
        /// Reads five named columns; Dup is not among them and stays 0. Image is read compressed
        /// and then replaced by its decompressed form.
        /// </summary>
        public TabletImage(DataRow dr)
        {
            Auto = dr.Get<long>("ti_auto");

            TpAuto = dr.Get<long>("ti_tpauto");

            Image = dr.Get<byte[]>("ti_image");

            Chart = dr.Get<string>("tp_chart");

            Ymd = dr.Get<string>("tp_ymd");

            Image = modCommon.DecompressByte_FromByte(Image);
        }
    }
}
