/*
 * Builds one labelled edit row per KML setting name at construction and writes them all back to
 * the registry when OK is pressed. The kind of each name, worked out from the name itself by
 * KindOf, decides whether its row gets a drop-down list or a text box, what it defaults to and
 * what OK accepts. Rows open on the saved value, with choices matched ignoring case to their
 * listed spelling, and fall back to a default otherwise. OK checks every row before saving any, so
 * one invalid entry leaves all saved values as they were.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using CatCommon.CommonData;
using CatCommon.LanguageData;

namespace CatCommon.KMLOptionsForm
{
    /// <summary>
    /// The settings that the KML export reads (CatRegistry.KmlValueNames), one row each: its name
    /// and its value. It opens on the saved values, or on values that the export can use where
    /// none is saved; OK checks and saves them all.
    /// </summary>
    public class KMLOptionsForm : Form
    {
        /// <summary>
        /// The plain tag format: any value other than the extended one.
        /// </summary>
        public const string PlainTagFormat = "Plain";

        /// <summary>
        /// The spellings stored for on/off settings; saved text that differs only in case is shown
        /// as these when the form opens.
        /// </summary>
        private const string True = "True";
        private const string False = "False";

        /// <summary>
        /// Decides the check OK applies: a Choice must be a listed value, a Colour 0 to 255, a
        /// Sample 1 or more, a Scale or Number 0 or more, and Text may be anything.
        /// </summary>
        private enum ValueKind
        {
            Text,
            Choice,
            Scale,
            Colour,
            Number,
            Sample
        }

        private Label promptLabel;
        private Panel valuesPanel;
        private Button okButton;
        private Button cancelButton;

        public KMLOptionsForm()
        {
            // InitializeComponent must run first, because the texts below and the rows built by
            // ShowSavedValues need the controls it creates.
            InitializeComponent();
            this.Text = LanguageData.LanguageData.Instance.GetTagFromName("CCO_007_0000_KMLOptionsForm", this.Text);
            promptLabel.Text = LanguageData.LanguageData.Instance.GetTagFromName("CCO_007_0001_KMLOptionsForm", promptLabel.Text);
            okButton.Text = LanguageData.LanguageData.Instance.GetTagFromName("CCO_007_0004_KMLOptionsForm", okButton.Text);
            cancelButton.Text = LanguageData.LanguageData.Instance.GetTagFromName("CCO_007_0005_KMLOptionsForm", cancelButton.Text);
            ShowSavedValues();
        }

        private void InitializeComponent()
        {
            this.promptLabel = new System.Windows.Forms.Label();
            this.valuesPanel = new System.Windows.Forms.Panel();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // promptLabel
            // 
            this.promptLabel.Location = new System.Drawing.Point(9, 9);
            this.promptLabel.Name = "promptLabel";
            this.promptLabel.Size = new System.Drawing.Size(460, 20);
            this.promptLabel.Text = "Scales are in tenths (10 = 1.0), colours 0 to 255.";
            // 
            // valuesPanel
            // 
            this.valuesPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valuesPanel.AutoScroll = true;
            this.valuesPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valuesPanel.Location = new System.Drawing.Point(12, 32);
            this.valuesPanel.Name = "valuesPanel";
            this.valuesPanel.Size = new System.Drawing.Size(460, 420);
            this.valuesPanel.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(316, 460);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.SaveValues);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(397, 460);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            // 
            // KMLOptionsForm
            // 
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(484, 495);
            this.Controls.Add(this.promptLabel);
            this.Controls.Add(this.valuesPanel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "KMLOptionsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "KML Options";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// What kind of value the name holds, which the export's conversions fix.
        /// </summary>
        private static ValueKind KindOf(string name)
        {
            // The tests run in this order and the first match wins. Choices come before the name
            // tests, so "KmlDataDepth" is a Choice rather than a Number, and
            // "KmlLabelColourOpacity" is a Colour because it contains "Colour". For example,
            // "KmlSpecialScale" is a Scale and "KmlFilterPrecision" a Number.
            if (Choices(name) != null)
            {
                return ValueKind.Choice;
            }
            if (name == "KmlIconPath" || name == "KmlSpecialPath")
            {
                return ValueKind.Text;
            }
            if (name.EndsWith("Scale"))
            {
                return ValueKind.Scale;
            }
            if (name.Contains("Colour"))
            {
                return ValueKind.Colour;
            }
            if (name == "KmlFilterSample")
            {
                return ValueKind.Sample;
            }
            return ValueKind.Number;
        }

        /// <summary>
        /// The values that the export compares with, for the names that take one of them; null for
        /// the others.
        /// </summary>
        private static string[] Choices(string name)
        {
            switch (name)
            {
                case "KmlSpecialField":
                    return new[] { CommonData.CommonData.mszGearMarkerTypesNames, CommonData.CommonData.mszDevMarkerTypesNames, CommonData.CommonData.mszCustomMarkerTypesNames };
                case "KmlLabelFormat":
                    return new[] { CommonData.CommonData.mszNumberLabelData, CommonData.CommonData.mszCustomLabelData };
                case "KmlTagFormat":
                    // The second choice is the resource text itself, so that text is what is saved
                    // for the extended format.
                    return new[] { PlainTagFormat, Resource.GetResourceString(22058) };
                case "KmlDisplayLine":
                case "KmlFilterDataLogs":
                    return new[] { True, False };
                default:
                    // Every name starting with "KmlData" is an on/off choice, so a new name of
                    // that form needs no case of its own.
                    return name.StartsWith("KmlData") ? new[] { True, False } : null;
            }
        }

        /// <summary>
        /// The value used where none is saved: one that the export can use.
        /// </summary>
        private static string DefaultValue(string name)
        {
            // These explicit cases come first where the kind's default would differ; for example,
            // KmlFilterDataLogs would otherwise get Choices[0], which is "True".
            switch (name)
            {
                case "KmlIconPath":
                    return "http://maps.google.com/mapfiles/kml/pushpin/ylw-pushpin.png";
                case "KmlSpecialPath":
                    return "http://maps.google.com/mapfiles/kml/pushpin/red-pushpin.png";
                case "KmlLineWidth":
                    return "2";
                case "KmlFilterPrecision":
                    return "99";
                case "KmlFilterSatellites":
                    return "0";
                case "KmlFilterSample":
                    return "1";
                case "KmlFilterDataLogs":
                    return False;
            }
            switch (KindOf(name))
            {
                case ValueKind.Choice:
                    // The first listed value: "True" for the other on/off names, "GEAR Marker" for
                    // the special field, "Number" for the label format and "Plain" for the tag
                    // format.
                    return Choices(name)[0];
                case ValueKind.Scale:
                    // "10" is a scale of 1.0, since scales are in tenths.
                    return "10";
                case ValueKind.Colour:
                    return "255";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The saved value, or the default where none is saved or a choice is not one of its
        /// values.
        /// </summary>
        private static string SavedValue(string name)
        {
            string value = string.Empty;
            if (!CatRegistry.CatRegistry.Instance.GetValue(name, ref value))
            {
                return DefaultValue(name);
            }
            string[] choices = Choices(name);
            if (choices != null)
            {
                // The saved text is trimmed and compared ignoring case, and the listed spelling is
                // returned; for example, saved "true " shows as "True". Text that matches no
                // choice gives the default, while non-choice values are returned exactly as saved.
                string choice = choices.FirstOrDefault(item => string.Equals(item, value.Trim(), StringComparison.OrdinalIgnoreCase));
                return choice ?? DefaultValue(name);
            }
            return value;
        }

        /// <summary>
        /// One row for each value: its name, and a box named after it that holds its value, a
        /// drop-down list where the export compares with given values.
        /// </summary>
        private void ShowSavedValues()
        {
            // Layout is suspended while the rows are added and resumed without a layout pass,
            // since every position is set by hand.
            valuesPanel.SuspendLayout();
            // Rows are 26 pixels apart starting 3 down, so row n (counting from 0) sits at 3 +
            // 26n; the panel's AutoScroll reaches rows below its height.
            int top = 3;
            int tabIndex = 0;
            foreach (string name in CatRegistry.CatRegistry.KmlValueNames)
            {
                Label nameLabel = new Label();
                nameLabel.Location = new System.Drawing.Point(3, top + 3);
                // The "Label" suffix keeps the label's name from clashing with the value box,
                // which SaveValues looks up by the bare setting name.
                nameLabel.Name = name + "Label";
                nameLabel.Size = new System.Drawing.Size(220, 20);
                // The setting name serves both as the language tag and as the text passed along
                // with it.
                nameLabel.Text = LanguageData.LanguageData.Instance.GetTagFromName(name, name);

                Control valueBox;
                string[] choices = Choices(name);
                if (choices != null)
                {
                    ComboBox comboBox = new ComboBox();
                    // DropDownList stops free typing. SavedValue returns one of the listed items
                    // for every choice name, so SelectedItem always finds a match.
                    comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                    comboBox.Items.AddRange(choices);
                    comboBox.SelectedItem = SavedValue(name);
                    valueBox = comboBox;
                }
                else
                {
                    TextBox textBox = new TextBox();
                    textBox.Text = SavedValue(name);
                    valueBox = textBox;
                }
                valueBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                valueBox.Location = new System.Drawing.Point(226, top);
                valueBox.Name = name;
                // The box fills the panel from the label column to 6 pixels short of its edge, and
                // the right anchor keeps it filling when the form is resized.
                valueBox.Size = new System.Drawing.Size(valuesPanel.ClientSize.Width - 226 - 6, 21);
                valueBox.TabIndex = tabIndex++;

                valuesPanel.Controls.Add(nameLabel);
                valuesPanel.Controls.Add(valueBox);
                top += 26;
            }
            valuesPanel.ResumeLayout(false);
        }

        /// <summary>
        /// Whether the value is one that the export can use, as it converts it.
        /// </summary>
        private static bool IsValid(string name, string value)
        {
            int number;
            // Parsed once for all numeric kinds. Empty or non-integer text fails, so numeric
            // fields cannot be left blank; a sign is allowed, so "-3" parses but is rejected
            // below.
            bool isNumber = int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number);
            switch (KindOf(name))
            {
                case ValueKind.Choice:
                    // The comparison is case sensitive, which works because the drop-down offers
                    // only the listed spellings.
                    return Choices(name).Contains(value);
                case ValueKind.Scale:
                case ValueKind.Number:
                    return isNumber && number >= 0;
                case ValueKind.Colour:
                    return isNumber && number >= 0 && number <= 255;
                case ValueKind.Sample:
                    return isNumber && number >= 1;
                default:
                    return true;
            }
        }

        private void SaveValues(object sender, EventArgs e)
        {
            string[] names = CatRegistry.CatRegistry.KmlValueNames;
            string[] values = new string[names.Length];
            // The first pass only checks. It stops at the first bad value, after scrolling its box
            // into view and focusing it, and nothing has been written at that point.
            for (int i = 0; i < names.Length; i++)
            {
                Control valueBox = valuesPanel.Controls[names[i]];
                // Values are trimmed before both the check and the save, so " 12 " is stored as
                // "12".
                values[i] = valueBox.Text.Trim();
                if (!IsValid(names[i], values[i]))
                {
                    valuesPanel.ScrollControlIntoView(valueBox);
                    valueBox.Focus();
                    string title = LanguageData.LanguageData.Instance.GetTagFromName("LOC_MESSAGEBOX_TITLE_ERROR", "Error");
                    string message = LanguageData.LanguageData.Instance.GetTagFromName("CCO_007_0010_KMLOptionsForm", "This value cannot be used:");
                    MessageBox.Show(this, message + Environment.NewLine + names[i] + ": " + values[i], title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // The second pass writes every value, unchanged ones too, once all of them have
            // passed.
            for (int i = 0; i < names.Length; i++)
            {
                CatRegistry.CatRegistry.Instance.SetValue(names[i], values[i]);
            }
            // Setting DialogResult closes the modal form and reports OK to the caller; Cancel or
            // Esc closes it without saving.
            this.DialogResult = DialogResult.OK;
        }
    }
}
