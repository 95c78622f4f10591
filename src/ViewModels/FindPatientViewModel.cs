/*
 * Drives a patient lookup window. SetPatients asks IFindPatientService for the patients of the
 * chosen date, search kind, text and station, keeps a copy in PatientsBase, and then
 * SetPatientsOfSearch filters that copy locally by text. For the 전체 kind, text search goes back to
 * the service and scrolling to the bottom appends rows from FindPatientRepository. The other kinds
 * reload on a 20-second countdown driven by a one-second DispatcherTimer. Choosing a patient
 * copies it into the global Patient and Var.Date, calls TabletCallRepository.CallComputer and
 * closes the view, and closing stops the timer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using ConvenientLib.Common.Reflections;
using ConvenientLib.Common.Utils;
using torteRio.Models.Common;
using static torteRio.Models.Global;
using torteRio.Repository;
using torteRio.Src.Services.FindPatient;
using torteRio.ViewModels.Base;
using torteRio.Views.FindPatient;
using Microsoft.Extensions.DependencyInjection;
using PatientModel = torteRio.Models.Patient;

namespace torteRio.ViewModels
{
	public class FindPatientViewModel : BaseViewModel
	{
		#region Define Fields

		/// <summary>
		/// Start value of the countdown. SetPatients resets SecondsRemaining to it and Timer_Tick
		/// counts it down.
		/// </summary>
		private const int _refreshSeconds = 20;

		FindPatientView _view;
		private DispatcherTimer _timer;

		private IFindPatientService _findPatientService;

		/// <summary>
		/// Unfiltered result of the last SetPatients. SetPatientsOfSearch rebuilds Patients from
		/// it, so local text filtering never calls the service.
		/// </summary>
		private List<PatientModel> _patientsBase;
		private string _searchText = "";
		private ObservableCollection<PatientModel> _patients = new ObservableCollection<PatientModel>();
		private PatientSearch _search;
		private ICommand _refreshCommand;
		private ICommand _patientSelectCommand;
		private ICommand _selectedDateChangedCommand;
		private ICommand _patientCheckedCommand;
		private ICommand _searchCommand;
		private ICommand _exitCommand;
		private DateTime _date = DateTime.Now;
		private int _secondsRemaining;
		private KeyValue _selectedStation;
		private List<KeyValue> _stations;

		#endregion

		#region Constructors

		public FindPatientViewModel(FindPatientView view)
		{
			_findPatientService = Program.Services.GetService<IFindPatientService>();

			_view = view;
			// Exit runs on every close, whether it comes from ExitCommand, from PatientSelect or
			// from the window itself, so the timer is stopped in each case.
			_view.Closed += _view_Closed;

			// The first load is started without being awaited, so commands and the timer are set
			// up before any rows arrive; an exception from it is logged.
			SetPatients().ContinueWith(t => LogUtils.Save(t.Exception.ToString()), TaskContinuationOptions.OnlyOnFaulted);

			#region Define Commands

			// PatientSelectCommand 초기화
			PatientSelectCommand = new RelayCommand<PatientModel>(async patient => await PatientSelect(patient));
			// The DateTime argument is ignored. SetPatients reads the Date property instead.
			SelectedDateChangedCommand = new RelayCommand<DateTime>(SelectedDateChanged);
			RefreshCommand = new RelayCommand<object>(async _ => await SetPatients());
			SearchCommand = new RelayCommand<string>(SearchByText);
			ExitCommand = new RelayCommand<object>(_ => _view.Close());
			PatientCheckedCommand = new RelayCommand<PatientSearch>(PatientChecked);

			#endregion
			// SecondsRemainingTimer
			SecondsRemaining = _refreshSeconds;
			
			// 1초 타이머 설정
			_timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
			_timer.Tick += Timer_Tick;
			_timer.Start();
		}

		#endregion

		#region Models
		/// <summary>
		/// 원본 환자리스트
		/// </summary>
		private List<PatientModel> PatientsBase
		{
			get => _patientsBase;
			set
			{
				if (Equals(PatientsBase, value)) return;
				_patientsBase = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// 검색 Text
		/// </summary>
		private string SearchText
		{
			get => _searchText;
			set
			{
				if (string.Equals(_searchText, value, StringComparison.Ordinal)) return;
				_searchText = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// 환자 리스트
		/// </summary>
		public ObservableCollection<PatientModel> Patients
		{
			get => _patients;
			set
			{
				if (Equals(Patients, value)) return;
				_patients = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// 검색 환자상태
		/// </summary>
		public PatientSearch Search
		{
			get => _search;
			set
			{
				// IsIbwon, the two column widths and the combo visibility are computed from
				// Search, so each must be re-raised here.
				if (_search == value) return;
				_search = value;

				OnPropertyChanged(nameof(IsIbwon));
				OnPropertyChanged(nameof(WardColumnWidth));
				OnPropertyChanged(nameof(IbYmdColumnWidth));
				OnPropertyChanged(nameof(StationComboVisibility));
				OnPropertyChanged();
			}
		}
		#endregion

		#region Commands
		/// <summary>
		/// 새고침 커멘드
		/// </summary>
		public ICommand RefreshCommand
		{
			get => _refreshCommand;
			set
			{
				if (Equals(_refreshCommand, value)) return;
				_refreshCommand = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// 환자 선택 커맨드
		/// </summary>
		public ICommand PatientSelectCommand
		{
			get => _patientSelectCommand;
			set
			{
				if (Equals(_patientSelectCommand, value)) return;
				_patientSelectCommand = value;
				OnPropertyChanged();
			}
		}

		public ICommand SelectedDateChangedCommand
		{
			get => _selectedDateChangedCommand;
			set
			{
				if (Equals(_selectedDateChangedCommand, value)) return;
				_selectedDateChangedCommand = value;
				OnPropertyChanged();
			}
		}

		public ICommand PatientCheckedCommand
		{
			get => _patientCheckedCommand;
			set
			{
				if (Equals(_patientCheckedCommand, value)) return;
				_patientCheckedCommand = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// 검색 커맨드
		/// </summary>
		public ICommand SearchCommand
		{
			get => _searchCommand;
			set
			{
				if (Equals(_searchCommand, value)) return;
				_searchCommand = value;
				OnPropertyChanged();
			}
		}

		public ICommand ExitCommand
		{
			get => _exitCommand;
			set
			{
				if (Equals(_exitCommand, value)) return;
				_exitCommand = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// A new command object is built on every read of this property.
		/// </summary>
		public ICommand StationComboSelectionChangedCommand => new RelayCommand<object>(StationComboSelectionChanged);

		public ICommand ScrollBottomCommand => new RelayCommand<object>(async _ =>
			{
				// Only the 전체 kind appends more rows. The current row count and the search text
				// are passed to GetAllLimit, and each returned row is added to the bound
				// collection in place.
				if (Search != PatientSearch.전체) return;
				await Task.Delay(1);
                var rows = await FindPatientRepository.GetAllLimit(SearchText, Patients.Count);
                foreach (var p in rows)
                {
                    Patients.Add(p);
                }
            });

		#endregion

		#region Properties

		public DateTime Date
		{
			get => _date;
			set
			{
				if (Equals(_date, value)) return;
				_date = value;
				OnPropertyChanged();
			}
		}

		public int SecondsRemaining
		{
			get => _secondsRemaining;
			set
			{
				if (_secondsRemaining == value) return;
				_secondsRemaining = value;
				OnPropertyChanged();
			}
		}

		public KeyValue SelectedStation
		{
			get => _selectedStation;
			set
			{
				if (Equals(_selectedStation, value)) return;
				_selectedStation = value;
				OnPropertyChanged();
			}
		}

		public List<KeyValue> Stations
		{
			get => _stations;
			set
			{
				if (Equals(Stations, value)) return;
				_stations = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Only the 입원 kind shows the Ward column (80 wide), the IbYmd column (170 wide) and the
		/// station combo. Every other kind collapses them to zero width or to Collapsed.
		/// </summary>
		public bool IsIbwon => Search == PatientSearch.입원;

		public int WardColumnWidth => IsIbwon ? 80 : 0;

		public int IbYmdColumnWidth => IsIbwon ? 170 : 0;


		public Visibility StationComboVisibility => IsIbwon ? Visibility.Visible : Visibility.Collapsed;

		#endregion

		#region Methods
		/// <summary>
		/// For 전체, the text goes to the service through SetPatients. For the other kinds, only the
		/// cached PatientsBase is filtered.
		/// </summary>
		private async void SearchByText(string searchText)
		{
			SearchText = searchText;
			if (Search == PatientSearch.전체)
			{
				await SetPatients();
			}
			else
			{
				SetPatientsOfSearch();
			}
		}

		/// <summary>
		/// Stations are fetched once, and only for 입원. Later calls reuse the stored list.
		/// </summary>
		private async Task SetStations()
		{
			if (Search == PatientSearch.입원)
			{
				if(Stations==null)
				{
					Stations = await _findPatientService.GetStations();
				}
			}
		}

		/// <summary>
		/// Search is set first so that SetPatients queries with the new kind. SelectedStation is
		/// not cleared here, so its key is still passed to GetPatients after switching kinds.
		/// </summary>
		private async void PatientChecked(PatientSearch search)
		{
			Search = search;
			await SetPatients();
			await SetStations();
		}

		private async void StationComboSelectionChanged(object d)
		{
			// A cleared selection does not trigger a reload.
			if (SelectedStation == null) return;
			await SetPatients();
		}

		private async Task PatientSelect(PatientModel patient)
		{
			if (patient == null)
			{
				return;
			}

			// The global date and patient are set before CallComputer runs and before the view
			// closes.
			Var.Date = Date;
			Patient.CopyClassProperties(patient);

			await TabletCallRepository.CallComputer();

			_view.Close();
		}

		private async void SelectedDateChanged(DateTime dateTime)
		{
			await SetPatients();
		}

		private void Exit()
		{
			// The null check lets a second Exit skip the timer part and only close the view.
			if (_timer != null)
			{
				_timer.Stop();
				_timer.IsEnabled = false;
				_timer = null;
			}

			_view.Close();
		}

		#endregion

		#region Event

		private void _view_Closed(object sender, EventArgs e)
		{
			Exit();
		}

		/// <summary>
		/// 타미머
		/// </summary>
		private async void Timer_Tick(object sender, EventArgs e)
		{
			// For 전체, the countdown pauses and SecondsRemaining keeps its value.
			if (Search == PatientSearch.전체) return;

			// Starting at 20, the twentieth tick reaches 0 and reloads. SetPatients then resets
			// the value to 20, so the cycle repeats.
			SecondsRemaining--;

			if (SecondsRemaining == 0)
			{
				await SetPatients();
			}
		}
		#endregion


		private async Task SetPatients()
		{
			// The countdown is reset before the service call, so a slow load does not trigger a
			// second reload on the next tick.
			SecondsRemaining = _refreshSeconds;
			// Formatted as an eight-digit year-month-day string.
			string ymd = Date.ToString("yyyyMMdd");
			Patients = await _findPatientService.GetPatients(ymd, Search, SearchText, SelectedStation?.Key);
			// UpdatePatientsKind receives the same collection that is already bound to the view.
			await _findPatientService.UpdatePatientsKind(Patients, ymd);
			// ToList takes a separate snapshot, so replacing Patients during filtering never
			// alters the base list.
			PatientsBase = Patients.ToList();

			SetPatientsOfSearch();
		}

		private void SetPatientsOfSearch()
        {
            // For 전체, the service has already applied the text, so no local filtering is done.
            if (Search == PatientSearch.전체) return;
            try
            {

                // Blank text shows the whole base list in a fresh collection.
                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    Patients = new ObservableCollection<PatientModel>(PatientsBase);
                    return;
                }

                // This local function hides the Search property inside this method. Matching is
                // case-sensitive and uses IndexOf(string). A null field yields null, which is not
                // greater than -1, so it never matches. For example, text "012" matches Chart
                // "A0123".
                bool Search(string value) => value?.IndexOf(SearchText) > -1;


                // A patient is kept if any one of the five fields contains the text.
                Patients = new ObservableCollection<PatientModel>(PatientsBase.FindAll(p =>
                    Search(p.Chart)
                    || Search(p.Suname)
                    || Search(p.Birthday)
                    || Search(p.Tel)
                    || Search(p.HpTel)));
            }
            catch (Exception ex)
            {
                LogUtils.Save(ex.ToString());
            }
        }
	}
}
