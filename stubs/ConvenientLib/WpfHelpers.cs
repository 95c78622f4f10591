// Stand-in for the maker's shared library ConvenientLib (not served by any registry):
// bitmap conversions between GDI+ and WPF, and drag-to-scroll for a ScrollViewer.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ConvenientLib.WPF.Extensions
{
    public static class BitmapExtensions
    {
        public static BitmapImage ToBitmapImage(this Bitmap bitmap)
        {
            if (bitmap == null) return null;
            using (var ms = new MemoryStream())
            {
                bitmap.Save(ms, ImageFormat.Png);
                ms.Position = 0;
                var image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = ms;
                image.EndInit();
                image.Freeze();
                return image;
            }
        }
    }
}

namespace ConvenientLib.WPF.Images
{
    public static class FrameworkElementExtensions
    {
        /// <summary>
        /// Renders the element at its actual size into a GDI+ bitmap.
        /// </summary>
        public static Bitmap FrameworkElementToBitmap(this FrameworkElement element)
        {
            int width = Math.Max(1, (int)Math.Ceiling(element.ActualWidth));
            int height = Math.Max(1, (int)Math.Ceiling(element.ActualHeight));
            var target = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            // Drawn through a brush so the element's own offset in its parent is left out; the
            // brush shows the element's own area, whatever the bounds of what it draws.
            var area = new Rect(0, 0, element.ActualWidth, element.ActualHeight);
            var brush = new VisualBrush(element) { ViewboxUnits = BrushMappingMode.Absolute, Viewbox = area };
            var visual = new DrawingVisual();
            using (var context = visual.RenderOpen())
                context.DrawRectangle(brush, null, area);
            target.Render(visual);
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(target));
            using (var ms = new MemoryStream())
            {
                encoder.Save(ms);
                ms.Position = 0;
                using (var loaded = new Bitmap(ms))
                {
                    return new Bitmap(loaded);
                }
            }
        }
    }
}

namespace ConvenientLib.Common.Images
{
    public static class BitmapOverlay
    {
        /// <summary>
        /// A new bitmap of the base's size with the overlay drawn over the base.
        /// </summary>
        public static Bitmap OverlabBitmaps(this Bitmap baseBitmap, Bitmap overlay)
        {
            var result = new Bitmap(baseBitmap.Width, baseBitmap.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            using (var g = Graphics.FromImage(result))
            {
                g.DrawImage(baseBitmap, 0, 0, baseBitmap.Width, baseBitmap.Height);
                g.DrawImage(overlay, 0, 0, baseBitmap.Width, baseBitmap.Height);
            }
            return result;
        }
    }
}

namespace ConvenientLib.WPF.Events
{
    /// <summary>
    /// Scrolls a ScrollViewer by dragging its content while the handlers are added.
    /// </summary>
    public class ScrollViewerDragManagaement
    {
        private readonly ScrollViewer _scrollViewer;
        private System.Windows.Point? _start;
        private System.Windows.Point _offset;

        public ScrollViewerDragManagaement(ScrollViewer scrollViewer)
        {
            _scrollViewer = scrollViewer;
        }

        public void AddHandler()
        {
            RemoveHandler();
            _scrollViewer.PreviewMouseLeftButtonDown += Down;
            _scrollViewer.PreviewMouseMove += Move;
            _scrollViewer.PreviewMouseLeftButtonUp += Up;
        }

        public void RemoveHandler()
        {
            _scrollViewer.PreviewMouseLeftButtonDown -= Down;
            _scrollViewer.PreviewMouseMove -= Move;
            _scrollViewer.PreviewMouseLeftButtonUp -= Up;
            _start = null;
        }

        private void Down(object sender, MouseButtonEventArgs e)
        {
            _start = e.GetPosition(_scrollViewer);
            _offset = new System.Windows.Point(_scrollViewer.HorizontalOffset, _scrollViewer.VerticalOffset);
        }

        private void Move(object sender, MouseEventArgs e)
        {
            if (_start == null || e.LeftButton != MouseButtonState.Pressed) return;
            var now = e.GetPosition(_scrollViewer);
            _scrollViewer.ScrollToHorizontalOffset(_offset.X - (now.X - _start.Value.X));
            _scrollViewer.ScrollToVerticalOffset(_offset.Y - (now.Y - _start.Value.Y));
        }

        private void Up(object sender, MouseButtonEventArgs e)
        {
            _start = null;
        }
    }
}
