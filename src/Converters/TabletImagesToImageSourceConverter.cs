/*
 * Turns a bound List<TabletImage> into a List<ImageSource> of the images' bitmaps. ConvertBack
 * throws, so the converter only works in one-way bindings.
 */
using torteRio.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

namespace torteRio.Converters
{
    public class TabletImagesToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is List<TabletImage> tabletImageList))
                return null;
            // Each element's BitmapImage getter decodes its bytes again, so every conversion
            // rebuilds all the images; any other input value, including null, gives null instead.
            return tabletImageList.Select(ti => ti.BitmapImage).Cast<ImageSource>().ToList();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
