/*
 * Holds the chart list returned by IFirstChartService.GetAllByChartAsync; nothing loads until
 * LoadList is awaited, so FirstChartList stays null until then.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using torteRio.Models;
using torteRio.Services;

namespace torteRio.ViewModels
{
    // 1번 화면 ListView
    public class FirstChartListViewModel : BaseViewModel
    {
        private readonly IFirstChartService _firstChartService;

        public FirstChartListViewModel(IFirstChartService firstChartService)
        {
            _firstChartService = firstChartService;
        }

        private List<FirstChart> _firstChartList;

        public List<FirstChart> FirstChartList
        {
            get => _firstChartList;
            set
            {
                // List<T> compares by reference, so each new list from the service raises
                // PropertyChanged even if its contents match the old one.
                if (Equals(FirstChartList, value)) return;
                _firstChartList = value;
                OnPropertyChanged(nameof(FirstChartList));
            }
        }

        public async Task LoadList()
        {
            FirstChartList = await _firstChartService.GetAllByChartAsync();
        }
    }
}
