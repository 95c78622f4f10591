using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;
using torteRio.ViewModels;

namespace torteRio.Views
{
    /// <summary>
    /// The patient's first-visit charts, progress notes and saved tablet sheets.
    /// </summary>
    public partial class HistoryView : Window
    {
        private readonly HistoryViewModel _viewModel;

        public HistoryView()
        {
            InitializeComponent();
            DataContext = _viewModel = Program.Services.GetService<HistoryViewModel>();
        }

        private void Tabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The lists inside the tabs raise the same event; only a change of tab counts.
            if (e.OriginalSource == tabs)
                _viewModel.JinryoTabSelectionChangedCommand.Execute(tabs.SelectedItem as ContentControl);
        }
    }
}
