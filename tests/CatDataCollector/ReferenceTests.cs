using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CatCommon.CatLoggingData;
using CatCommon.CatRegistry;
using CatCommon.CommonData;
using CatCommon.SelectionData;
using global::CatDataCollector;
using Xunit;
using ReferenceEventArgs = global::CatDataCollector.CatDataEvent.CatDataEvent.ReferenceEventArgs;
using Table = global::CatDataCollector.CatDataTable.CatDataTable;

namespace Tests.CatDataCollector
{
    public class ReferenceTests
    {
        [Fact]
        public void AppliedTextsGoIntoTheSelectedRecordsOfTwoUnits()
        {
            TestEnvironment.Reset();
            CatRegistry.Instance.SetDateFormat(DateFormat.Format_YYYYMMDD);
            // Tokyo is UTC+9, so the grid shows 20:00 UTC as 05:00 on the next day.
            CatRegistry.Instance.SetTimeZone(TimeZoneInfo.FindSystemTimeZoneById("Asia/Tokyo").DisplayName);
            TestEnvironment.WriteUnit("12-345678",
                TestEnvironment.Record(1, 3, 2026, 10, 0, 0, 1234),
                TestEnvironment.Record(1, 3, 2026, 20, 0, 0, 1234),
                TestEnvironment.Record(2, 3, 2026, 20, 0, 0, 1234));
            TestEnvironment.WriteUnit("87-654321",
                TestEnvironment.Record(1, 3, 2026, 20, 0, 0, 1234),
                TestEnvironment.Record(2, 3, 2026, 20, 0, 0, 1234));
            SelectionData.Write(new List<Selection>
            {
                new Selection { SerialNumber = "12-345678", Dates = { "01/03/2026", "02/03/2026" } },
                new Selection { SerialNumber = "87-654321", Dates = { "01/03/2026", "02/03/2026" } }
            });

            using (CatDataForm form = new CatDataForm())
            {
                // Loading the form fills and binds the grid, as the program does on start.
                form.Show();
                DataGridView grid = (DataGridView)TestEnvironment.Field("dataGrid").GetValue(form);
                // Two rows of the first unit, with a row between them, and one of the second.
                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                grid.Rows[2].Selected = true;
                grid.Rows[4].Selected = true;
                // The worker thread reloads the records, so the grid must not be bound to them then:
                // its rows change on the form's thread only.
                int rowsChangedElsewhere = 0;
                Thread formThread = Thread.CurrentThread;
                grid.Rows.CollectionChanged += (sender, e) => rowsChangedElsewhere += Thread.CurrentThread == formThread ? 0 : 1;

                // As the drop-down's Apply button does: the job runs on its worker thread while
                // the wait dialog shows, then the grid is bound again.
                typeof(CatDataForm).GetMethod("OnReferenceSelected", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form, new object[] { null, new ReferenceEventArgs("R-1", "P-2", "F-3") });

                Assert.Equal(0, rowsChangedElsewhere);
                Assert.Same(Table.Instance.mDataTable, grid.DataSource);
                Assert.False(((Form)TestEnvironment.Field("waitForm").GetValue(form)).Visible);
            }

            Assert.Equal(new[] { "R-1", "", "R-1" }, Descriptions("12-345678"));
            Assert.Equal(new[] { "", "R-1" }, Descriptions("87-654321"));
            UnitLoggingData written = Read("87-654321")[1];
            Assert.Equal("P-2", written.UserData.PlantNumber);
            Assert.Equal("F-3", written.UserData.FreeText);
            Assert.Equal(5, Table.Instance.mRows);
            Assert.Equal(new[] { "R-1", "", "R-1", "", "R-1" }, Table.Instance.mDataTable.Rows.Cast<DataRow>().Select(row => row["#1237"]));
        }

        [Fact]
        public void UpdateLogReferenceMatchesTheDateAndTheTime()
        {
            CatLoggingData data = new CatLoggingData();
            data.UnitLoggingData.Add(TestEnvironment.Record(1, 3, 2026, 10, 0, 0, 1234));
            data.UnitLoggingData.Add(TestEnvironment.Record(2, 3, 2026, 10, 0, 0, 1234));
            data.UnitLoggingData.Add(TestEnvironment.Record(2, 3, 2026, 10, 0, 1, 1234));

            data.UpdateLogReference(new List<Tuple<Date, string>> { Tuple.Create(new Date(2, 3, 2026), "10:00:00") }, "R", "P", "F");

            Assert.Equal(new[] { "", "R", "" }, data.UnitLoggingData.Select(record => record.UserData.Description));
        }

        private static List<UnitLoggingData> Read(string serialNumber)
        {
            CatLoggingData data = new CatLoggingData();
            CatLoggingData.Read(CatLoggingData.FileName(serialNumber), ref data);
            return data.UnitLoggingData;
        }

        private static string[] Descriptions(string serialNumber)
        {
            return Read(serialNumber).Select(record => record.UserData.Description).ToArray();
        }
    }
}
