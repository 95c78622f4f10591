/*
 * Form settings window with two lists. Each button saves the code of its list's selected form
 * under code "0" or "1" through SettingViewModel.SaveForms. Nothing happens when no MrForm is
 * selected, and the save runs in an async void handler, so the click returns before it finishes.
 */
using System.Windows;
using System.Windows.Controls;
using torteRio.Models;
using torteRio.ViewModels;

namespace torteRio.Views.Setting
{
    /// <summary>
    /// Form settings window: enrolls the chosen form in slot "0" or "1".
    /// </summary>
    public partial class SettingView : Window
    {
        private readonly SettingViewModel _viewModel;

        public SettingView()
        {
            InitializeComponent();
            DataContext = _viewModel = new SettingViewModel();
        }

        private async void Save(string code, ListBox list)
        {
            if (list.SelectedItem is MrForm form)
                await _viewModel.SaveForms(code, form.Code);
        }

        private void Save0_Click(object sender, RoutedEventArgs e) => Save("0", list0);

        private void Save1_Click(object sender, RoutedEventArgs e) => Save("1", list1);
    }
}
