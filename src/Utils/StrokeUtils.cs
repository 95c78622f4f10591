/*
 * Helpers that serialize strokes to bytes, read such bytes back into a StrokeCollection, and shift
 * a collection's strokes in place by an offset.
 */
using System.IO;
using System.Windows.Ink;
using System.Windows.Media;
using torteRio.Src.Converts;

namespace torteRio.Utils
{
    public static class StrokeUtils
    {
        /// <summary>
        /// The strokes in their own serialized form (ink serialized format).
        /// </summary>
        public static byte[] StrokesToBytes(StrokeCollection strokes)
        {
            return new StrokeConvert().GetStrokeToBytes(strokes);
        }

        public static StrokeCollection BytesToStrokes(byte[] bytes)
        {
            using (var ms = new MemoryStream(bytes))
            {
                // The stream must hold ink serialized format data such as StrokesToBytes produces;
                // other bytes make the StrokeCollection constructor throw.
                return new StrokeCollection(ms);
            }
        }

        public static void Translate(StrokeCollection strokes, double dx, double dy)
        {
            var matrix = Matrix.Identity;
            matrix.Translate(dx, dy);
            // Passing false leaves the stylus tip shape untransformed, which for a pure shift
            // changes nothing else. The strokes are moved in place.
            strokes.Transform(matrix, false);
        }
    }
}
