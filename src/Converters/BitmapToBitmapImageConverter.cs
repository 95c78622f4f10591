/*
 * An IValueConverter turns a System.Drawing.Bitmap binding value into a WPF image by calling the
 * ToBitmapImage extension. The conversion is one-way only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using static System.Net.Mime.MediaTypeNames;
using ConvenientLib.WPF.Extensions;

namespace torteRio.Src.Converters
{
    public class BitmapToBitmapImageConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            // Any value that is not a Bitmap, including null, yields null instead of throwing.
            return (value as System.Drawing.Bitmap)?.ToBitmapImage();
        }

        public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
