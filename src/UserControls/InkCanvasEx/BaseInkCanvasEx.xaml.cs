/*
 * Hosts an InkCanvas in a scroll viewer with drag panning, over a background Bitmap. When
 * SelectedStroke is set, the next mouse press decodes its strokes, moves them so their top-left
 * corner sits at the cursor, and adds and selects them. The mouse release then clears
 * SelectedStroke, so each press places one copy. GetBitmap captures the ink, scales it to Bitmap's
 * size and overlays it on Bitmap.
 */
using torteRio.Models;
using torteRio.Src.Views.Extensions;
using System.Windows.Controls;
using System.Windows.Media;
using torteRio.Libs;
using ConvenientLib.Common.Images;
using ConvenientLib.WPF.Events;
using ConvenientLib.WPF.Images;
using System.Windows.Ink;
using System.Windows;
using torteRio.Utils;

namespace torteRio.Src.UserControls.InkCanvasEx
{
	public partial class BaseInkCanvasEx : UserControl
	{
		public static readonly DependencyProperty BitmapProperty = DependencyProperty.Register("Bitmap", typeof(System.Drawing.Bitmap), typeof(BaseInkCanvasEx), new UIPropertyMetadata());

		private void InkCanvas_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			if (SelectedStroke != null)
			{
				var canvas = (InkCanvas)e.Source;
				var strokes = StrokeUtils.BytesToStrokes(this.SelectedStroke.Strokes);
				// The offset comes from the bounds of the whole group, so the strokes keep their
				// shape and only their top-left corner moves to the click point.
				this.TranslateStrokeOnMousePostion(strokes, e.GetPosition(canvas));

				canvas.Strokes.Add(strokes);

				canvas.Select(strokes);
			}
		}

		private void InkCanvas_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			if (SelectedStroke != null)
			{
				SelectedStroke = null;
			}
		}

		/// <summary>
		/// 획을 마우스 위치로 이동시킨다. ( 획의 좌상단 좌표를 기준으로 )
		/// </summary>
		private void TranslateStrokeOnMousePostion(StrokeCollection strokes, Point inkCanvasPosition)
		{
			// Example: bounds whose top-left is (10, 20) and a click at (100, 50) give offsets of
			// (90, 30) to Translate.
			var strokesPosition = strokes.GetBounds();

			var point = strokesPosition.Location;
			StrokeUtils.Translate(strokes, inkCanvasPosition.X - point.X, inkCanvasPosition.Y - point.Y);
		}

		public BaseInkCanvasEx()
		{
			InitializeComponent();

			new ScrollViewerDragManagaement(ScrollViewer);

			// The thickness comes from the saved setting, which the toolbar's thickness menu
			// updates.
			this.inkCanvas.SetThickness(SettingManager.InkCanvasExThickness);
		}

		/// <summary>
		/// 선택한 획
		/// </summary>
		public TabletStrokes SelectedStroke { get; set; }

		/// <summary>
		/// 획 개수
		/// </summary>
		public int StrokesCount
		{
			get { return this.inkCanvas.Strokes.Count; }
		}

		public System.Drawing.Bitmap Bitmap
		{
			get { return (System.Drawing.Bitmap)GetValue(BitmapProperty); }
			set { SetValue(BitmapProperty, value); }
		}

		public void Clear()
		{
			this.Bitmap?.Dispose();
		}

		public System.Drawing.Bitmap GetBitmap()
		{
			// The selection frame and handles are drawn inside the canvas; clear them before the capture.
			this.inkCanvas.Select(new StrokeCollection());
			this.inkCanvas.UpdateLayout();
			var canvasBitmap = this.inkCanvas.FrameworkElementToBitmap();

			System.Drawing.Bitmap result;
			// Bitmap must be set here. The capture is scaled to Bitmap's pixel size so both layers
			// line up before OverlabBitmaps combines them.
			using (var resizeBitmap = new System.Drawing.Bitmap(canvasBitmap, this.Bitmap.Size))
			{
				result = this.Bitmap.OverlabBitmaps(resizeBitmap);
			}

			canvasBitmap.Dispose();

			return result;
		}
	}
}
