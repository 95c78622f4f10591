using System;
using System.IO;
using System.Runtime.CompilerServices;
using ConvenientLib.Common.IniFiles;
using torteRio.Connection;
using torteRio.Models;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace torteRio.Tests
{
    /// <summary>
    /// Points the program at the settings file beside the tests (the server .ci/run starts) and
    /// runs the tests' own SQL.
    /// </summary>
    public static class Db
    {
        /// <summary>
        /// Runs when the test assembly loads, before any test class reads the settings.
        /// </summary>
        [ModuleInitializer]
        internal static void UseTheSettingsFile()
        {
            Global.IniLib = new IniFileEx(Path.Combine(AppContext.BaseDirectory, "torteRio.ini"));
        }

        public static void Run(string database, string sql, params object[] values)
        {
            using (var maria = new Maria(database))
                maria.Execute(sql, values);
        }

        /// <summary>
        /// Removes the sheets of the test charts (T...) with their pages.
        /// </summary>
        public static void DeleteTestSheets()
        {
            Run("emr", "DELETE FROM tablet_image WHERE ti_tpauto IN (SELECT tp_auto FROM tablet_patient WHERE tp_chart LIKE 'T%')");
            Run("emr", "DELETE FROM tablet_patient WHERE tp_chart LIKE 'T%'");
        }

        public static void SignIn(string id, string bu = "01", string jinchal = "")
        {
            Global.Member = new Member { Id = id, Bu = bu, Jinchal = jinchal };
        }
    }
}
