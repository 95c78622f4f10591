using System.Windows;
using torteRio.Models;
using torteRio.ViewModels;

namespace torteRio.Views
{
    /// <summary>
    /// Picks one of the member's phrases; it is dropped where the pen next touches the page.
    /// </summary>
    public partial class BoilerplateView : Window
    {
        private readonly BoilerplateViewModel _viewModel;

        public BoilerplateView(MultiInkCanvasViewModel pages)
        {
            InitializeComponent();
            DataContext = _viewModel = new BoilerplateViewModel(pages.AddStrokes, TabletStrokes.GetStrokes());
        }

        private void StrokesList_ItemClicked(object sender, RoutedEventArgs e) => _viewModel.ItemClickedCommand.Execute(e);
    }
}
