using System.Windows;
using torteRio.ViewModels;

namespace torteRio.Views
{
    /// <summary>
    /// This tablet's settings; closing through the button saves them.
    /// </summary>
    public partial class BaseSettingView : Window
    {
        public BaseSettingView()
        {
            InitializeComponent();
            DataContext = new BaseSettingViewModel();
        }
    }
}
