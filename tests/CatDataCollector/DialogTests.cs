/*
 * Works the field chooser, data filter, options and KML options dialogs through DialogDriver and
 * checks that what each one saves is what the grid load, the selection file, CatRegistry or the
 * KML export reads back. The tests share the singletons CatRegistry.Instance, Fields.Instance and
 * Table.Instance, so each starts from TestEnvironment.Reset and then writes its unit records and
 * selection. The dialogs' display events call DialogDriver.Reload, so Table.Instance holds the
 * reloaded records by the time the dialog returns, and the hiddenAtReload flags check that this
 * reload ran after the dialog was hidden. Cancel is checked by opening a dialog again and
 * confirming that nothing saved or reloaded changed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CatCommon.CatLoggingData;
using CatCommon.CatRegistry;
using CatCommon.CommonData;
using CatCommon.KMLOptionsForm;
using CatCommon.SelectionData;
using global::CatDataCollector;
using global::CatDataCollector.DataFilterForm;
using global::CatDataCollector.FieldChooserForm;
using global::CatDataCollector.OptionsForm;
using Xunit;
using Fields = global::CatDataCollector.DataCollectionData.DataCollectionData;
using Table = global::CatDataCollector.CatDataTable.CatDataTable;

namespace Tests.CatDataCollector
{
    /// <summary>
    /// Each dialog as the user works it, and its saved choice as read back by the code that uses
    /// it. The main window's reload (StartPopulate) is played by the dialog's display event
    /// loading the records on a thread of its own.
    /// </summary>
    public class DialogTests
    {
        /// <summary>
        /// Fixed culture for formatting the expected rows: a slash in a custom date pattern is the
        /// culture's date separator, and the options test changes the current culture's date
        /// pattern.
        /// </summary>
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        /// <summary>
        /// Texts of the nodes' direct children in their order, or of the ticked ones only when
        /// tickedOnly is set; ToList takes them at the time of the call, so a later tick cannot
        /// change a result already asserted on.
        /// </summary>
        private static IEnumerable<string> Texts(TreeNodeCollection nodes, bool tickedOnly = false)
        {
            return nodes.Cast<TreeNode>().Where(node => !tickedOnly || node.Checked).Select(node => node.Text).ToList();
        }

        /// <summary>
        /// Names of the shared table's columns in their order, the fields the last load put in the
        /// grid.
        /// </summary>
        private static IEnumerable<string> Columns()
        {
            return Table.Instance.mDataTable.Columns.Cast<DataColumn>().Select(column => column.ColumnName).ToList();
        }

        /// <summary>
        /// Saves a selection of one unit with the given dates; the filter test shows the data
        /// filter starting with exactly those dates ticked.
        /// </summary>
        private static void WriteSelection(string serialNumber, params string[] dates)
        {
            Selection selection = new Selection { SerialNumber = serialNumber };
            selection.Dates.AddRange(dates);
            SelectionData.Write(new List<Selection> { selection });
        }

        [Fact]
        public void FieldChooserChoiceIsTheGridsColumnsAndListsHiddenFieldsAgain()
        {
            TestEnvironment.Reset();
            // Day first, so the selection's 01/03/2026 is 1 March, the day of the record written
            // next: Record takes day, month and year, then hour, minute and second.
            CatRegistry.Instance.SetDateFormat(DateFormat.Format_DDMMYYYY);
            // UTC, so the records are not shifted into the machine's local time, which is what no
            // saved zone means.
            CatRegistry.Instance.SetTimeZone(TimeZoneInfo.Utc.DisplayName);
            TestEnvironment.WriteUnit("12-345678", TestEnvironment.Record(1, 3, 2026, 10, 0, 0, 1234));
            WriteSelection("12-345678", "01/03/2026");
            // The fields to keep, in the order the grid must end with; the loop below moves #1349
            // above #1308 to get it.
            string[] chosen = { "#1195", "#1349", "#1308" };

            using (CatDataForm form = new CatDataForm())
            {
                // A first load with the default choice, so the table has every field and
                // fieldCount is the full count, all of which the chooser starts with ticked.
                form.PopulateDataGrid();
                int fieldCount = Table.Instance.mDataTable.Columns.Count;
                bool? hiddenAtReload = null;
                using (FieldChooserForm chooser = new FieldChooserForm())
                {
                    // Runs during the OK run and never in the Cancel run below; it notes whether
                    // the chooser was already hidden, then reloads the grid as the main window
                    // does.
                    chooser.SetDisplayEvent((sender, e) =>
                    {
                        hiddenAtReload = !chooser.Visible;
                        DialogDriver.Reload(form);
                    });
                    // Populate comes before Run, so the list is filled by the time the action
                    // first reads it.
                    chooser.Populate();
                    DialogResult result = DialogDriver.Run(chooser, () =>
                    {
                        CheckedListBox fields = DialogDriver.Find<CheckedListBox>(chooser, "fieldsListBox");
                        Assert.Equal(fieldCount, fields.CheckedItems.Count);
                        for (int i = 0; i < fields.Items.Count; i++)
                        {
                            // Ticks exactly the three chosen fields and unticks every other one.
                            fields.SetItemChecked(i, chosen.Contains((string)fields.Items[i]));
                        }
                        fields.SelectedItem = "#1349";
                        // Each click moves the selected #1349 up one place, and the loop stops
                        // once it is above #1308; the Items.Count bound ends it if a click fails
                        // to move it. With #1308 at index 5 and #1349 at index 8, for example,
                        // three clicks are made.
                        for (int up = 0; up < fields.Items.Count && fields.Items.IndexOf("#1349") > fields.Items.IndexOf("#1308"); up++)
                        {
                            DialogDriver.Click(chooser, "upButton");
                        }
                        DialogDriver.Click(chooser, "okButton");
                    });
                    Assert.Equal(DialogResult.OK, result);
                }

                // The reload ran after the chooser was hidden, not while it was on screen.
                Assert.True(hiddenAtReload);
                // The table now has just the chosen fields, in the order the list ended with.
                Assert.Equal(chosen, Columns());
                List<string> visible = null;
                Fields.Instance.GetVisibleFields(ref visible);
                Assert.Equal(chosen, visible);
                // Display index 1 is the second column, the field that was moved up.
                Assert.Equal("#1349", Fields.Instance.GetNameFromDisplayIndex(1));
                // A choice that hides fields is no longer the default one.
                Assert.False(Fields.Instance.Default);

                // The table now lacks the hidden fields; the chooser still offers them, and
                // Cancel keeps the choice.
                bool reloaded = false;
                using (FieldChooserForm chooser = new FieldChooserForm())
                {
                    chooser.SetDisplayEvent((sender, e) => reloaded = true);
                    chooser.Populate();
                    DialogResult result = DialogDriver.Run(chooser, () =>
                    {
                        CheckedListBox fields = DialogDriver.Find<CheckedListBox>(chooser, "fieldsListBox");
                        // The list still offers every field, although the table now has only the
                        // three chosen columns.
                        Assert.Equal(fieldCount, fields.Items.Count);
                        // Only the chosen fields are ticked, in the saved order.
                        Assert.Equal(chosen, fields.CheckedItems.Cast<string>());
                        // An untick that Cancel must throw away.
                        fields.SetItemChecked(0, false);
                        DialogDriver.Click(chooser, "cancelButton");
                    });
                    Assert.Equal(DialogResult.Cancel, result);
                }
                // Cancel did not run the display event, so the grid was not reloaded.
                Assert.False(reloaded);
                Fields.Instance.GetVisibleFields(ref visible);
                // The saved choice is still the same three fields.
                Assert.Equal(chosen, visible);
            }
            // Reset again on the way out, because the field choice made here lives in shared
            // state.
            TestEnvironment.Reset();
        }

        [Fact]
        public void ViewToFileIsEnabledAgainOnceTheChoiceShowsEveryField()
        {
            TestEnvironment.Reset();
            CatRegistry.Instance.SetTimeZone(TimeZoneInfo.Utc.DisplayName);
            // The second record is a Reference fix; it becomes grid row 1, the row that choose
            // selects.
            TestEnvironment.WriteUnit("12-345678", TestEnvironment.Record(1, 3, 2026, 10, 0, 0, 1234),
                TestEnvironment.Record(1, 3, 2026, 10, 1, 0, 1234, eGpsFix.Reference));
            WriteSelection("12-345678", "01/03/2026");

            using (CatDataForm form = new CatDataForm())
            {
                // Showing the form runs its load, which fills the grid from the saved selection.
                form.Show();
                // Private fields of the form, reached by name, so the test works the same chooser,
                // menu item and grid that the window itself uses.
                FieldChooserForm chooser = (FieldChooserForm)TestEnvironment.Field("fieldChooserForm").GetValue(form);
                ToolStripItem viewToFile = (ToolStripItem)TestEnvironment.Field("ExportViewMenuItem").GetValue(form);
                DataGridView grid = (DataGridView)TestEnvironment.Field("dataGrid").GetValue(form);
                // Chooses the fields in the main window's field chooser, whose OK reloads the grid,
                // then selects the Reference row.
                Func<bool, bool> choose = showEvery =>
                {
                    chooser.Populate();
                    DialogDriver.Run(chooser, () =>
                    {
                        CheckedListBox fields = DialogDriver.Find<CheckedListBox>(chooser, "fieldsListBox");
                        for (int i = 0; i < fields.Items.Count; i++)
                        {
                            // With showEvery false, every field except #1222 stays ticked.
                            fields.SetItemChecked(i, showEvery || (string)fields.Items[i] != "#1222");
                        }
                        DialogDriver.Click(chooser, "okButton");
                    });
                    // Selected only after OK has reloaded the grid, so the menu state read next
                    // reflects the Reference row.
                    grid.ClearSelection();
                    grid.Rows[1].Selected = true;
                    return viewToFile.Enabled;
                };

                // Column count under the default choice, which shows every field.
                int fieldCount = grid.Columns.Count;
                // With #1222 hidden and the Reference row selected, View to file is off and the
                // grid has one column fewer.
                Assert.False(choose(false));
                Assert.Equal(fieldCount - 1, grid.Columns.Count);
                // Showing every field again turns the item back on and restores the full column
                // count.
                Assert.True(choose(true));
                Assert.Equal(fieldCount, grid.Columns.Count);
            }
            TestEnvironment.Reset();
        }

        [Fact]
        public void DataFilterSelectionIsTheRecordsThatTheGridLoads()
        {
            // Reset returns the data folder, which the tree shows as its only top node.
            string data = TestEnvironment.Reset();
            CatRegistry.Instance.SetDateFormat(DateFormat.Format_DDMMYYYY);
            CatRegistry.Instance.SetTimeZone(TimeZoneInfo.Utc.DisplayName);
            // Four records on three days for one unit, two of them on 1 February, written out of
            // date order; the second unit has two days.
            TestEnvironment.WriteUnit("12-345678",
                TestEnvironment.Record(2, 1, 2026, 9, 0, 0, 1000),
                TestEnvironment.Record(15, 12, 2025, 9, 0, 0, 1000),
                TestEnvironment.Record(1, 2, 2026, 9, 0, 0, 1000),
                TestEnvironment.Record(1, 2, 2026, 9, 30, 0, 1000));
            TestEnvironment.WriteUnit("87-654321",
                TestEnvironment.Record(3, 3, 2026, 8, 0, 0, 1000),
                TestEnvironment.Record(28, 2, 2026, 8, 0, 0, 1000));
            // At the start only 2 January of the first unit is selected.
            WriteSelection("12-345678", "02/01/2026");

            using (CatDataForm form = new CatDataForm())
            using (DataFilterForm filter = new DataFilterForm())
            {
                bool? hiddenAtReload = null;
                filter.SetDisplayEvent((sender, e) =>
                {
                    hiddenAtReload = !filter.Visible;
                    DialogDriver.Reload(form);
                });
                DialogResult result = DialogDriver.Run(filter, () =>
                {
                    TreeNode folder = DialogDriver.Find<TreeView>(filter, "dataTreeView").Nodes.Cast<TreeNode>().Single();
                    Assert.Equal(data, folder.Text);
                    Assert.Equal(new[] { "12-345678", "87-654321" }, Texts(folder.Nodes));
                    TreeNode first = folder.Nodes[0];
                    TreeNode second = folder.Nodes[1];
                    // Dates sort by day in the DDMMYYYY format rather than by text, where
                    // 01/02/2026 would come first; the two 1 February records share one node.
                    Assert.Equal(new[] { "15/12/2025", "02/01/2026", "01/02/2026" }, Texts(first.Nodes));
                    // Only the saved selection's date is ticked.
                    Assert.Equal(new[] { "02/01/2026" }, Texts(first.Nodes, true));
                    Assert.Empty(Texts(second.Nodes, true));

                    // Moves the first unit's choice from 2 January to 1 February.
                    first.Nodes[1].Checked = false;
                    first.Nodes[2].Checked = true;
                    // Ticking a unit ticks its dates.
                    second.Checked = true;
                    Assert.Equal(Texts(second.Nodes), Texts(second.Nodes, true));
                    DialogDriver.Click(filter, "okButton");
                });
                Assert.Equal(DialogResult.OK, result);
                Assert.True(hiddenAtReload);
            }

            List<Selection> saved = new List<Selection>();
            // Read fills the list passed by reference with the saved selection.
            SelectionData.Read(ref saved);
            Assert.Equal(new[] { "12-345678", "87-654321" }, saved.Select(selection => selection.SerialNumber));
            Assert.Equal(new[] { "01/02/2026" }, saved[0].Dates);
            // The second unit's dates are saved in the tree's date order, 28 February before 3
            // March.
            Assert.Equal(new[] { "28/02/2026", "03/03/2026" }, saved[1].Dates);
            // Exactly the records of the ticked days: both 1 February rows of the first unit and
            // both days of the second. Their order is the order the records were written, so 3
            // March comes before 28 February here, unlike the saved dates; #1195 is the serial
            // number, #1308 the date and #1317 the time.
            Assert.Equal(new[] { "12-345678 01/02/2026 09:00:00", "12-345678 01/02/2026 09:30:00", "87-654321 03/03/2026 08:00:00", "87-654321 28/02/2026 08:00:00" },
                Table.Instance.mDataTable.Rows.Cast<DataRow>().Select(row =>
                    string.Format(Invariant, "{0} {1:dd/MM/yyyy} {2}", row["#1195"], row["#1308"], row["#1317"])));
        }

        [Fact]
        public void OptionsAreWhatTheGridReloadsWith()
        {
            string data = TestEnvironment.Reset();
            CatRegistry.Instance.SetDateFormat(DateFormat.Format_DDMMYYYY);
            CatRegistry.Instance.SetDepthFormat(DepthFormat.Format_Metric);
            // A second data folder, emptied if an earlier run left one behind, which holds the
            // only record the reload should find.
            string otherData = Path.Combine(TestEnvironment.Folder, "other-data");
            if (Directory.Exists(otherData))
            {
                Directory.Delete(otherData, true);
            }
            Directory.CreateDirectory(otherData);
            // Writes the unit into the other folder and then points the data folder back, so only
            // the folder change made in the dialog brings this record into the grid.
            CatRegistry.Instance.SetDataFolder(otherData);
            TestEnvironment.WriteUnit("34-567890", TestEnvironment.Record(1, 3, 2026, 10, 0, 0, 1234));
            CatRegistry.Instance.SetDataFolder(data);
            WriteSelection("34-567890", "01/03/2026");
            // The record's time taken as UTC, from which the expected time in the chosen zone is
            // worked out.
            DateTime loggedUtc = new DateTime(2026, 3, 1, 10, 0, 0, DateTimeKind.Utc);

            using (CatDataForm form = new CatDataForm())
            using (OptionsForm options = new OptionsForm())
            {
                bool? hiddenAtReload = null;
                options.SetDisplayEvent((sender, e) =>
                {
                    hiddenAtReload = !options.Visible;
                    DialogDriver.Reload(form);
                });
                TimeZoneInfo zone = null;
                DialogResult result = DialogDriver.Run(options, () =>
                {
                    ComboBox dateFormat = DialogDriver.Find<ComboBox>(options, "dateFormatComboBox");
                    ComboBox depthFormat = DialogDriver.Find<ComboBox>(options, "depthFormatComboBox");
                    ComboBox timeZone = DialogDriver.Find<ComboBox>(options, "timeZoneComboBox");
                    TextBox dataFolder = DialogDriver.Find<TextBox>(options, "dataFolderTextBox");
                    // The dialog opens on the saved values; each item's Tag holds the enum name
                    // or, for the zone, the zone's display name.
                    Assert.Equal(DateFormat.Format_DDMMYYYY.ToString(), ((ComboBoxItem)dateFormat.SelectedItem).Tag);
                    Assert.Equal(DepthFormat.Format_Metric.ToString(), ((ComboBoxItem)depthFormat.SelectedItem).Tag);
                    // None saved: local time.
                    Assert.Equal(string.Empty, ((ComboBoxItem)timeZone.SelectedItem).Tag);
                    Assert.Equal(data, dataFolder.Text);

                    dateFormat.SelectedItem = dateFormat.Items.Cast<ComboBoxItem>().Single(item => item.Tag == DateFormat.Format_YYYYMMDD.ToString());
                    depthFormat.SelectedItem = depthFormat.Items.Cast<ComboBoxItem>().Single(item => item.Tag == DepthFormat.Format_Imperial.ToString());
                    // A zone whose time differs from UTC then; the load takes the first zone
                    // with the item's display name.
                    ComboBoxItem zoneItem = timeZone.Items.Cast<ComboBoxItem>().First(item => item.Tag.Length > 0 &&
                        TimeZoneInfo.GetSystemTimeZones().First(candidate => candidate.DisplayName == item.Tag).GetUtcOffset(loggedUtc) != TimeSpan.Zero);
                    timeZone.SelectedItem = zoneItem;
                    // The expected zone, found the same way the load finds it.
                    zone = TimeZoneInfo.GetSystemTimeZones().First(candidate => candidate.DisplayName == zoneItem.Tag);
                    dataFolder.Text = otherData;
                    DialogDriver.Click(options, "okButton");
                });
                Assert.Equal(DialogResult.OK, result);
                Assert.True(hiddenAtReload);

                // OK has written each choice to the registry.
                Assert.Equal(DateFormat.Format_YYYYMMDD, CatRegistry.Instance.GetDateFormat());
                Assert.Equal(DepthFormat.Format_Imperial, CatRegistry.Instance.GetDepthFormat());
                string savedZone = string.Empty;
                Assert.True(CatRegistry.Instance.GetTimeZone(ref savedZone));
                Assert.Equal(zone.DisplayName, savedZone);
                string savedFolder = string.Empty;
                Assert.True(CatRegistry.Instance.GetDataFolder(ref savedFolder));
                Assert.Equal(otherData, savedFolder);
                // The chosen date format is also applied to the current culture's short date
                // pattern.
                Assert.Equal("yyyy/MM/dd", CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);

                // The reload: the other folder's unit, in the zone's time, in feet, with dates in
                // the new format.
                DataRow row = Table.Instance.mDataTable.Rows.Cast<DataRow>().Single();
                DateTime shown = TimeZoneInfo.ConvertTimeFromUtc(loggedUtc, zone);
                Assert.Equal("34-567890", row["#1195"]);
                Assert.Equal(shown.Date, row["#1308"]);
                Assert.Equal(shown.ToString("HH:mm:ss", Invariant), row["#1317"]);
                // Depth in feet: 1234 / 304.8 = 4.0486, shown as 4.05.
                Assert.Equal((1234 / 304.8).ToString("0.00"), row["#1349"]);
                // #2044 is a date held as text in the new yyyy/MM/dd format.
                Assert.Equal("2026/03/01", row["#2044"]);

                // Opened again, it shows the saved values; Cancel changes nothing.
                hiddenAtReload = null;
                result = DialogDriver.Run(options, () =>
                {
                    ComboBox dateFormat = DialogDriver.Find<ComboBox>(options, "dateFormatComboBox");
                    Assert.Equal(DateFormat.Format_YYYYMMDD.ToString(), ((ComboBoxItem)dateFormat.SelectedItem).Tag);
                    Assert.Equal(DepthFormat.Format_Imperial.ToString(), ((ComboBoxItem)DialogDriver.Find<ComboBox>(options, "depthFormatComboBox").SelectedItem).Tag);
                    Assert.Equal(zone.DisplayName, ((ComboBoxItem)DialogDriver.Find<ComboBox>(options, "timeZoneComboBox").SelectedItem).Tag);
                    Assert.Equal(otherData, DialogDriver.Find<TextBox>(options, "dataFolderTextBox").Text);
                    // Changes that Cancel must discard.
                    dateFormat.SelectedIndex = 0;
                    DialogDriver.Find<TextBox>(options, "dataFolderTextBox").Text = data;
                    DialogDriver.Click(options, "cancelButton");
                });
                Assert.Equal(DialogResult.Cancel, result);
                Assert.Null(hiddenAtReload);
                Assert.Equal(DateFormat.Format_YYYYMMDD, CatRegistry.Instance.GetDateFormat());
                CatRegistry.Instance.GetDataFolder(ref savedFolder);
                Assert.Equal(otherData, savedFolder);
            }
        }

        [Fact]
        public void KmlOptionsAreEveryValueThatTheExportReads()
        {
            TestEnvironment.Reset();
            // Each key is both the dialog's control name and the registry value its getter reads
            // (GetKmlIconScale reads KmlIconScale); the values cover text, numbers, a path, a
            // Boolean and combo box items.
            Dictionary<string, string> changes = new Dictionary<string, string>
            {
                { "KmlIconScale", "15" },
                { "KmlLineColourRed", "128" },
                { "KmlIconPath", "/icons/pin.png" },
                { "KmlFilterSample", "3" },
                { "KmlDataDepth", "False" },
                { "KmlSpecialField", CommonData.mszDevMarkerTypesNames },
                { "KmlLabelFormat", CommonData.mszCustomLabelData },
                { "KmlTagFormat", Resource.GetResourceString(22058) }
            };

            using (KMLOptionsForm kml = new KMLOptionsForm())
            {
                DialogResult result = DialogDriver.Run(kml, () =>
                {
                    foreach (KeyValuePair<string, string> change in changes)
                    {
                        Control box = DialogDriver.Find<Control>(kml, change.Key);
                        ComboBox comboBox = box as ComboBox;
                        if (comboBox != null)
                        {
                            // Combo boxes are set by item, so the value has to be one of their
                            // items; other controls take the text directly.
                            comboBox.SelectedItem = change.Value;
                        }
                        else
                        {
                            box.Text = change.Value;
                        }
                        // The control shows the value, which fails when a combo box had no such
                        // item to select.
                        Assert.Equal(change.Value, box.Text);
                    }
                    DialogDriver.Click(kml, "okButton");
                });
                Assert.Equal(DialogResult.OK, result);
            }

            // Every GetKml… value is saved, the changed ones as changed, the others as defaults
            // that convert as the export converts them.
            MethodInfo[] getters = typeof(CatRegistry).GetMethods().Where(method => method.Name.StartsWith("GetKml")).ToArray();
            Assert.Equal(CatRegistry.KmlValueNames.Length, getters.Length);
            foreach (MethodInfo getter in getters)
            {
                // Strips the Get prefix, leaving the value name.
                string name = getter.Name.Substring(3);
                // The getter's value parameter is by reference; Invoke copies its result back into
                // arguments[0] and returns whether the value was found.
                object[] arguments = { string.Empty };
                Assert.True((bool)getter.Invoke(CatRegistry.Instance, arguments), name);
                string value = (string)arguments[0];
                string expected;
                if (changes.TryGetValue(name, out expected))
                {
                    Assert.Equal(expected, value);
                }
                // Booleans must parse, and Convert.ToBoolean throws for any other text, which
                // fails the test.
                if (name.StartsWith("KmlData") || name == "KmlDisplayLine" || name == "KmlFilterDataLogs")
                {
                    Convert.ToBoolean(value);
                }
                else if (name == "KmlSpecialField")
                {
                    Assert.Contains(value, new[] { CommonData.mszGearMarkerTypesNames, CommonData.mszDevMarkerTypesNames, CommonData.mszCustomMarkerTypesNames });
                }
                else if (name == "KmlLabelFormat")
                {
                    Assert.Contains(value, new[] { CommonData.mszCustomLabelData, CommonData.mszNumberLabelData });
                }
                else if (name != "KmlTagFormat" && !name.EndsWith("Path"))
                {
                    int number = Convert.ToInt32(value);
                    Assert.InRange(number, name == "KmlFilterSample" ? 1 : 0, name.Contains("Colour") ? 255 : int.MaxValue);
                }
            }

            // Opened again, it shows the saved values; Cancel changes nothing.
            using (KMLOptionsForm kml = new KMLOptionsForm())
            {
                DialogResult result = DialogDriver.Run(kml, () =>
                {
                    foreach (KeyValuePair<string, string> change in changes)
                    {
                        Assert.Equal(change.Value, DialogDriver.Find<Control>(kml, change.Key).Text);
                    }
                    // A change that Cancel must discard, checked against the saved 15 below.
                    DialogDriver.Find<TextBox>(kml, "KmlIconScale").Text = "20";
                    DialogDriver.Click(kml, "cancelButton");
                });
                Assert.Equal(DialogResult.Cancel, result);
            }
            string iconScale = string.Empty;
            CatRegistry.Instance.GetKmlIconScale(ref iconScale);
            Assert.Equal("15", iconScale);
        }

        [Fact]
        public void FilterTreeComparerOrdersDatesByDateInTheSavedFormatElseByText()
        {
            TestEnvironment.Reset();
            TreeNode folder = new TreeNode("folder");
            TreeNode unit = folder.Nodes.Add("12-345678");
            // Three dates that sort differently in each of the two formats.
            TreeNode[] dates = new[] { "01/02/2026", "12/01/2025", "02/01/2026" }.Select(text => unit.Nodes.Add(text)).ToArray();
            DataFilterTreeViewComparer comparer = new DataFilterTreeViewComparer();

            // The comparer reads the saved format at each comparison: in DDMMYYYY these are 1 Feb
            // 2026, 12 Jan 2025 and 2 Jan 2026.
            CatRegistry.Instance.SetDateFormat(DateFormat.Format_DDMMYYYY);
            Array.Sort(dates, comparer);
            Assert.Equal(new[] { "12/01/2025", "02/01/2026", "01/02/2026" }, dates.Select(date => date.Text));

            // The same nodes in MMDDYYYY: 2 Jan 2026, 1 Dec 2025 and 1 Feb 2026.
            CatRegistry.Instance.SetDateFormat(DateFormat.Format_MMDDYYYY);
            Array.Sort(dates, comparer);
            Assert.Equal(new[] { "12/01/2025", "01/02/2026", "02/01/2026" }, dates.Select(date => date.Text));

            // A text that is no date in the format, and the nodes above the dates, by text.
            TreeNode notADate = unit.Nodes.Add("31/12/2025");
            // dates[0] is now 12/01/2025, and 31/12/2025 has no month 31 in MMDDYYYY, so both
            // orders fall back to text; signs are compared because Compare may return any negative
            // or positive number.
            Assert.Equal(Math.Sign(string.Compare("31/12/2025", "12/01/2025")), Math.Sign(comparer.Compare(notADate, dates[0])));
            Assert.Equal(Math.Sign(string.Compare("12/01/2025", "31/12/2025")), Math.Sign(comparer.Compare(dates[0], notADate)));
            TreeNode otherUnit = folder.Nodes.Add("01-000001");
            // Unit nodes sort by text: 01-000001 comes before 12-345678.
            Assert.True(comparer.Compare(otherUnit, unit) < 0);
            Assert.True(comparer.Compare(unit, otherUnit) > 0);
        }
    }
}
