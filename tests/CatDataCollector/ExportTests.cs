/*
 * Exercises the main window's exports to CSV, Excel and KML, along with the save dialog and the
 * wait dialog around them. ShowRows resets the environment, writes one unit's records for 1 March
 * 2026 with its selection, shows a CatDataForm whose load fills the grid, and selects rows. Export
 * then sets the private exportFileName, calls Output and disposes the form, so the file can be
 * read back and checked. SaveKmlSettings writes the KML settings straight to the registry before
 * the export reads them. StartExport instead runs the private StartExport under a timer that
 * answers message boxes as a user would.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using CatCommon.CatLoggingData;
using CatCommon.CatRegistry;
using CatCommon.CommonData;
using CatCommon.SelectionData;
using global::CatDataCollector;
using Microsoft.Win32;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Tests.CatDataCollector
{
    public class ExportTests
    {
        /// <summary>
        /// The current culture's list separator, which the CSV puts between fields and names in its
        /// sep= line.
        /// </summary>
        private static readonly string Separator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;

        /// <summary>
        /// Shows the window, whose load reads the records of 1 March 2026, and selects the rows
        /// of the given indexes.
        /// </summary>
        private static CatDataForm ShowRows(UnitLoggingData[] records, params int[] selected)
        {
            TestEnvironment.Reset();
            CatRegistry.Instance.SetTimeZone(TimeZoneInfo.Utc.DisplayName);
            TestEnvironment.WriteUnit("12-345678", records);
            // Selects 1 March 2026 for the unit, the day that Record writes.
            SelectionData.Write(new List<Selection> { new Selection { SerialNumber = "12-345678", Dates = { "01/03/2026" } } });
            CatDataForm form = new CatDataForm();
            form.Show();
            DataGridView grid = (DataGridView)TestEnvironment.Field("dataGrid").GetValue(form);
            // Cleared so that only the given rows end up selected, whatever the load left
            // selected.
            grid.ClearSelection();
            foreach (int index in selected)
            {
                grid.Rows[index].Selected = true;
            }
            return form;
        }

        /// <summary>
        /// Runs the export to a file of the extension in the data folder, as the menu's dialog does.
        /// </summary>
        private static string Export(CatDataForm form, string extension)
        {
            string file = Path.Combine(TestEnvironment.Folder, "data", "export" + extension);
            // Set by reflection in place of the save dialog's choice; the callers read the file as
            // soon as Output returns.
            TestEnvironment.Field("exportFileName").SetValue(form, file);
            form.Output();
            // Each form serves one export, since it is disposed here.
            form.Dispose();
            return file;
        }

        /// <summary>
        /// A record at 10:minute on 1 March with depth 1234; the defaults of 8 satellites and
        /// precision 1.5 pass the filter test's limits of 4 and 2.
        /// </summary>
        private static UnitLoggingData Record(int minute, eGpsFix type = eGpsFix.Normal, int satellites = 8, double precision = 1.5)
        {
            UnitLoggingData record = TestEnvironment.Record(1, 3, 2026, 10, minute, 0, 1234, type);
            record.GpsData.NumberSatellites = satellites;
            record.GpsData.HorizontalDilution = precision;
            return record;
        }

        /// <summary>
        /// Saves every KML setting, as the KML options dialog does, with the given names and values
        /// over plain ones: no data log filter, the route line on, black colours, scales 1.0.
        /// </summary>
        private static void SaveKmlSettings(params string[] namesAndValues)
        {
            // Colours get 0, scales 10 (1.0), KmlData… values False and everything else empty,
            // before the fixed values below.
            Dictionary<string, string> values = CatRegistry.KmlValueNames.ToDictionary(name => name,
                name => name.Contains("Colour") ? "0" : name.Contains("Scale") ? "10" : name.StartsWith("KmlData") ? "False" : "");
            values["KmlDisplayLine"] = "True";
            values["KmlLineWidth"] = "2";
            values["KmlFilterPrecision"] = "5";
            values["KmlFilterDataLogs"] = "False";
            values["KmlFilterSatellites"] = "0";
            values["KmlFilterSample"] = "1";
            values["KmlSpecialField"] = CommonData.mszGearMarkerTypesNames;
            values["KmlLabelFormat"] = CommonData.mszNumberLabelData;
            // Read as pairs of name then value; an odd count would index past the end.
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                values[namesAndValues[i]] = namesAndValues[i + 1];
            }
            // Writes straight to the key CatRegistry names, so the export reads these values
            // without the dialog being opened.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(CatRegistry.KeyName))
            {
                foreach (KeyValuePair<string, string> value in values)
                {
                    key.SetValue(value.Key, value.Value);
                }
            }
        }

        /// <summary>
        /// The KML elements are in the KML 2.2 namespace, so XPath names need the k prefix bound to
        /// it; an unprefixed name matches only elements in no namespace.
        /// </summary>
        private static XmlNodeList Select(XmlDocument kml, string path)
        {
            XmlNamespaceManager namespaces = new XmlNamespaceManager(kml.NameTable);
            namespaces.AddNamespace("k", "http://www.opengis.net/kml/2.2");
            return kml.SelectNodes(path, namespaces);
        }

        [Fact]
        public void CsvExportWritesTheSelectedRowsWithTheHeader()
        {
            // Three rows, with the first and last selected.
            CatDataForm form = ShowRows(new[] { Record(0), Record(1), Record(2) }, 0, 2);

            string[] lines = File.ReadAllLines(Export(form, ".csv"));

            // The sep= line, the header and one line for each selected row.
            Assert.Equal(4, lines.Length);
            Assert.Equal("sep=" + Separator, lines[0]);
            string[] header = lines[1].Split(new[] { Separator }, StringSplitOptions.None);
            Assert.Equal(new[] { "#1195", "#1222" }, header.Take(2));
            // Column 5 is the date (#1308) and column 6 the time, as the data row below shows.
            Assert.Equal("#1308", header[5]);
            string[] row = lines[3].Split(new[] { Separator }, StringSplitOptions.None);
            Assert.Equal(header.Length, row.Length);
            Assert.Equal("12-345678", row[0]);
            Assert.Equal(new DateTime(2026, 3, 1).ToShortDateString(), row[5]);
            // The last line is the third record, at 10:02.
            Assert.Equal("10:02:00", row[6]);
        }

        /// <summary>
        /// Runs the export as the menu's save dialog does, with a wait dialog up while the worker
        /// runs; answers a message box with OK and returns its title, null if none showed. A
        /// wait dialog still up after 20 seconds is closed and fails the test.
        /// </summary>
        private static string StartExport(CatDataForm form, string file)
        {
            TestEnvironment.Field("exportFileName").SetValue(form, file);
            Form waitForm = (Form)TestEnvironment.Field("waitForm").GetValue(form);
            string message = null;
            DateTime deadline = DateTime.Now.AddSeconds(20);
            // Stays MaxValue while no message box is open.
            DateTime shown = DateTime.MaxValue;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    // Any open form whose type name contains MessageBox counts as the box.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open.GetType().Name.Contains("MessageBox"));
                    // The box is answered after a while, as by a user, once its own message loop has idled.
                    shown = box == null ? DateTime.MaxValue : shown == DateTime.MaxValue ? DateTime.Now : shown;
                    // Answered on the first tick more than half a second after it showed, about
                    // ten 50 ms ticks later.
                    if (shown < DateTime.Now.AddSeconds(-0.5))
                    {
                        message = box.Text;
                        box.DialogResult = DialogResult.OK;
                    }
                    else if (DateTime.Now > deadline && waitForm.Visible)
                    {
                        waitForm.DialogResult = DialogResult.Abort;
                        message = "wait dialog stayed up";
                    }
                };
                timer.Start();
                // StartExport is private. The timer ticks only while a message loop runs on this
                // thread, as in the dialogs StartExport shows, and Invoke returns when StartExport
                // does.
                typeof(CatDataForm).GetMethod("StartExport", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            }
            // The wait dialog is gone and the main window can take focus again.
            Assert.False(waitForm.Visible);
            Assert.True(form.CanFocus);
            return message;
        }

        [Fact]
        public void ExportWhoseFileCanNotBeOpenedEndsAfterTheMessage()
        {
            // Enough rows that the wait dialog is up before the export ends, as for a user.
            CatDataForm form = ShowRows(Enumerable.Range(0, 300).Select(i => TestEnvironment.Record(1, 3, 2026, 10 + i / 60, i % 60, 0, 1234)).ToArray(), 0);
            string file = Path.Combine(TestEnvironment.Folder, "data", "export.csv");
            // An association, so the program tries to open the file, which Mono refuses for a data file.
            using (RegistryKey extension = Registry.ClassesRoot.CreateSubKey(".csv"))
            using (RegistryKey command = Registry.ClassesRoot.CreateSubKey(@"csvfile\shell\open\command"))
            {
                // The default value maps .csv to csvfile, whose open command passes the file as
                // %1.
                extension.SetValue(string.Empty, "csvfile");
                command.SetValue(string.Empty, "\"/usr/bin/soffice\" \"%1\"");
            }
            try
            {
                // Error is the title of the message shown when opening fails; the file is still
                // written, with the sep line, the header and one row.
                Assert.Equal("Error", StartExport(form, file));
                Assert.Equal(3, File.ReadAllLines(file).Length);
            }
            finally
            {
                // Removed even when an assertion fails, so other tests see no association.
                Registry.ClassesRoot.DeleteSubKeyTree(".csv");
                Registry.ClassesRoot.DeleteSubKeyTree("csvfile");
            }
            // The next export, with nothing to open it, shows no message.
            File.Delete(file);
            // Without an association there is no message, and a new file is written.
            Assert.Null(StartExport(form, file));
            Assert.True(File.Exists(file));
            form.Dispose();
        }

        [Fact]
        public void ExcelExportWritesAWorkbookWithFilterAndDateFormats()
        {
            // Two rows, with the second selected.
            CatDataForm form = ShowRows(new[] { Record(0), Record(1) }, 1);

            string file = Export(form, ".xls");

            // No text file is left beside the workbook.
            Assert.False(File.Exists(Path.ChangeExtension(file, ".txt")));
            using (FileStream stream = File.OpenRead(file))
            {
                HSSFWorkbook book = new HSSFWorkbook(stream);
                ISheet sheet = book.GetSheetAt(0);
                // LastRowNum is zero-based: the header and one data row.
                Assert.Equal(1, sheet.LastRowNum);
                Assert.Equal("#1308", sheet.GetRow(0).GetCell(5).StringCellValue);
                ICell date = sheet.GetRow(1).GetCell(5);
                Assert.Equal(new DateTime(2026, 3, 1), date.DateCellValue);
                Assert.Equal(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, date.CellStyle.GetDataFormatString());
                ICell time = sheet.GetRow(1).GetCell(6);
                // The time is stored as a fraction of a day: 10:01 is 601 / 1440 = 0.417361,
                // compared to 6 places.
                Assert.Equal(new TimeSpan(10, 1, 0).TotalDays, time.NumericCellValue, 6);
                Assert.Equal(CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern, time.CellStyle.GetDataFormatString());
                // The built-in name Excel keeps for an AutoFilter range, so the sheet has a
                // filter.
                Assert.NotNull(book.GetName("_FilterDatabase"));
            }
        }

        [Fact]
        public void KmlExportWritesStylesPlacemarksAndTheRouteLine()
        {
            CatDataForm form = ShowRows(new[] { Record(0), Record(1), Record(2) }, 0, 1);
            // Icon colour R 255, G 128, B 5 and label colour R 1, G 2, B 200, checked in aabbggrr
            // order at the end.
            SaveKmlSettings("KmlIconColourNormalRed", "255", "KmlIconColourNormalGreen", "128", "KmlIconColourNormalBlue", "5",
                "KmlLabelColourNormalRed", "1", "KmlLabelColourNormalGreen", "2", "KmlLabelColourNormalBlue", "200");

            XmlDocument kml = new XmlDocument();
            // The .html export holds KML, which loads as XML.
            kml.Load(Export(form, ".html"));

            Assert.Equal("http://www.google.com/kml/ext/2.2", kml.DocumentElement.GetAttribute("xmlns:gx"));
            XmlNodeList placemarks = Select(kml, "/k:kml/k:Document/k:Folder/k:Placemark");
            // Two points for the selected rows, plus the route line.
            Assert.Equal(3, placemarks.Count);
            Assert.Equal("1", placemarks[0]["name"].InnerText);
            Assert.Equal("10:01:00", placemarks[1]["time"].InnerText);
            // KML gives a point as longitude, latitude and altitude.
            Assert.Equal("-0.12,51.501,12", placemarks[1]["Point"]["coordinates"].InnerText);
            Assert.Equal("Route", placemarks[2]["name"].InnerText);
            // Style and StyleMap ids with the # that styleUrl puts before them; every styleUrl has
            // to name one of these ids.
            HashSet<string> ids = new HashSet<string>(Select(kml, "//k:Style/@id|//k:StyleMap/@id").Cast<XmlNode>().Select(id => "#" + id.Value));
            Assert.All(Select(kml, "//k:styleUrl").Cast<XmlNode>(), url => Assert.Contains(url.InnerText, ids));
            Assert.Contains("#routeLine", ids);
            // KML colours are aabbggrr.
            Assert.Equal("ff0580FF", Select(kml, "//k:Style[@id='pinNormal']/k:IconStyle/k:color")[0].InnerText);
            // Label: blue c8 (200), green 02, red 01.
            Assert.Equal("ffc80201", Select(kml, "//k:Style[@id='pinNormal']/k:LabelStyle/k:color")[0].InnerText);
        }

        [Fact]
        public void SelectLinesToFileOffersExcelBelowTheRowLimit()
        {
            CatDataForm form = ShowRows(new[] { Record(0) }, 0);
            SaveFileDialog dialog = (SaveFileDialog)TestEnvironment.Field("saveFileDialog").GetValue(form);
            using (Timer timer = new Timer { Interval = 50 })
            {
                // The save dialog is answered with Cancel once it shows.
                timer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().Where(open => open.Modal).ToList().ForEach(open => open.DialogResult = DialogResult.Cancel);
                timer.Start();
                ((ToolStripItem)TestEnvironment.Field("ExportSelectedMenuItem").GetValue(form)).PerformClick();
            }
            form.Dispose();
            // Checked after Cancel; with one row, both CSV and Excel are offered.
            Assert.Equal("CSV file (*.csv)|*.csv|Excel file (*.xls)|*.xls", dialog.Filter);
        }

        [Fact]
        public void KmlDescriptionShowsTheChosenDataInPlainAndExtendedFormat()
        {
            // An empty tag format first, then resource string 22058.
            foreach (string format in new[] { "", Resource.GetResourceString(22058) })
            {
                CatDataForm form = ShowRows(new[] { Record(0) }, 0);
                // Saved after ShowRows, because ShowRows runs Reset first.
                SaveKmlSettings("KmlDataDepth", "True", "KmlTagFormat", format);

                XmlDocument kml = new XmlDocument();
                kml.Load(Export(form, ".html"));

                string description = Select(kml, "//k:Placemark/k:description")[0].InnerText;
                // Depth 1234 is shown as 1.234 m with two decimals in the current culture.
                Assert.Contains("#12220: " + 1.234.ToString("0.00") + "m", description);
                // #22283 appears only when a tag format is set.
                Assert.Equal(format != "", description.Contains("#22283"));
            }
        }

        [Fact]
        public void KmlFilterKeepsEverySampledDataLogWithEnoughSatellitesAndPrecision()
        {
            CatDataForm form = ShowRows(new[]
            {
                Record(0), Record(1), Record(2), Record(3, satellites: 3), Record(4), Record(5, precision: 2.5),
                Record(6), Record(7, eGpsFix.Reference), Record(8), Record(9), Record(10, eGpsFix.AugTN)
            }, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10);
            // Every second data log, at least 4 satellites and precision at most 2: minute 3 with
            // 3 satellites and minute 5 with 2.5 fail, while the defaults of 8 and 1.5 pass.
            SaveKmlSettings("KmlFilterDataLogs", "True", "KmlFilterSample", "2", "KmlFilterSatellites", "4", "KmlFilterPrecision", "2");

            XmlDocument kml = new XmlDocument();
            kml.Load(Export(form, ".html"));

            // The reference row is no data log; of the others every second one is sampled (minutes
            // 1, 3, 5, 8 and 10), then the one with 3 satellites and the one of precision 2.5 are dropped.
            Assert.Equal(new[] { "10:01:00", "10:08:00", "10:10:00" },
                Select(kml, "//k:Placemark/k:time").Cast<XmlNode>().Select(time => time.InnerText));
        }
    }
}
