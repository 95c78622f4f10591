/*
 * Shows a list of saved stroke sets, hands the one the user picks to a callback supplied by the
 * caller, then closes the window holding the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using torteRio.Models;
using torteRio.ViewModels.Base;

namespace torteRio.ViewModels
{
    public class BoilerplateViewModel : BaseViewModel
    {
        private readonly Action<TabletStrokes> _action;

        public BoilerplateViewModel(Action<TabletStrokes> action, ObservableCollection<TabletStrokes> strokes)
        {
            _action = action;
            // The caller's collection is kept by reference, so later changes the caller makes to
            // it show up in the bound list.
            Strokes = strokes;
            ItemClickedCommand = new RelayCommand<RoutedEventArgs>((e) =>
            {
                // Expects the event to come from a ListView; with nothing selected the command
                // does nothing and the window stays open.
                ListView listView = (ListView)e.Source;
                TabletStrokes tabletStrokes = (TabletStrokes)listView.SelectedItem;
                if (tabletStrokes != null)
                {
                    // The callback runs before Close, so it receives the strokes while the window
                    // still exists.
                    _action?.Invoke(tabletStrokes);
                    Window.GetWindow(listView).Close();
                }
            });
        }

        private ICommand _itemClickedCommand;

        public ICommand ItemClickedCommand
        {
            get => _itemClickedCommand;
            set
            {
                if (Equals(_itemClickedCommand, value)) return;
                _itemClickedCommand = value;
                OnPropertyChanged(nameof(ItemClickedCommand));
            }
        }

        private ObservableCollection<TabletStrokes> _strokes;

        public ObservableCollection<TabletStrokes> Strokes
        {
            get => _strokes;
            set
            {
                if (Equals(Strokes, value)) return;
                _strokes = value;
                OnPropertyChanged(nameof(Strokes));
            }
        }
    }
}
