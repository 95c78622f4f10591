/*
 * Main tablet screen that shows the current patient's sheet for the working date as form page
 * images to write on, and saves them as PNG pages. The sheet is chosen by Global.Patient's chart,
 * Global.Var.Ymd and the kind field. LoadSheet refills the pages whenever one of these changes:
 * from a kind radio button, a patient called by the timer, or a dialog that picks another patient
 * or date. The call timer lives as long as the window and is disposed when it closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using ConvenientLib.Common.Reflections;
using torteRio.CustomControls.MsgBox;
using torteRio.Libs;
using torteRio.Models;
using torteRio.Navigates;
using torteRio.Repository;
using torteRio.Services;
using torteRio.ViewModels;

namespace torteRio.Views
{
    /// <summary>
    /// The tablet's main screen: the current patient, the sheet's form pages to write on, and
    /// patients sent from the desk.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Page view model bound as the DataContext; it holds the page bitmaps, reports whether any
        /// strokes were drawn and renders the pages back to bitmaps.
        /// </summary>
        private readonly MultiInkCanvasViewModel _pages = new MultiInkCanvasViewModel();
        private readonly MainPatientCallTimer _callTimer = new MainPatientCallTimer();

        /// <summary>
        /// tp_kind of the sheet: 초진 "0", 경과 "1".
        /// </summary>
        private string _kind = "0";

        public MainWindow()
        {
            InitializeComponent();
            DataContext = _pages;
            PlaceToolbar();
            _pages.AddButtonVisibility = Visibility.Visible;
            _pages.AddButtonClicked += Pages_AddButtonClicked;
            _callTimer.PatientCalled += PatientCalled;
            // The timer is disposed on close, so it does not keep raising PatientCalled once the
            // window is gone.
            Closed += (s, e) => _callTimer.Dispose();
            LoadSheet();
        }

        /// <summary>
        /// The pen toolbar above the page, or below it, as the settings say.
        /// </summary>
        private void PlaceToolbar()
        {
            DockPanel.SetDock(toolbar, SettingManager.CanvasControlButtonToTop ? Dock.Top : Dock.Bottom);
        }

        private static Bitmap BlankPage()
        {
            // A white 1240 by 1754 bitmap; whoever receives it owns it.
            var bitmap = new Bitmap(1240, 1754);
            using (var graphics = Graphics.FromImage(bitmap))
                graphics.Clear(System.Drawing.Color.White);
            return bitmap;
        }

        /// <summary>
        /// Shows the saved pages of the patient's sheet on the working date, or one blank page.
        /// </summary>
        private async void LoadSheet()
        {
            // The old pages go first, and the new ones are added only after the images arrive, so
            // no pages are shown while waiting.
            _pages.ClearItems();
            var images = await TabletImageRepository.GetImages(Global.Patient.Chart, _kind, Global.Var.Ymd);
            foreach (var image in images)
                _pages.AddItem(image.Bitmap);
            // With no saved image for this chart, kind and date, one blank page is offered to
            // write on.
            if (images.Count == 0)
                _pages.AddItem(BlankPage());
        }

        private void Pages_AddButtonClicked(object sender, RoutedEventArgs e)
        {
            // Depending on the setting, a new page is either blank or a new Bitmap copied from the
            // first page's image, so the two bitmaps are independent.
            _pages.AddItem(SettingManager.NoImageRepeat ? BlankPage() : new Bitmap(_pages.Items[0].Bitmap), true);
        }

        private void PatientCalled(Patient patient, string ymd)
        {
            // Global.Patient is filled from the called patient through CopyClassProperties; no new
            // object is assigned, so holders of the same instance see the change.
            Global.Patient.CopyClassProperties(patient);
            // ymd must be exactly eight digits in yyyyMMdd form; any other form throws
            // FormatException here.
            Global.Var.Date = DateTime.ParseExact(ymd, "yyyyMMdd", null);
            LoadSheet();
        }

        private void Kind_Checked(object sender, RoutedEventArgs e)
        {
            // Each kind radio button carries its kind code in Tag. Checking the kind already shown
            // does not reload the sheet.
            var kind = (string)((RadioButton)sender).Tag;
            if (kind == _kind) return;
            _kind = kind;
            LoadSheet();
        }

        /// <summary>
        /// Runs a dialog that may pick another patient or date; then shows that sheet.
        /// </summary>
        private void ShowThenLoad(Action show)
        {
            // The chart and date are captured as a tuple before the dialog. Tuple inequality
            // compares both items, so a change to either reloads the sheet, while an unchanged
            // pair keeps the current pages and their ink.
            var before = (Global.Patient.Chart, Global.Var.Ymd);
            show();
            if (before != (Global.Patient.Chart, Global.Var.Ymd))
                LoadSheet();
        }

        private void FindPatient_Click(object sender, RoutedEventArgs e)
        {
            ShowThenLoad(() => ShowWindow.FindPatientView(this));
        }

        private void History_Click(object sender, RoutedEventArgs e)
        {
            ShowThenLoad(() => new HistoryView { Owner = this }.ShowDialog());
        }

        private void Boilerplate_Click(object sender, RoutedEventArgs e)
        {
            // The boilerplate dialog receives the page view model itself, so it can work on the
            // pages shown here.
            new BoilerplateView(_pages) { Owner = this }.ShowDialog();
        }

        private void BoilerplateSetting_Click(object sender, RoutedEventArgs e)
        {
            new BoilerplateSettingView { Owner = this }.ShowDialog();
        }

        private void BaseSetting_Click(object sender, RoutedEventArgs e)
        {
            new BaseSettingView { Owner = this }.ShowDialog();
            // The settings may have moved the toolbar, so it is placed again after the dialog
            // closes.
            PlaceToolbar();
        }

        private void Setting_Click(object sender, RoutedEventArgs e)
        {
            ShowWindow.SettingView(this);
        }

        private async void Save_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is saved when the page view model reports that no strokes were collected.
            if (!_pages.IsStrokeCollected)
            {
                MsgBox.Show("저장할 내용이 없습니다.");
                return;
            }

            var pngPages = new List<byte[]>();
            foreach (var bitmap in await _pages.GetBitmaps())
            {
                // Each rendered bitmap is disposed once its PNG bytes are copied out; ToArray
                // makes a copy that outlives the stream.
                using (bitmap)
                using (var ms = new MemoryStream())
                {
                    bitmap.Save(ms, ImageFormat.Png);
                    pngPages.Add(ms.ToArray());
                }
            }

            // The pages are stored in order under the current chart, working date and kind, the
            // same three values LoadSheet reads by.
            await TabletSheetService.Save(Global.Patient.Chart, Global.Var.Ymd, _kind, pngPages);
            MsgBox.Show("저장되었습니다.");
        }
    }
}
