/*
 * Opens the patient search and settings windows as modal dialogs owned by the given window. Each
 * call creates a new view and blocks until that view closes.
 */
using System.Windows;

using torteRio.Views.Setting;
using torteRio.Views.FindPatient;

namespace torteRio.Navigates
{
    public class ShowWindow
    {
        public static void FindPatientView(Window owner)
        {
            var view = new FindPatientView() { Owner = owner };
            view.ShowDialog();
        }

        internal static void SettingView(Window window)
        {
            var view = new SettingView() { Owner = window };
            view.ShowDialog();
        }
    }
}
