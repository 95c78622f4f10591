/*
 * Paints two parts of a ComboBox's template with one brush: the root border inside its toggle
 * button, and the border around its editable text box. The parts are looked up by their template
 * names, and any part that is not found is skipped.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;

namespace torteRio.Src.Views.Extensions
{
	public static class ComboBoxBackgroundExtension
	{
		/// <summary>ComboBoxのスタイルのトグルボタン端部の背景色とテキストボックスの背景色を設定します。</summary>
		/// <param name="combo">色を適用するコンボボックス</param>
		/// <param name="brush">設定したい色のブラシ</param>
		public static void SetBackground(this ComboBox combo, Brush brush)
		{
			// The lookup depends on the template naming these parts exactly "toggleButton" and
			// "templateRoot".
			var toggleButton = (ToggleButton)combo.Template.FindName("toggleButton", combo);
			if (toggleButton != null)
			{
				var border = (Border)toggleButton.Template.FindName("templateRoot", toggleButton);
				if (border != null)
				{
					border.Background = brush;
				}
			}

			var editor = (TextBox)combo.Template.FindName("PART_EditableTextBox", combo);
			if (editor != null)
			{
				((Border)editor.Parent).Background = brush;
			}
		}
	}
}
