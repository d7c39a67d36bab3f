/*
 * Tests how the data collector loads unit records and converts dates and times. The first test
 * clears saved settings and sets a date format and time zone. It writes logging files for two
 * units and a selection, fills the form's grid, and then reads the table singleton, which outlives
 * the disposed form. Reset must come first, and the files and the selection must exist before the
 * grid is filled. The other two tests check Date parsing in each format and Utilities' zone
 * conversions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CatCommon.CatRegistry;
using CatCommon.CommonData;
using CatCommon.SelectionData;
using CatCommon.Utilities;
using global::CatDataCollector;
using Xunit;
using Table = global::CatDataCollector.CatDataTable.CatDataTable;

namespace Tests.CatDataCollector
{
    public class LoadTests
    {
        [Fact]
        public void LoadsTheSelectedDatesOfTheSelectedUnitOnly()
        {
            TestEnvironment.Reset();
            CatRegistry.Instance.SetDateFormat(DateFormat.Format_DDMMYYYY);
            // Using UTC leaves the records' times unshifted, so the 10:00 record is expected to
            // show as "10:00:00".
            CatRegistry.Instance.SetTimeZone(TimeZoneInfo.Utc.DisplayName);
            TestEnvironment.WriteUnit("12-345678",
                TestEnvironment.Record(1, 3, 2026, 10, 0, 0, 1234),
                TestEnvironment.Record(2, 3, 2026, 10, 0, 0, 1234),
                TestEnvironment.Record(13, 3, 2026, 23, 30, 5, 0xFFFE));
            TestEnvironment.WriteUnit("87-654321", TestEnvironment.Record(1, 3, 2026, 10, 0, 0, 1234));
            // Only 1 and 13 March of the first unit are selected, so its 2 March record and the
            // whole second unit should be left out, leaving 2 rows.
            SelectionData.Write(new List<Selection> { new Selection { SerialNumber = "12-345678", Dates = { "01/03/2026", "13/03/2026" } } });

            using (CatDataForm form = new CatDataForm())
            {
                form.PopulateDataGrid();
            }

            DataTable table = Table.Instance.mDataTable;
            Assert.Equal(2, Table.Instance.mRows);
            // Every row must carry the selected serial number, which shows the second unit's
            // same-dated record was not loaded.
            Assert.All(table.Rows.Cast<DataRow>(), row => Assert.Equal("12-345678", row["#1195"]));
            Assert.Equal(new DateTime(2026, 3, 1), table.Rows[0]["#1308"]);
            Assert.Equal("10:00:00", table.Rows[0]["#1317"]);
            // Depth 1234 is expected as 1.234 formatted with "0.00" in the current culture, so the
            // test passes under any decimal separator.
            Assert.Equal(1.234.ToString("0.00"), table.Rows[0]["#1349"]);
            Assert.Equal(new DateTime(2026, 3, 13), table.Rows[1]["#1308"]);
            Assert.Equal("Buried Too Deep", table.Rows[1]["#1349"]);
            Assert.Equal("Normal", table.Rows[0]["#2192"]);
        }

        [Theory]
        [InlineData(DateFormat.Format_DDMMYYYY, "05/03/2026")]
        [InlineData(DateFormat.Format_MMDDYYYY, "03/05/2026")]
        [InlineData(DateFormat.Format_YYYYMMDD, "2026/03/05")]
        public void DatesReadBackInEachFormat(DateFormat format, string text)
        {
            // The Date constructor takes day, month and year, so this is 5 March 2026.
            Assert.Equal(text, new Date(5, 3, 2026).ConvertDateToString(format));

            Date date = new Date();
            Assert.True(date.ConvertStringToDate(text + " 00:00:00", format));
            Assert.Equal(new[] { 5, 3, 2026 }, new[] { (int)date.Day, date.Month, date.Year });
            // Replacing "05" puts day 32 into the text in every format, so the parse must fail.
            Assert.False(date.ConvertStringToDate(text.Replace("05", "32"), format));
            // After the failed parse, the date is expected to format as an empty string.
            Assert.Equal(string.Empty, date.ConvertDateToString(format));
        }

        [Fact]
        public void TimesConvertToTheZoneAndBackAcrossMidnight()
        {
            TimeZoneInfo zone = TimeZoneInfo.CreateCustomTimeZone("Plus90", TimeSpan.FromMinutes(90), "Plus90", "Plus90");
            Date date = new Date();
            Time time = new Time();
            // 23:30:05 plus 90 minutes is 01:00:05, and 28 February is the last day of 2026, so
            // the date rolls to 1 March.
            Utilities.ConvertUTCtoTZ(new Date(28, 2, 2026), new Time(23, 30, 5), zone, ref date, ref time);
            Assert.Equal("01/03/2026 01:00:05", date.ConvertDateToString(DateFormat.Format_DDMMYYYY) + " " + time.AsString());

            Date utcDate = new Date();
            Time utcTime = new Time();
            Utilities.ConvertTZtoUTC(date, time, zone, ref utcDate, ref utcTime);
            Assert.Equal("28/02/2026 23:30:05", utcDate.ConvertDateToString(DateFormat.Format_DDMMYYYY) + " " + utcTime.AsString());
        }
    }
}
