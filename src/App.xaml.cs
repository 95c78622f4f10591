using System.Windows;

namespace torteRio
{
    public partial class App : Application
    {
    }
}
