/*
 * Lets a user draw ink boilerplate, save it, list the saved entries and delete one. The ink comes
 * from the view through IBoilerplateSetting. Save and Delete each act through a TabletStrokes
 * built with Global.Member.Id, then clear the view's ink and reload Strokes from
 * TabletStrokes.GetStrokes. ItemClicked must run before Delete, because it is the only place that
 * records the selection.
 */
using torteRio.CustomControls.MsgBox;
using torteRio.Models;
using torteRio.Utils;
using torteRio.ViewModels.Base;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Ink;

namespace torteRio.ViewModels
{
    class BoilerplateSettingViewModel : BaseViewModel
    {
        private readonly IBoilerplateSetting _view;

        private TabletStrokes _selectedStroke;

        private ICommand _itemClickedCommand;
        private ICommand _saveCommand;
        private ICommand _deleteCommand;
        private ObservableCollection<TabletStrokes> _strokes;

        public BoilerplateSettingViewModel(IBoilerplateSetting view)
        {
            _view = view;
            SaveCommand = new RelayCommand<object>(Save);
            DeleteCommand = new RelayCommand<object>(Delete);
            ItemClickedCommand = new RelayCommand<RoutedEventArgs>(ItemClicked);
            LoadStrokes();
        }
        
        public ICommand ItemClickedCommand
        {
            get => _itemClickedCommand;
            set
            {
                if (Equals(_itemClickedCommand, value)) return;

                _itemClickedCommand = value;
                OnPropertyChanged();
            }
        }

        public ICommand SaveCommand
        {
            get => _saveCommand;
            set
            {
                if (Equals(_saveCommand, value)) return;

                _saveCommand = value;
                OnPropertyChanged();
            }
        }

        public ICommand DeleteCommand
        {
            get => _deleteCommand;
            set
            {
                if (Equals(_deleteCommand, value)) return;

                _deleteCommand = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<TabletStrokes> Strokes
        {
            get => _strokes;
            set
            {
                // Uses Equals, so a reload that returns a different collection instance replaces
                // the list and raises a notification.
                if (Equals(Strokes, value)) return;

                _strokes = value;
                OnPropertyChanged();
            }
        }

        private void LoadStrokes()
        {
            Strokes = TabletStrokes.GetStrokes();
        }

        private void Save(object parameter)
        {
            StrokeCollection strokes = _view.GetStrokes();
            // An empty canvas shows a message and returns without saving or clearing anything.
            if (strokes.Count == 0)
            {
                MsgBox.Show("저장할 상용구를 작성하세요.!!");
                return;
            }
            
            TabletStrokes tabletStroke = new TabletStrokes(Global.Member.Id);
            byte[] bytes = StrokeUtils.StrokesToBytes(strokes);
            tabletStroke.Save(bytes);
            // The ink is cleared only after Save returns, and the list is then reloaded so the new
            // entry appears.
            _view.ClearStrokes();
            
            LoadStrokes();
        }
        
        private void Delete(object parameter)
        {
            // Without a prior ItemClicked this does nothing. After a deletion the selection is
            // dropped, so a second Delete also does nothing.
            if (_selectedStroke != null)
            {
                TabletStrokes tabletStroke = new TabletStrokes(Global.Member.Id);
                tabletStroke.Delete(_selectedStroke.Auto);
                _selectedStroke = null;
                _view.ClearStrokes();
                
                LoadStrokes();
            }
        }

        private void ItemClicked(RoutedEventArgs e)
        {
            // Assumes the event source is a ListView. The selected item is kept in a private field
            // rather than a bound property, so no notification is raised for it.
            ListView listView = (ListView) e.Source;
            _selectedStroke = (TabletStrokes) listView.SelectedItem;
        }
    }
}
