/*
 * Loads the list of MrForm entries, sorted by Code, together with the two enrolled forms stored
 * under keys "0" and "1". It exposes two independently filtered views of that list, MrForms0 and
 * MrForms1, each driven by its own search text. Saving or deleting through BaseListRepository
 * starts a full reload by calling Load again. Changing the list or either search text raises the
 * matching filtered view, so bound lists recompute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using ConvenientLib.Common.Utils;
using torteRio.CustomControls.MsgBox;
using torteRio.Models;
using torteRio.Repository;
using torteRio.ViewModels.Base;

namespace torteRio.ViewModels
{
	public class SettingViewModel : BaseViewModel
	{
		private string _searchText0;
		private string _searchText1;
		private List<MrForm> _mrForms = new List<MrForm>();
		private MrForm _enrolled0;
		private MrForm _enrolled1;

		private ICommand _exitCommand;
		private ICommand _deleteFormCommand;

		public SettingViewModel()
		{
			// The command parameter must be the Window to close.
			ExitCommand = new RelayCommand<Window>(window =>
			{
				window.Close();
			});

			DeleteFormCommand = new RelayCommand<MrForm>(Delete);
			Load();
		}

		private async Task SetMrForms()
		{
			MrForms = await MrFormRepository.GetList();
			// The sorted copy is a new list reference, so the setter raises its notifications
			// again.
			MrForms = new List<MrForm>(MrForms.OrderBy(s => s.Code));
		}

		private List<MrForm> FindMrForms(string text)
		{
			// Matching is a case-insensitive substring test on Name or Code. Null text becomes "",
			// which matches every entry whose Name or Code is non-null. For example, "ab" matches
			// Code "XAB1".
			return MrForms.FindAll(x => x.Name?.IndexOf(text ?? "", StringComparison.OrdinalIgnoreCase) > -1 
			                            || x.Code?.IndexOf(text ?? "", StringComparison.OrdinalIgnoreCase) > -1);
		}

		/// <summary>
		/// Only re-raises MrForms0, so its getter runs the filter again with the current text.
		/// </summary>
		private void Search0(object d)
		{
			OnPropertyChanged(nameof(MrForms0));
		}

		private void Search1(object d)
		{
			OnPropertyChanged(nameof(MrForms1));
		}

		private async Task SetEnrolled()
		{
			Enrolled0 = await MrFormRepository.GetEnrolledMrForm("0");
			Enrolled1 = await MrFormRepository.GetEnrolledMrForm("1");
		}

		private void Load()
		{
			// Both loads run without being awaited, so the list and the enrolled forms may update
			// in either order; an exception from either is logged.
			Task.WhenAll(SetMrForms(), SetEnrolled()).ContinueWith(t => LogUtils.Save(t.Exception.ToString()), TaskContinuationOptions.OnlyOnFaulted);
		}

		private async void Delete(MrForm mrf)
		{
			// A form without a CodeOfForm is ignored, and nothing is deleted.
			if (string.IsNullOrWhiteSpace(mrf?.CodeOfForm))
			{
				return;
			}

			await BaseListRepository.DeleteMrfCode(mrf.CodeOfForm);

			Load();
		}

		internal async Task SaveForms(string code, string mrfCode)
		{
			await BaseListRepository.SaveMrfCode(code, mrfCode);
			// The message is shown after the save completes and before the reload starts.
			MsgBox.Show("저장되었습니다.!!");
			Load();
		}

		public string SearchText0
		{
			get => _searchText0;
			set
			{
				if (string.Equals(_searchText0, value, StringComparison.Ordinal)) return;
				_searchText0 = value;
				OnPropertyChanged(nameof(MrForms0));
				OnPropertyChanged();
			}
		}

		public string SearchText1
		{
			get => _searchText1;
			set
			{
				if (string.Equals(_searchText1, value, StringComparison.Ordinal)) return;
				_searchText1 = value;
				OnPropertyChanged(nameof(MrForms1));
				OnPropertyChanged();
			}
		}

		public MrForm Enrolled0
		{
			get => _enrolled0;
			set
			{
				if (Equals(_enrolled0, value)) return;
				_enrolled0 = value;
				OnPropertyChanged();
			}
		}

		public MrForm Enrolled1
		{
			get => _enrolled1;
			set
			{
				if (Equals(_enrolled1, value)) return;
				_enrolled1 = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Both filtered lists are computed on every read and return a new list each time.
		/// </summary>
		public List<MrForm> MrForms0 => FindMrForms(SearchText0);
		public List<MrForm> MrForms1 => FindMrForms(SearchText1);

		public List<MrForm> MrForms
		{
			get => _mrForms;
			set
			{
				if (Equals(MrForms, value)) return;
				_mrForms = value;
				OnPropertyChanged(nameof(MrForms0));
				OnPropertyChanged(nameof(MrForms1));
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

		public ICommand DeleteFormCommand
		{
			get => _deleteFormCommand;
			set
			{
				if (Equals(_deleteFormCommand, value)) return;
				_deleteFormCommand = value;
				OnPropertyChanged();
			}
		}

		public ICommand Search0Command => new RelayCommand<object>(Search0);
		public ICommand Search1Command => new RelayCommand<object>(Search1);
	}
}
