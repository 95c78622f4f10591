/*
 * A single shared ICommand selects and shows today's date on the Calendar that is passed as the
 * command parameter. Its CanExecute result is re-queried whenever WPF's CommandManager suggests a
 * requery.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static System.Net.Mime.MediaTypeNames;

namespace torteRio.Src.Commands
{
    public static class CalendarCommands
    {
        /// <summary>
        /// One stateless instance is shared by every binding to SelectToday.
        /// </summary>
        private static readonly SelectTodayCommand _selectToday = new SelectTodayCommand();

        public static ICommand SelectToday
        {
            get { return _selectToday; }
        }

        private sealed class SelectTodayCommand : ICommand
        {
            public event EventHandler? CanExecuteChanged
            {
                // CanExecuteChanged is forwarded to RequerySuggested, so bound controls
                // re-evaluate CanExecute on WPF's input-driven requeries instead of on events from
                // this class.
                add { System.Windows.Input.CommandManager.RequerySuggested += value; }
                remove { System.Windows.Input.CommandManager.RequerySuggested -= value; }
            }

            public bool CanExecute(object? parameter)
            {
                // Enabled only when the parameter is a Calendar. A binding without a
                // CommandParameter leaves the command disabled.
                return parameter is Calendar;
            }

            public void Execute(object? parameter)
            {
                Calendar? calendar = parameter as Calendar;

                if (calendar != null)
                {
                    DateTime today = DateTime.Today;

                    // DisplayDate is set as well, so the calendar scrolls to today's month even
                    // when another month was showing.
                    calendar.SelectedDate = today;
                    calendar.DisplayDate = today;
                }
            }
        }
    }
}
