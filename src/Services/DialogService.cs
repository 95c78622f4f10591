using System.Windows;
using torteRio.Navigates;

namespace torteRio.Services
{
    /// <summary>
    /// Opens the program's dialogs over the main window.
    /// </summary>
    public class DialogService : IDialogService
    {
        public void ShowDialogFindPatient()
        {
            ShowWindow.FindPatientView(Application.Current.MainWindow);
        }
    }
}
