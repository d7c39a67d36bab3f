/*
 * Edits four settings kept in CatRegistry and applies the saved date format to the program's
 * culture. The constructor fills the combo boxes once with ComboBoxItem entries whose Tag holds
 * the stored value. Each time the form becomes visible, the stored values are selected again by
 * Tag, so edits dropped by Cancel do not show at the next opening. OK checks the folder, writes
 * each value through CatRegistry, applies the date format again and calls the base class's Accept.
 * ApplyDateFormat is public and static, and besides setting the culture it replaces the shared
 * table with an empty one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CatCommon.CatRegistry;
using CatCommon.CommonData;
using CatCommon.ExceptionLog;
using CatCommon.LanguageData;

namespace CatDataCollector.OptionsForm
{
    /// <summary>
    /// The general settings: date format, depth format, time zone and data folder. It opens on
    /// the saved values; OK saves them and, once the dialog has closed, raises the display event,
    /// so the grid reloads with them.
    /// </summary>
    public class OptionsForm : DisplayDialog
    {
        private Label dateFormatLabel;
        private ComboBox dateFormatComboBox;
        private Label depthFormatLabel;
        private ComboBox depthFormatComboBox;
        private Label timeZoneLabel;
        private ComboBox timeZoneComboBox;
        private Label dataFolderLabel;
        private TextBox dataFolderTextBox;
        private Button browseButton;
        private Button okButton;
        private Button cancelButton;

        public OptionsForm()
        {
            InitializeComponent();
            this.Text = LanguageData.Instance.GetTagFromName("CCO_006_0000_OptionsForm", this.Text);
            dateFormatLabel.Text = LanguageData.Instance.GetTagFromName("CCO_006_0001_OptionsForm", dateFormatLabel.Text);
            depthFormatLabel.Text = LanguageData.Instance.GetTagFromName("CCO_006_0002_OptionsForm", depthFormatLabel.Text);
            timeZoneLabel.Text = LanguageData.Instance.GetTagFromName("CCO_006_0003_OptionsForm", timeZoneLabel.Text);
            dataFolderLabel.Text = LanguageData.Instance.GetTagFromName("CCO_006_0004_OptionsForm", dataFolderLabel.Text);
            okButton.Text = LanguageData.Instance.GetTagFromName("CCO_006_0005_OptionsForm", okButton.Text);
            cancelButton.Text = LanguageData.Instance.GetTagFromName("CCO_006_0006_OptionsForm", cancelButton.Text);
            // The choices must exist before ShowSavedOptions selects among them on the first show.
            AddChoices();
            // Building the dialog applies the saved date format too, and that also swaps the
            // shared table for an empty one.
            ApplyDateFormat();
        }

        private void InitializeComponent()
        {
            this.dateFormatLabel = new System.Windows.Forms.Label();
            this.dateFormatComboBox = new System.Windows.Forms.ComboBox();
            this.depthFormatLabel = new System.Windows.Forms.Label();
            this.depthFormatComboBox = new System.Windows.Forms.ComboBox();
            this.timeZoneLabel = new System.Windows.Forms.Label();
            this.timeZoneComboBox = new System.Windows.Forms.ComboBox();
            this.dataFolderLabel = new System.Windows.Forms.Label();
            this.dataFolderTextBox = new System.Windows.Forms.TextBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // dateFormatLabel
            // 
            this.dateFormatLabel.Location = new System.Drawing.Point(12, 15);
            this.dateFormatLabel.Name = "dateFormatLabel";
            this.dateFormatLabel.Size = new System.Drawing.Size(90, 20);
            this.dateFormatLabel.Text = "Date format";
            // 
            // dateFormatComboBox
            // 
            this.dateFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dateFormatComboBox.Location = new System.Drawing.Point(108, 12);
            this.dateFormatComboBox.Name = "dateFormatComboBox";
            this.dateFormatComboBox.Size = new System.Drawing.Size(150, 21);
            this.dateFormatComboBox.TabIndex = 0;
            // 
            // depthFormatLabel
            // 
            this.depthFormatLabel.Location = new System.Drawing.Point(12, 42);
            this.depthFormatLabel.Name = "depthFormatLabel";
            this.depthFormatLabel.Size = new System.Drawing.Size(90, 20);
            this.depthFormatLabel.Text = "Depth format";
            // 
            // depthFormatComboBox
            // 
            this.depthFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.depthFormatComboBox.Location = new System.Drawing.Point(108, 39);
            this.depthFormatComboBox.Name = "depthFormatComboBox";
            this.depthFormatComboBox.Size = new System.Drawing.Size(150, 21);
            this.depthFormatComboBox.TabIndex = 1;
            // 
            // timeZoneLabel
            // 
            this.timeZoneLabel.Location = new System.Drawing.Point(12, 69);
            this.timeZoneLabel.Name = "timeZoneLabel";
            this.timeZoneLabel.Size = new System.Drawing.Size(90, 20);
            this.timeZoneLabel.Text = "Time zone";
            // 
            // timeZoneComboBox
            // 
            this.timeZoneComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.timeZoneComboBox.Location = new System.Drawing.Point(108, 66);
            this.timeZoneComboBox.MaxDropDownItems = 20;
            this.timeZoneComboBox.Name = "timeZoneComboBox";
            this.timeZoneComboBox.Size = new System.Drawing.Size(330, 21);
            this.timeZoneComboBox.TabIndex = 2;
            // 
            // dataFolderLabel
            // 
            this.dataFolderLabel.Location = new System.Drawing.Point(12, 96);
            this.dataFolderLabel.Name = "dataFolderLabel";
            this.dataFolderLabel.Size = new System.Drawing.Size(90, 20);
            this.dataFolderLabel.Text = "Data folder";
            // 
            // dataFolderTextBox
            // 
            this.dataFolderTextBox.Location = new System.Drawing.Point(108, 93);
            this.dataFolderTextBox.Name = "dataFolderTextBox";
            this.dataFolderTextBox.Size = new System.Drawing.Size(294, 20);
            this.dataFolderTextBox.TabIndex = 3;
            // 
            // browseButton
            // 
            this.browseButton.Location = new System.Drawing.Point(408, 92);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(30, 22);
            this.browseButton.TabIndex = 4;
            this.browseButton.Text = "...";
            this.browseButton.Click += new System.EventHandler(this.BrowseDataFolder);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(282, 128);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.SaveOptions);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(363, 128);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "Cancel";
            // 
            // OptionsForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(450, 163);
            this.Controls.Add(this.dateFormatLabel);
            this.Controls.Add(this.dateFormatComboBox);
            this.Controls.Add(this.depthFormatLabel);
            this.Controls.Add(this.depthFormatComboBox);
            this.Controls.Add(this.timeZoneLabel);
            this.Controls.Add(this.timeZoneComboBox);
            this.Controls.Add(this.dataFolderLabel);
            this.Controls.Add(this.dataFolderTextBox);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Options";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The choices of the three combo boxes; each item's Tag is the value that is saved.
        /// </summary>
        private void AddChoices()
        {
            foreach (DateFormat format in Enum.GetValues(typeof(DateFormat)))
            {
                // The item shows the format's pattern in upper case. Its Tag is the enum name,
                // which SaveOptions turns back into the value with Enum.Parse.
                dateFormatComboBox.Items.Add(new ComboBoxItem(Date.Pattern(format).ToUpperInvariant(), format.ToString()));
            }

            depthFormatComboBox.Items.Add(new ComboBoxItem(LanguageData.Instance.GetTagFromName("CCO_006_0010_OptionsForm", "Metric (m)"), DepthFormat.Format_Metric.ToString()));
            depthFormatComboBox.Items.Add(new ComboBoxItem(LanguageData.Instance.GetTagFromName("CCO_006_0011_OptionsForm", "Imperial (ft)"), DepthFormat.Format_Imperial.ToString()));

            // The load takes the local zone when no zone has the saved name, so an empty name
            // stands for it. Under Mono several zones share a display name (an abbreviation such
            // as "GMT"); the load takes the first zone with the name, so each name is offered once,
            // as that zone.
            timeZoneComboBox.Items.Add(new ComboBoxItem(
                string.Format("{0} ({1})", LanguageData.Instance.GetTagFromName("CCO_006_0012_OptionsForm", "Local time"), TimeZoneInfo.Local.Id), string.Empty));
            HashSet<string> names = new HashSet<string>();
            foreach (TimeZoneInfo zone in TimeZoneInfo.GetSystemTimeZones())
            {
                // Zones with an empty display name are left out, because an empty Tag already
                // stands for the local zone.
                if (!string.IsNullOrEmpty(zone.DisplayName) && names.Add(zone.DisplayName))
                {
                    // The stored value is the display name, not the Id; the Id appears only in the
                    // item's text.
                    timeZoneComboBox.Items.Add(new ComboBoxItem(ZoneText(zone), zone.DisplayName));
                }
            }
        }

        /// <summary>
        /// Windows' display names ("(UTC+01:00) Amsterdam, ...") say it all; Mono's are
        /// abbreviations, so the zone's offset and id go with them.
        /// </summary>
        private static string ZoneText(TimeZoneInfo zone)
        {
            if (zone.DisplayName.StartsWith("(UTC") || zone.DisplayName.StartsWith("(GMT"))
            {
                return zone.DisplayName;
            }
            // The base offset is used, so daylight saving is not shown. An offset of -03:30 gives
            // a "-" sign and the duration 03:30, so the text reads "(UTC-03:30) Id (DisplayName)".
            TimeSpan offset = zone.BaseUtcOffset;
            return string.Format(CultureInfo.InvariantCulture, "(UTC{0}{1:hh\\:mm}) {2} ({3})",
                offset < TimeSpan.Zero ? "-" : "+", offset.Duration(), zone.Id, zone.DisplayName);
        }

        /// <summary>
        /// Each time the dialog opens it shows the saved values.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
            {
                ShowSavedOptions();
            }
            // The saved values are in place before the base call, which is where the display event
            // is raised on hide.
            base.OnVisibleChanged(e);
        }

        private void ShowSavedOptions()
        {
            try
            {
                SelectTag(dateFormatComboBox, CatRegistry.Instance.GetDateFormat().ToString());
                SelectTag(depthFormatComboBox, CatRegistry.Instance.GetDepthFormat().ToString());

                // A saved name that no zone has loads as the local zone, and shows so.
                string timeZone = string.Empty;
                CatRegistry.Instance.GetTimeZone(ref timeZone);
                // An empty saved name matches the local-time item, whose Tag is empty.
                SelectTag(timeZoneComboBox, timeZone);

                string dataFolder = string.Empty;
                CatRegistry.Instance.GetDataFolder(ref dataFolder);
                // The folder is shown as stored; it is checked only when OK is pressed.
                dataFolderTextBox.Text = dataFolder;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OptionsForm.ShowSavedOptions", ex);
            }
        }

        /// <summary>
        /// Selects the item whose Tag is the value, or the first item when none is.
        /// </summary>
        private static void SelectTag(ComboBox comboBox, string value)
        {
            int index = 0;
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                // Tags are strings, so == compares their text.
                if (((ComboBoxItem)comboBox.Items[i]).Tag == value)
                {
                    index = i;
                    break;
                }
            }
            // An empty combo box is left with no selection rather than being given index 0.
            comboBox.SelectedIndex = comboBox.Items.Count > 0 ? index : -1;
        }

        private static string SelectedTag(ComboBox comboBox)
        {
            ComboBoxItem item = comboBox.SelectedItem as ComboBoxItem;
            // An empty Tag from the date or depth box makes Enum.Parse throw in SaveOptions; that
            // error is logged and the dialog stays open.
            return item == null ? string.Empty : item.Tag;
        }

        private void BrowseDataFolder(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = dataFolderLabel.Text;
                // A missing folder is not passed to the dialog, which then opens at its own
                // default location.
                if (Directory.Exists(dataFolderTextBox.Text))
                {
                    dialog.SelectedPath = dataFolderTextBox.Text;
                }
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    dataFolderTextBox.Text = dialog.SelectedPath;
                }
            }
        }

        private void SaveOptions(object sender, EventArgs e)
        {
            try
            {
                // An empty folder passes the check below and is saved as empty.
                string dataFolder = dataFolderTextBox.Text.Trim();
                // OK has no DialogResult of its own, so returning here before Accept keeps the
                // dialog open while the user corrects the folder.
                if (dataFolder.Length > 0 && !Directory.Exists(dataFolder))
                {
                    string title = LanguageData.Instance.GetTagFromName("LOC_MESSAGEBOX_TITLE_ERROR", "Error");
                    string message = LanguageData.Instance.GetTagFromName("CCO_006_0020_OptionsForm", "The data folder does not exist:");
                    MessageBox.Show(this, message + Environment.NewLine + dataFolder, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    dataFolderTextBox.Focus();
                    return;
                }

                CatRegistry.Instance.SetDateFormat((DateFormat)Enum.Parse(typeof(DateFormat), SelectedTag(dateFormatComboBox)));
                CatRegistry.Instance.SetDepthFormat((DepthFormat)Enum.Parse(typeof(DepthFormat), SelectedTag(depthFormatComboBox)));
                CatRegistry.Instance.SetTimeZone(SelectedTag(timeZoneComboBox));
                CatRegistry.Instance.SetDataFolder(dataFolder);
                // This runs after SetDateFormat so that it reads the new format. The empty table
                // it creates is filled by the reload that follows the display event.
                ApplyDateFormat();
                Accept();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OptionsForm.SaveOptions", ex);
            }
        }

        /// <summary>
        /// Makes the program's culture write and read short dates in the saved date format, so
        /// that the grid's date cells (DateTime values) show, export and read back in it. The
        /// grid's table is made anew, since a table reads dates with the culture it was made in;
        /// the next load fills and binds it.
        /// </summary>
        public static void ApplyDateFormat()
        {
            // The clone is writable, whereas the current culture may be read-only.
            CultureInfo culture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
            // Fixing the separator makes each "/" in the pattern print as a slash, whatever
            // separator the culture had before.
            culture.DateTimeFormat.DateSeparator = "/";
            culture.DateTimeFormat.ShortDatePattern = Date.Pattern(CatRegistry.Instance.GetDateFormat());
            // Both the default culture for threads and the calling thread's culture are set to the
            // same object.
            CultureInfo.DefaultThreadCurrentCulture = culture;
            Thread.CurrentThread.CurrentCulture = culture;
            CatDataTable.CatDataTable.Instance.mDataTable = new DataTable();
        }
    }
}
