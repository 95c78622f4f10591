/*
 * Serializes a WPF ink StrokeCollection into a byte array by saving it to an in-memory stream.
 */
using System.IO;
using System.Windows;
using System.Windows.Ink;

namespace torteRio.Src.Converts
{
    public class StrokeConvert
    {
        public byte[] GetStrokeToBytes(StrokeCollection strokes)
        {
            using (var ms = new MemoryStream())
            {
                strokes.Save(ms);
                // ToArray copies the written bytes before the stream is disposed.
                return ms.ToArray();
            }
        }
    }
}
