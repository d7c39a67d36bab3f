/*
 * Collects three texts in text boxes and, when Apply is clicked, passes them in one event argument
 * to the single handler registered through SetReferenceEvent. Nothing is raised while no handler
 * is set. At construction, each label and button caption is looked up by tag in the language data,
 * with the designer-set text passed along.
 */
using System;
using System.Windows.Forms;
using CatCommon.LanguageData;

namespace CatDataCollector.ReferenceControl
{
    /// <summary>
    /// The texts that the "List Select" drop-down applies to the selected rows: reference, plant
    /// number and free text.
    /// </summary>
    public class ReferenceControl : UserControl
    {
        private Label referenceLabel;
        private TextBox referenceTextBox;
        private Label plantNumberLabel;
        private TextBox plantNumberTextBox;
        private Label freeTextLabel;
        private TextBox freeTextTextBox;
        private Button applyButton;
        private CatDataEvent.CatDataEvent.ReferenceEventHandler referenceEvent;

        public ReferenceControl()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because the labels and their designer text
            // exist only once it has built them; before that the lookups would meet null controls.
            referenceLabel.Text = LanguageData.Instance.GetTagFromName("CCO_003_0020_ReferenceControl", referenceLabel.Text);
            plantNumberLabel.Text = LanguageData.Instance.GetTagFromName("CCO_003_0021_ReferenceControl", plantNumberLabel.Text);
            freeTextLabel.Text = LanguageData.Instance.GetTagFromName("CCO_003_0022_ReferenceControl", freeTextLabel.Text);
            applyButton.Text = LanguageData.Instance.GetTagFromName("CCO_003_0023_ReferenceControl", applyButton.Text);
        }

        private void InitializeComponent()
        {
            this.referenceLabel = new System.Windows.Forms.Label();
            this.referenceTextBox = new System.Windows.Forms.TextBox();
            this.plantNumberLabel = new System.Windows.Forms.Label();
            this.plantNumberTextBox = new System.Windows.Forms.TextBox();
            this.freeTextLabel = new System.Windows.Forms.Label();
            this.freeTextTextBox = new System.Windows.Forms.TextBox();
            this.applyButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // referenceLabel
            // 
            this.referenceLabel.Location = new System.Drawing.Point(6, 9);
            this.referenceLabel.Name = "referenceLabel";
            this.referenceLabel.Size = new System.Drawing.Size(100, 20);
            this.referenceLabel.Text = "Reference";
            // 
            // referenceTextBox
            // 
            this.referenceTextBox.Location = new System.Drawing.Point(110, 6);
            this.referenceTextBox.Name = "referenceTextBox";
            this.referenceTextBox.Size = new System.Drawing.Size(180, 20);
            this.referenceTextBox.TabIndex = 0;
            // 
            // plantNumberLabel
            // 
            this.plantNumberLabel.Location = new System.Drawing.Point(6, 35);
            this.plantNumberLabel.Name = "plantNumberLabel";
            this.plantNumberLabel.Size = new System.Drawing.Size(100, 20);
            this.plantNumberLabel.Text = "Plant number";
            // 
            // plantNumberTextBox
            // 
            this.plantNumberTextBox.Location = new System.Drawing.Point(110, 32);
            this.plantNumberTextBox.Name = "plantNumberTextBox";
            this.plantNumberTextBox.Size = new System.Drawing.Size(180, 20);
            this.plantNumberTextBox.TabIndex = 1;
            // 
            // freeTextLabel
            // 
            this.freeTextLabel.Location = new System.Drawing.Point(6, 61);
            this.freeTextLabel.Name = "freeTextLabel";
            this.freeTextLabel.Size = new System.Drawing.Size(100, 20);
            this.freeTextLabel.Text = "Free text";
            // 
            // freeTextTextBox
            // 
            this.freeTextTextBox.Location = new System.Drawing.Point(110, 58);
            this.freeTextTextBox.Name = "freeTextTextBox";
            this.freeTextTextBox.Size = new System.Drawing.Size(180, 20);
            this.freeTextTextBox.TabIndex = 2;
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(215, 86);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(75, 23);
            this.applyButton.TabIndex = 3;
            this.applyButton.Text = "Apply";
            this.applyButton.Click += new System.EventHandler(this.ApplyClick);
            // 
            // ReferenceControl
            // 
            this.Controls.Add(this.referenceLabel);
            this.Controls.Add(this.referenceTextBox);
            this.Controls.Add(this.plantNumberLabel);
            this.Controls.Add(this.plantNumberTextBox);
            this.Controls.Add(this.freeTextLabel);
            this.Controls.Add(this.freeTextTextBox);
            this.Controls.Add(this.applyButton);
            this.Name = "ReferenceControl";
            this.Size = new System.Drawing.Size(296, 115);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Overwrites all three boxes, so a caller that wants to keep a text must pass it back in.
        /// </summary>
        public void Set(string reference, string plantNumber, string freeText)
        {
            referenceTextBox.Text = reference;
            plantNumberTextBox.Text = plantNumber;
            freeTextTextBox.Text = freeText;
        }

        public void SetFocus()
        {
            referenceTextBox.Focus();
        }

        /// <summary>
        /// Replaces any earlier handler rather than adding to it, so only the last one set is
        /// called; passing null stops Apply from raising anything.
        /// </summary>
        public void SetReferenceEvent(CatDataEvent.CatDataEvent.ReferenceEventHandler handler)
        {
            referenceEvent = handler;
        }

        private void ApplyClick(object sender, EventArgs e)
        {
            if (referenceEvent != null)
            {
                referenceEvent(this, new CatDataEvent.CatDataEvent.ReferenceEventArgs(referenceTextBox.Text, plantNumberTextBox.Text, freeTextTextBox.Text));
            }
        }
    }
}
