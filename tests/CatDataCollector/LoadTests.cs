using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CatCommon.CatRegistry;
using CatCommon.CommonData;
using CatCommon.SelectionData;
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
            CatRegistry.Instance.SetTimeZone(TimeZoneInfo.Utc.DisplayName);
            TestEnvironment.WriteUnit("12-345678",
                TestEnvironment.Record(1, 3, 2026, 10, 0, 0, 1234),
                TestEnvironment.Record(2, 3, 2026, 10, 0, 0, 1234),
                TestEnvironment.Record(13, 3, 2026, 23, 30, 5, 0xFFFE));
            TestEnvironment.WriteUnit("87-654321", TestEnvironment.Record(1, 3, 2026, 10, 0, 0, 1234));
            SelectionData.Write(new List<Selection> { new Selection { SerialNumber = "12-345678", Dates = { "01/03/2026", "13/03/2026" } } });

            using (CatDataForm form = new CatDataForm())
            {
                form.PopulateDataGrid();
            }

            DataTable table = Table.Instance.mDataTable;
            Assert.Equal(2, Table.Instance.mRows);
            Assert.All(table.Rows.Cast<DataRow>(), row => Assert.Equal("12-345678", row["#1195"]));
            Assert.Equal(new DateTime(2026, 3, 1), table.Rows[0]["#1308"]);
            Assert.Equal("10:00:00", table.Rows[0]["#1317"]);
            Assert.Equal(1.234.ToString("0.00"), table.Rows[0]["#1349"]);
            Assert.Equal(new DateTime(2026, 3, 13), table.Rows[1]["#1308"]);
            Assert.Equal("Buried Too Deep", table.Rows[1]["#1349"]);
            Assert.Equal("Normal", table.Rows[0]["#2192"]);
        }
    }
}
