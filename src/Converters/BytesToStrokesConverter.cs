/*
 * Turns saved stroke bytes into a stroke collection for display, shifted so its bounding box
 * starts at (0,0). A value that is not a byte array binds as null, and converting back is not
 * supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using torteRio.Utils;

namespace torteRio.Src.Converters
{
    /// <summary>
    /// Saved strokes (TabletStrokes.Strokes) as a stroke collection moved to the origin, to draw.
    /// </summary>
    public class BytesToStrokesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is byte[] bytes))
                return null;
            var strokes = StrokeUtils.BytesToStrokes(bytes);
            var bounds = strokes.GetBounds();
            // An empty collection has empty bounds whose X and Y are infinite, so it is returned
            // without a shift.
            if (!bounds.IsEmpty)
                StrokeUtils.Translate(strokes, -bounds.X, -bounds.Y);
            return strokes;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
