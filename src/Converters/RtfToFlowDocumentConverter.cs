/*
 * Builds a FlowDocument from an RTF string for display. A null, non-string or empty value gives a
 * new empty document rather than null, and converting back is not supported.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;

namespace torteRio.Src.Converters
{
    /// <summary>
    /// Shows an RTF text as a formatted document.
    /// </summary>
    public class RtfToFlowDocumentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var document = new FlowDocument();
            if (value is string rtf && rtf != "")
            {
                // The RTF text is encoded as UTF-8 bytes and loaded into the whole range of the
                // new document, filling its empty content.
                using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(rtf)))
                    new TextRange(document.ContentStart, document.ContentEnd).Load(ms, DataFormats.Rtf);
            }
            return document;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
