/*
 * List control that shows an ObservableCollection of TabletStrokes through the Strokes dependency
 * property and exposes ItemsHeight as a second bindable value. Its first grid column is resized to
 * fill the list whenever the list's size changes, and mouse-ups on the list surface as
 * ItemClicked.
 */
using torteRio.Libs;
using torteRio.Models;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace torteRio.UserControls
{
    /// <summary>
    /// StrokesListView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class StrokesListView : UserControl
    {
        public static readonly DependencyProperty StrokesProperty =
            DependencyProperty.Register(
                "Strokes",
                typeof(ObservableCollection<TabletStrokes>),
                typeof(StrokesListView));

        public static readonly DependencyProperty ItemsHeightProperty =
            DependencyProperty.Register(
                "ItemsHeight",
                typeof(double),
                typeof(StrokesListView));

        /// <summary>
        /// Subscribers are attached to MouseUp on the inner lstView, so they receive mouse-up
        /// events routed through it rather than a dedicated item event.
        /// </summary>
        public event RoutedEventHandler ItemClicked
        {
            add => lstView.AddHandler(MouseUpEvent, value);
            remove => lstView.RemoveHandler(MouseUpEvent, value);
        }

        public ObservableCollection<TabletStrokes> Strokes
        {
            get => GetValue(StrokesProperty) as ObservableCollection<TabletStrokes>;
            set => SetValue(StrokesProperty, value);
        }

        public double ItemsHeight
        {
            get => (double)GetValue(ItemsHeightProperty);
            set => SetValue(ItemsHeightProperty, value);
        }

        void lstView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var listView = sender as ListView;
            var gridView = listView.View as GridView;
            // Subtracting the scrollbar width keeps the column inside the view; with an
            // ActualWidth of 300 and a 17-pixel scrollbar, the column becomes 283.
            var finalWidth = listView.ActualWidth - SystemParameters.VerticalScrollBarWidth;
            gridView.Columns[0].Width = finalWidth;
        }

        public StrokesListView()
        {
            this.InitializeComponent();
        }
    }
}
