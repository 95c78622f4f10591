/*
 * Application entry point. It reads the workstation settings from torteRio.ini beside the
 * executable and requires a successful login dialog. It then warns when a newer version exists and
 * runs the main window. A static service provider hands out every repository, service and view
 * model as a new transient instance on each request.
 */
using System;
using System.IO;
using System.Windows;
using ConvenientLib.Common.IniFiles;
using Microsoft.Extensions.DependencyInjection;
using pelnodexModCommon;
using torteRio.CustomControls.MsgBox;
using torteRio.Models;
using torteRio.Repositories;
using torteRio.Repository;
using torteRio.Services;
using torteRio.Src.Repository;
using torteRio.Src.Services.FindPatient;
using torteRio.ViewModels;
using torteRio.Views;

namespace torteRio
{
    public static class Program
    {
        /// <summary>
        /// Every repository, service and view model that a constructor asks for.
        /// </summary>
        public static IServiceProvider Services { get; } = new ServiceCollection()
            .AddTransient<IDoctorRepository, DoctorRepository>()
            .AddTransient<IFirstChartRepository, FirstChartRepository>()
            .AddTransient<IProgressNoteRepository, ProgressNoteRepository>()
            .AddTransient<IBsBaseRepository, BsBaseRepository>()
            .AddTransient<IItIchRepository, ItIchRepository>()
            .AddTransient<IDoctorService, DoctorService>()
            .AddTransient<IFirstChartService, FirstChartService>()
            .AddTransient<IProgressNotesService, ProgressNotesService>()
            .AddTransient<IFindPatientService, FindPatientService>()
            .AddTransient<IDialogService, DialogService>()
            .AddTransient<FirstChartListViewModel>()
            .AddTransient<ProgressNotesViewModel>()
            .AddTransient<HistoryViewModel>()
            .BuildServiceProvider();

        [STAThread]
        public static void Main()
        {
            // The ini file is loaded before anything reads Global.IniLib. Setup59 from the
            // WorkStation section is the value that VersionListRepository.UpdateExists compares
            // with the version list.
            Global.IniLib = new IniFileEx(Path.Combine(AppContext.BaseDirectory, "torteRio.ini"));
            modCommon.WSREC.Setup59 = Global.IniLib.Read("WorkStation", "Setup59");

            var app = new App();
            // Loads the App.xaml resources before any window is created, so the login window can
            // use them.
            app.InitializeComponent();

            // Any result but true, such as cancel or closing the dialog, ends the program before
            // the main window is built.
            if (new LoginWindow().ShowDialog() != true)
                return;

            if (VersionListRepository.UpdateExists())
                MsgBox.Show("새 버전이 있습니다. 업데이트해 주세요.");

            // From here on, closing the main window ends the application even if other windows are
            // still open.
            app.ShutdownMode = ShutdownMode.OnMainWindowClose;
            app.Run(new MainWindow());
        }
    }
}
