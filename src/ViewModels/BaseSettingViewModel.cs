/*
 * Lets the user edit three settings on a copy: the constructor reads ComputerName,
 * CanvasControlButtonToTop and NoImageRepeat from SettingManager into bindable properties, and the
 * Exit handler writes them back and closes the window. Changes made through these properties reach
 * SettingManager only when ExitCommand runs, not while they are being edited.
 */
using System;
using System.Windows;
using System.Windows.Input;
using torteRio.Libs;
using torteRio.ViewModels.Base;

namespace torteRio.ViewModels
{
    /// <summary>
    /// 설정
    /// </summary>
    public class BaseSettingViewModel : BaseViewModel
    {
        public BaseSettingViewModel()
        {
            ComputerName = SettingManager.ComputerName;
            CanvasControlButtonToTop = SettingManager.CanvasControlButtonToTop;
            NoImageRepeat = SettingManager.NoImageRepeat;
            ExitCommand = new RelayCommand<Window>(Exit);
        }

        /// <summary>
        /// All three values are copied back before window.Close() is called, so they reach
        /// SettingManager even if closing fails; a null window throws only after the write-back.
        /// </summary>
        private void Exit(Window window)
        {
            // ExitCommand 호출 시 자동 처리
            SettingManager.ComputerName = ComputerName;
            SettingManager.CanvasControlButtonToTop = CanvasControlButtonToTop;
            SettingManager.NoImageRepeat = NoImageRepeat;

            window.Close();
        }


        private string _computerName;

        public string ComputerName
        {
            get => _computerName;
            set
            {
                // Ordinal comparison is case-sensitive, so changing "pc1" to "PC1" counts as a
                // change and raises PropertyChanged, while an equal value raises nothing.
                if (string.Equals(_computerName, value, StringComparison.Ordinal)) return;
                _computerName = value;
                OnPropertyChanged(nameof(ComputerName));
            }
        }

        private bool _canvasControlButtonToTop;

        public bool CanvasControlButtonToTop
        {
            get => _canvasControlButtonToTop;
            set
            {
                if (_canvasControlButtonToTop == value) return;
                _canvasControlButtonToTop = value;
                OnPropertyChanged(nameof(CanvasControlButtonToTop));
            }
        }

        private bool _noImageRepeat;

        public bool NoImageRepeat
        {
            get => _noImageRepeat;
            set
            {
                if (_noImageRepeat == value) return;
                _noImageRepeat = value;
                OnPropertyChanged(nameof(NoImageRepeat));
            }
        }

        private ICommand _exitCommand;

        public ICommand ExitCommand
        {
            get => _exitCommand;
            set
            {
                if (Equals(_exitCommand, value)) return;
                _exitCommand = value;
                OnPropertyChanged(nameof(ExitCommand));
            }
        }
    }
}
