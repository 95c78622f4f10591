/*
 * Keeps application-wide state in static properties. Patient and Var are created when the type
 * initializes, while Member and IniLib stay null until something assigns them.
 */
using ConvenientLib.Common.IniFiles;
using ConvenientLib.Common.Sqls;
using ConvenientLib.Common.Extensions;
using torteRio.ViewModels;
using System.Data.Common;
using System.Windows;
using pelnodexModCommon;

namespace torteRio.Models
{
    public class Global
    {
        public static Member Member { get; set; }
        public static IniFileEx IniLib { get; set; }
        public static Patient Patient { get; set; } = new Patient();
        public static Variables Var { get; set; } = new Variables();
    }
}
