using System.Windows.Ink;

namespace torteRio.ViewModels
{
    /// <summary>
    /// The phrase set-up window's canvas, as its view model sees it.
    /// </summary>
    public interface IBoilerplateSetting
    {
        StrokeCollection GetStrokes();

        void ClearStrokes();
    }
}
