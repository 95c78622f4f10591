/*
 * A one-way IValueConverter multiplies a double binding value by a factor given as the
 * ConverterParameter.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using static System.Net.Mime.MediaTypeNames;

namespace torteRio.Src.Converters
{
    public class PercentageConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            // The value is unboxed directly, so it must be a boxed double.
            double doubleValue = (double)value;

            // Parsing uses the current culture. An unparseable or missing parameter leaves the
            // factor at 0, so the result is 0. For example, a value of 200 with the parameter
            // "0.5" gives 100.
            double.TryParse(parameter?.ToString(), out double percentage);

            return doubleValue * percentage;
        }

        public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
