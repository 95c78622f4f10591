using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace torteRio.ViewModels
{
    /// <summary>
    /// Base of the bindable classes: raises PropertyChanged for the caller's property or a named one.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
