using System;
using torteRio.Models;

namespace torteRio.Libs
{
    /// <summary>
    /// This tablet's own settings, kept in the settings file (section Tablet) so they last across
    /// starts.
    /// </summary>
    public static class SettingManager
    {
        private const string section = "Tablet";

        private static string Read(string key) => Global.IniLib.Read(section, key);

        private static void Write(string key, object value) => Global.IniLib.Write(section, key, Convert.ToString(value));

        /// <summary>
        /// The name the desk uses to call this tablet; the machine's name until one is set.
        /// </summary>
        public static string ComputerName
        {
            get { var name = Read(nameof(ComputerName)); return name == "" ? Environment.MachineName : name; }
            set => Write(nameof(ComputerName), value);
        }

        public static bool CanvasControlButtonToTop
        {
            get => Read(nameof(CanvasControlButtonToTop)) == bool.TrueString;
            set => Write(nameof(CanvasControlButtonToTop), value);
        }

        public static bool NoImageRepeat
        {
            get => Read(nameof(NoImageRepeat)) == bool.TrueString;
            set => Write(nameof(NoImageRepeat), value);
        }

        /// <summary>
        /// Pen thickness; 3 until one is chosen.
        /// </summary>
        public static int InkCanvasExThickness
        {
            get => int.TryParse(Read(nameof(InkCanvasExThickness)), out int thickness) ? thickness : 3;
            set => Write(nameof(InkCanvasExThickness), value);
        }
    }
}
