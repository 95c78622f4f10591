// Stand-in for the maker's shared library pelnodexModCommon (not served by any registry):
// workstation and branch settings, history table names, age, image compression, save logs,
// wards by station and the certificate service (no certificate on this machine).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using ConvenientLib.Common.Utils;
using pelnodexVarSetup.clsVarSetup;

namespace pelnodexModCommon
{
    /// <summary>Workstation settings.</summary>
    public class WorkStationRecord
    {
        public string JinryoDir = "jinryo";
        public string MisDir = "mis";
        public string Setup59 = "";
    }

    /// <summary>Settings of one branch (index = branch code).</summary>
    public class WorkStationBranchRecord
    {
        /// <summary>"Y" for a hanbang branch.</summary>
        public string kSetup11 = "N";
    }

    public static class modCommon
    {
        public static WorkStationRecord WSREC = new WorkStationRecord();

        public static WorkStationBranchRecord[] WKSREC = CreateBranches(100);

        private static WorkStationBranchRecord[] CreateBranches(int count)
        {
            var branches = new WorkStationBranchRecord[count];
            for (int i = 0; i < count; i++) branches[i] = new WorkStationBranchRecord();
            return branches;
        }

        /// <summary>The treatment history table of a chart: one table, "dd", in this stand-in.</summary>
        public static string HistoryTableNameSeek(string chart, bool isHanbang)
        {
            return "dd";
        }

        /// <summary>Full years from birthday to today, both yyyyMMdd; 0 when either is not a date.</summary>
        public static int AgeCalculate2(string today, string birthday)
        {
            if (!DateTime.TryParseExact(today, "yyyyMMdd", null, DateTimeStyles.None, out var t) ||
                !DateTime.TryParseExact(birthday, "yyyyMMdd", null, DateTimeStyles.None, out var b))
                return 0;
            int age = t.Year - b.Year;
            if (t.Month < b.Month || (t.Month == b.Month && t.Day < b.Day)) age--;
            return Math.Max(0, age);
        }

        /// <summary>Deflate compression, undone by DecompressByte_FromByte.</summary>
        public static byte[] CompressByte_FromByte(byte[] data)
        {
            if (data == null) return null;
            using (var output = new MemoryStream())
            {
                using (var deflate = new DeflateStream(output, CompressionLevel.Optimal))
                {
                    deflate.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }

        public static byte[] DecompressByte_FromByte(byte[] data)
        {
            if (data == null) return null;
            using (var input = new DeflateStream(new MemoryStream(data), CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                input.CopyTo(output);
                return output.ToArray();
            }
        }
    }

    public enum SaveLogKind
    {
        Insert,
        Update,
        Delete,
    }

    public static class CsLog
    {
        /// <summary>Records who changed which rows of a table, through the program's log file.</summary>
        public static void Save(string database, string table, SaveLogKind kind, string userId, string whereQuery)
        {
            LogUtils.Save($"{database}.{table} {kind} by {userId}: {whereQuery}");
        }
    }

    public static class BsBaseData
    {
        /// <summary>An empty station means every ward (an empty list); otherwise the station's code is its one ward.</summary>
        public static List<string> GetWardsByStation(string station)
        {
            return string.IsNullOrEmpty(station) ? new List<string>() : new List<string> { station };
        }
    }

    public static class clsCert
    {
        /// <summary>Plain stand-in of the certificate service: there is no certificate on this machine, so nothing is set.</summary>
        public static void SetCertSetting(ref userRecord usrR)
        {
        }
    }
}
