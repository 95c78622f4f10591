/*
 * Shows a plain message box that holds only the given text.
 */
using System.Windows;

namespace torteRio.CustomControls.MsgBox
{
    public static class MsgBox
    {
        public static void Show(string text)
        {
            MessageBox.Show(text);
        }
    }
}
