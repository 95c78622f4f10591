/*
 * Contract for opening the find-patient dialog from a view model.
 */
namespace torteRio.Services
{
    public interface IDialogService
    {
        void ShowDialogFindPatient();
    }
}
