/*
 * Unit tests of model parsing on in-memory tables, with no database: Patient built from a data
 * reader and from a DataRow, and LaValues splitting a normal-range text.
 */
using System;
using System.Data;
using torteRio.Models;
using torteRio.ViewModels;
using Xunit;

namespace torteRio.Tests
{
    public class ModelTests
    {
        [Fact]
        public void ReceptionAgeComesFromTheFirstThreeCharactersOfJdNai()
        {
            var table = new DataTable();
            foreach (var column in new[] { "jd_chart", "jd_suname", "jd_boryu", "jd_nai", "wj_birthday" })
                table.Columns.Add(column);
            table.Rows.Add("C1", "홍길동", "1", "045Y", "19790101");
            using (var reader = table.CreateDataReader())
            {
                reader.Read();
                // Built from a reception reader, Age takes the first three characters of jd_nai,
                // so "045Y" becomes 45 without the leading zero, and jd_boryu goes to Bo.
                var patient = new Patient(reader, PatientSearch.접수);

                Assert.Equal(("C1", "홍길동", "1", "45", "19790101"), (patient.Chart, patient.Suname, patient.Bo, patient.Age, patient.Birthday));
            }
        }

        [Fact]
        public void ARowWithNullContactColumnsLoadsThemAsEmptyText()
        {
            var table = new DataTable();
            foreach (var column in new[] { "wj_birthday", "wj_tel", "wj_hptel", "jr_chart", "jr_suname", "jr_sex", "jr_age", "jr_yuhyung", "jr_jinchal" })
                table.Columns.Add(column);
            table.Rows.Add(DBNull.Value, DBNull.Value, DBNull.Value, "C1", "홍길동", "M", "45", DBNull.Value, "D1");

            // DBNull in the birthday, phone and yuhyung columns becomes empty strings, not null.
            var patient = new Patient(table.Rows[0], PatientSearch.완료);

            Assert.Equal(("", "", "", "C1", "45", "", "D1"), (patient.Birthday, patient.Tel, patient.HpTel, patient.Chart, patient.Age, patient.Yuhyung, patient.Jinchal));
        }

        [Fact]
        public void NormalRangesNeedExactlySixParts()
        {
            // Six pipe-separated parts map in order to the male, female and child low and high
            // values; empty and non-numeric parts become 0.
            var ranges = new LaValues("3.5|5||x|1|2");
            Assert.Equal(new[] { 3.5f, 5, 0, 0, 1, 2 }, new[] { ranges.MaleLow, ranges.MaleHigh, ranges.FemaleLow, ranges.FemaleHigh, ranges.ChildLow, ranges.ChildHigh });
            // With fewer than six parts, every value stays 0.
            Assert.Equal(0, new LaValues("1|2|3").MaleLow);
        }
    }
}
