using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;

namespace torteRio.Src.Views.Extensions
{
	public static class InkCanvasSetThicknessExtensions
	{
		/// <summary>
		/// Pen, Eraser Thickness size
		/// </summary>
		public static void SetThickness(this InkCanvas inkCanvas, int value )
		{   // Pen Size
			// Pen width and height are equal, so strokes are round.
			inkCanvas.DefaultDrawingAttributes.Height = value;
			inkCanvas.DefaultDrawingAttributes.Width = value;
			
			// Eraser Size
			inkCanvas.EraserShape = new EllipseStylusShape(value * 5, value * 5);
		}
	}
}
