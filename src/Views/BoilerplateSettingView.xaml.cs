/*
 * Code-behind that hands itself to BoilerplateSettingViewModel as IBoilerplateSetting, so the view
 * model reads and clears the ink canvas strokes through it. It forwards list item clicks, with
 * their routed event args, to the view model's ItemClickedCommand.
 */
using System.Windows;
using System.Windows.Ink;
using torteRio.ViewModels;

namespace torteRio.Views
{
    /// <summary>
    /// Writing, saving and deleting the member's handwritten phrases.
    /// </summary>
    public partial class BoilerplateSettingView : Window, IBoilerplateSetting
    {
        private readonly BoilerplateSettingViewModel _viewModel;

        public BoilerplateSettingView()
        {
            InitializeComponent();
            DataContext = _viewModel = new BoilerplateSettingViewModel(this);
        }

        public StrokeCollection GetStrokes() => inkCanvas.Strokes;

        public void ClearStrokes() => inkCanvas.Strokes.Clear();

        private void StrokesList_ItemClicked(object sender, RoutedEventArgs e) => _viewModel.ItemClickedCommand.Execute(e);
    }
}
