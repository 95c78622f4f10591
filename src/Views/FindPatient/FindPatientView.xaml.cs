/*
 * Code-behind of the patient search window. It builds its own FindPatientViewModel and turns
 * control events into that view model's commands. Date and station changes first push the bound
 * value to the source, so the command sees the new selection. The Enter key searches with the box
 * text, and scrolling to the end of the list asks for more rows.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using torteRio.ViewModels;

namespace torteRio.Views.FindPatient
{
    /// <summary>
    /// Patient search window; its events are handed to the view model's commands.
    /// </summary>
    public partial class FindPatientView : Window
    {
        private readonly FindPatientViewModel _viewModel;

        public FindPatientView()
        {
            InitializeComponent();
            DataContext = _viewModel = new FindPatientViewModel(this);
        }

        private void DatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (datePicker.SelectedDate is System.DateTime date)
            {
                // Forces the binding to write the new date to the view model now, so the command
                // that follows reads this date and not the previous one.
                datePicker.GetBindingExpression(DatePicker.SelectedDateProperty)?.UpdateSource();
                _viewModel.SelectedDateChangedCommand.Execute(date);
            }
        }

        private void Station_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((ComboBox)sender).GetBindingExpression(ComboBox.SelectedItemProperty)?.UpdateSource();
            _viewModel.StationComboSelectionChangedCommand.Execute(null);
        }

        private void SearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                _viewModel.SearchCommand.Execute(searchBox.Text);
        }

        private void PatientList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Also runs when the selection is cleared, in which case the command receives null.
            _viewModel.PatientSelectCommand.Execute(patientList.SelectedItem);
        }

        private void PatientList_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Fires only on a downward scroll that reaches the end. For example, offset 400 plus
            // viewport 200 is at least extent 600. Upward scrolls and resizes with no vertical
            // change do nothing.
            if (e.VerticalChange > 0 && e.VerticalOffset + e.ViewportHeight >= e.ExtentHeight)
                _viewModel.ScrollBottomCommand.Execute(null);
        }
    }
}
