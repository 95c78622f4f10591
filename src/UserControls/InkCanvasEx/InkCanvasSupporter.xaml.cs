/*
 * Toolbar for an ink canvas. Its buttons switch the target InkCanvas between ink, erase, select
 * and no editing, set the pen colour, set and save the stroke thickness, and drive undo and redo.
 * Setting BaseInkCanvasEx fills InkCanvas with that control's inner canvas. On Loaded, the
 * undo/redo controller and the drag-panning helper are each created once, for whichever targets
 * are bound by then. Drag panning is active only in None mode, so in that mode dragging scrolls
 * instead of drawing or erasing.
 */
using System.Windows;
using System.Linq;
using torteRio.Libs;
using ConvenientLib.WPF.Events;
using torteRio.CustomControls.InkCanvasEx;
using torteRio.Src.Views.Extensions;

namespace torteRio.Src.UserControls.InkCanvasEx
{
	public partial class InkCanvasSupporter : System.Windows.Controls.UserControl
	{
		public static readonly DependencyProperty InkCanvasProperty = DependencyProperty.Register("InkCanvas", typeof(System.Windows.Controls.InkCanvas), typeof(InkCanvasSupporter));
		/// <summary>
		/// The change callback keeps InkCanvas in step with this property, so binding only
		/// BaseInkCanvasEx is enough.
		/// </summary>
		public static readonly DependencyProperty BaseInkCanvasExProperty = DependencyProperty.Register("BaseInkCanvasEx", typeof(BaseInkCanvasEx), typeof(InkCanvasSupporter), new UIPropertyMetadata(null, OnBaseInkCanvasExChanged));
		
		/// <summary>
		/// Both fields stay null until Loaded finds their targets. Members that use them go through
		/// ?., so calls made before then do nothing.
		/// </summary>
		private StrokeActionController _strokeActionController;
		private ScrollViewerDragManagaement _scrollManagement;		

		public InkCanvasSupporter()
		{
			InitializeComponent();

			this.Loaded += InkCanvasSupporter_Loaded;
		}

		#region EventHandlers

		void SetColor(System.Windows.Media.Color color)
		{
			this.InkCanvas.DefaultDrawingAttributes.Color = color;
		}

		void SetEditingMode(System.Windows.Controls.InkCanvasEditingMode editingMode)
		{
			// None mode turns mouse drags into scrolling. Any other mode removes that handler so
			// the drags reach the canvas.
			if (editingMode == System.Windows.Controls.InkCanvasEditingMode.None)
			{
				_scrollManagement?.AddHandler();
			}
			else
			{
				_scrollManagement?.RemoveHandler();
			}

			this.InkCanvas.EditingMode = editingMode;
		}

		private void btnNone_Click(object sender, RoutedEventArgs e)
		{
			SetEditingMode(System.Windows.Controls.InkCanvasEditingMode.None);
		}

		private void btnEraseByStroke_Click(object sender, RoutedEventArgs e)
		{
			SetEditingMode(System.Windows.Controls.InkCanvasEditingMode.EraseByStroke);
		}

		private void btnEraseByPoint_Click(object sender, RoutedEventArgs e)
		{
			SetEditingMode(System.Windows.Controls.InkCanvasEditingMode.EraseByPoint);
		}

		private void btnInk_Click(object sender, RoutedEventArgs e)
		{
			SetEditingMode(System.Windows.Controls.InkCanvasEditingMode.Ink);
		}

		private void btnSelect_Click(object sender, RoutedEventArgs e)
		{
			SetEditingMode(System.Windows.Controls.InkCanvasEditingMode.Select);
		}

		private void btnBlack_Click(object sender, RoutedEventArgs e)
		{
			SetColor(System.Windows.Media.Colors.Black);
		}
		private void btnRed_Click(object sender, RoutedEventArgs e)
		{
			SetColor(System.Windows.Media.Colors.Red);
		}

		private void btnBlue_Click(object sender, RoutedEventArgs e)
		{
			SetColor(System.Windows.Media.Colors.Blue);
		}

		private void btnGreen_Click(object sender, RoutedEventArgs e)
		{
			SetColor(System.Windows.Media.Colors.Green);
		}

		private void btnWhite_Click(object sender, RoutedEventArgs e)
		{
			SetColor(System.Windows.Media.Colors.White);
		}

		private void btnClear_Click(object sender, RoutedEventArgs e)
		{
			Clear();
		}

		private void menuThickness_Click(object sender, RoutedEventArgs e)
		{
			// Each menu item's Tag holds the thickness. A Tag that doesn't parse yields 0, which
			// is still applied and saved.
			int.TryParse((sender as System.Windows.Controls.MenuItem).Tag.ToString(), out int tag);
			this.InkCanvas.SetThickness(tag);

			// The value is saved so that a new BaseInkCanvasEx starts with the same thickness.
			SettingManager.InkCanvasExThickness = tag;
		}

		private void InkCanvasSupporter_Loaded(object sender, RoutedEventArgs ee)
		{
			// Undo/redo and drag panning are wired once, at the first Loaded that finds the canvas
			// bound; Loaded fires again each time the toolbar is shown.
			try
			{
				if (this.InkCanvas != null && this._strokeActionController == null)
				{
					this._strokeActionController = new StrokeActionController(this.InkCanvas);
					// The handlers call the controller, so they are attached only after it is
					// created.
					this.btnPrev.Click += (s, e) => this._strokeActionController.Prev();
					this.btnNext.Click += (s, e) => this._strokeActionController.Next();
				}

				if (this.BaseInkCanvasEx != null && this._scrollManagement == null)
				{
					this._scrollManagement = new ScrollViewerDragManagaement(BaseInkCanvasEx.ScrollViewer);
				}
			}
			catch
			{
			}
		}
		#endregion

		public void Clear()
		{
			// This delegates to the undo/redo controller. Before Loaded creates the controller, it
			// does nothing.
			this._strokeActionController?.Clear();
		}

		public System.Windows.Controls.InkCanvas InkCanvas
		{
			get { return (System.Windows.Controls.InkCanvas)GetValue(InkCanvasProperty); }
			set { SetValue(InkCanvasProperty, value); }
		}
		public BaseInkCanvasEx BaseInkCanvasEx
		{
			get { return (BaseInkCanvasEx)GetValue(BaseInkCanvasExProperty); }
			set { SetValue(BaseInkCanvasExProperty, value); }
		}

		static void OnBaseInkCanvasExChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var @this = (InkCanvasSupporter)d;

			// A null BaseInkCanvasEx also sets InkCanvas to null.
			@this.InkCanvas = @this?.BaseInkCanvasEx?.inkCanvas;
		}
	}
}
