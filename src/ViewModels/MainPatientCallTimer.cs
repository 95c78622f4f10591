/*
 * Polls once a second, on the dispatcher thread, for patient calls aimed at this computer and
 * raises PatientCalled when a call names a different patient than the one currently loaded. Call
 * data for SettingManager.ComputerName is removed at startup and after each read, so each call is
 * handled once and leftover calls are dropped.
 */
using System;
using System.Windows.Threading;
using ConvenientLib.Common.Utils;
using torteRio.Libs;
using torteRio.Repository;

namespace torteRio.ViewModels
{
    class MainPatientCallTimer : IDisposable
    {
        private DispatcherTimer timer;

        public MainPatientCallTimer()
        {
            TabletCallRepository.Remove(SettingManager.ComputerName);

            timer = new DispatcherTimer()
            {
                Interval = TimeSpan.FromSeconds(1d),
            };
            timer.Tick += new EventHandler(PatientCallTimer_Tick);
            timer.Start();
        }


        public void Dispose()
        {
            timer.Stop();
            timer = null;
        }

        public event PatientCalledDelegate PatientCalled;

        private void PatientCallTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (TabletCallRepository.TryGetCallData(out var call))
                {
                    TabletCallRepository.Remove(SettingManager.ComputerName);

                    // 지금 준비된 환자와 불렀을 때의 차트번호가 같지 않다면.
                    if (call.Chart != Models.Global.Patient.Chart &&
                        FindPatientRepository.TryGetPatient(call.Chart, out var patient))
                    {
                        // 환자의 접수, 진찰을 최근에 요청한 것으로 업데이트
                        patient.Yuhyung = call.Yuhyung;
                        patient.Jinchal = call.Jinchal;

                        // A call for the patient already loaded, or for a chart
                        // FindPatientRepository cannot find, is consumed without raising the
                        // event.
                        PatientCalled?.Invoke(patient, call.Ymd);
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are logged and swallowed, so the timer keeps ticking.
                LogUtils.Save(exception.ToString());
            }
        }

        public delegate void PatientCalledDelegate(Models.Patient patient, string ymd);
    }
}
