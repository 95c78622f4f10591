/*
 * Exposes progress notes for binding. LoadList awaits IProgressNotesService.GetList and assigns
 * the result to Items, whose private setter raises a change notification when a different list
 * instance arrives.
 */
using torteRio.Models;
using torteRio.Services;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace torteRio.ViewModels
{
    public class ProgressNotesViewModel : BaseViewModel
    {
        private readonly IProgressNotesService _progressService;
        private List<ProgressNote> _items;

        public ProgressNotesViewModel(IProgressNotesService progressService)
        {
            _progressService = progressService;
        }
        
        public List<ProgressNote> Items
        {
            get => _items;
            private set
            {
                if (Equals(Items, value)) return;

                _items = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Items stays null until this has been awaited at least once.
        /// </summary>
        public async Task LoadList()
        {
            Items = await _progressService.GetList();
        }
    }
}
