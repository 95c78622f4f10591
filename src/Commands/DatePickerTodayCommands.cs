/*
 * A single shared ICommand sets a DatePicker, passed as the command parameter, to today. It acts
 * only when the picker is not already on today's date, and it marks the change through the
 * picker's Tag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static System.Net.Mime.MediaTypeNames;

namespace torteRio.Src.Commands
{
    public static class DatePickerTodayCommands
    {
        private static readonly SelectTodayCommand _selectToday = new SelectTodayCommand();

        public static ICommand SelectToday
        {
            get { return _selectToday; }
        }

        private sealed class SelectTodayCommand : ICommand
        {
            public event EventHandler? CanExecuteChanged
            {
                add { System.Windows.Input.CommandManager.RequerySuggested += value; }
                remove { System.Windows.Input.CommandManager.RequerySuggested -= value; }
            }

            public bool CanExecute(object? parameter)
            {
                // Enabled only when the parameter is a DatePicker.
                return parameter is DatePicker;
            }

            public void Execute(object? parameter)
            {
                DatePicker? datePicker = parameter as DatePicker;

                // The dates are compared as yyyyMMdd text, so only the day counts and any time
                // part is ignored. For example, 2024-03-05 14:00 and 2024-03-05 00:00 both give
                // 20240305, so nothing is set. A null SelectedDate never equals today's text, so
                // an empty picker is always set.
                if(datePicker != null && datePicker.SelectedDate?.ToString("yyyyMMdd") != DateTime.Today.ToString("yyyyMMdd"))
                {
                    // Tag is assigned before SelectedDate, so it is already present when the date
                    // change is raised. It is never reset here.
                    datePicker.Tag = "Today";
                    datePicker.SelectedDate = DateTime.Today;
                }
            }
        }
    }
}
