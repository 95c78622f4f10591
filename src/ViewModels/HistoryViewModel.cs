using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ConvenientLib.Common.Utils;
using torteRio.Models;
using static torteRio.Models.Global;
using torteRio.Repository;
using torteRio.Services;
using torteRio.ViewModels.Base;

namespace torteRio.ViewModels
{
    /// <summary>
    /// Hosts the first-visit chart list, the progress notes list and the patient's saved tablet
    /// sheets, and reloads them together.
    /// </summary>
    public class HistoryViewModel : BaseViewModel
    {
        private FirstChartListViewModel _firstChartListViewModel;
        private ProgressNotesViewModel _progressNotesViewModel;
        private List<TabletPatient> _tabletPatientList;
        private readonly IDialogService _dialogService;

        public async Task LoadList()
        {
            // The loads run one after the other, not in parallel; each starts only after the one
            // before it finishes.
            await FirstChartListViewModel.LoadList();
            await ProgressNotesViewModel.LoadList();
            TabletPatientList = await TabletPatientRepository.GetAllWithImagesByChart(Models.Global.Patient.Chart);
        }

        /// <summary>
        /// 진료 탭종류를 변경했을 때
        /// </summary>
        /// <param name="contentControl"></param>
        private async void JinryoTabSelectionChanged(ContentControl contentControl)
        {
            await LoadList();
        }

        private async void ShowFindPatient(object d)
        {
            // The dialog call is awaited only in the sense that it returns first; both lists are
            // reloaded afterwards, whatever the dialog did.
            _dialogService.ShowDialogFindPatient();
            await LoadList();
        }

        public HistoryViewModel(
            IDialogService dialogService,
            FirstChartListViewModel firstChartListViewModel,
            ProgressNotesViewModel progressNotesViewModel
            )
        {
            _dialogService = dialogService;
            FirstChartListViewModel = firstChartListViewModel;
            ProgressNotesViewModel = progressNotesViewModel;

            // Not awaited, so the constructor returns before the lists are filled; an exception
            // from this load is logged.
            LoadList().ContinueWith(t => LogUtils.Save(t.Exception.ToString()), TaskContinuationOptions.OnlyOnFaulted);

        }

        // 1번 화면 ListView
        public FirstChartListViewModel FirstChartListViewModel
        {
            get => _firstChartListViewModel;
            set
            {
                if (Equals(FirstChartListViewModel, value)) return;
                _firstChartListViewModel = value;
                OnPropertyChanged(nameof(FirstChartListViewModel));
            }
        }

        public ProgressNotesViewModel ProgressNotesViewModel
        {
            get => _progressNotesViewModel;
            set
            {
                if (Equals(ProgressNotesViewModel, value)) return;
                _progressNotesViewModel = value;
                OnPropertyChanged(nameof(ProgressNotesViewModel));
            }
        }

        /// <summary>
        /// The patient's saved tablet sheets, newest first, each with its pages.
        /// </summary>
        public List<TabletPatient> TabletPatientList
        {
            get => _tabletPatientList;
            set
            {
                if (Equals(TabletPatientList, value)) return;
                _tabletPatientList = value;
                OnPropertyChanged(nameof(TabletPatientList));
            }
        }

        /// <summary>
        /// Each read of these command properties builds a new RelayCommand instance.
        /// </summary>
        public ICommand JinryoTabSelectionChangedCommand => new RelayCommand<ContentControl>(JinryoTabSelectionChanged);

        public ICommand ShowFindPatientCommand => new RelayCommand<object>(ShowFindPatient);
        public ICommand ExitCommand => new RelayCommand<Window>((window) => window.Close());
    }
}
