/*
 * Lets the user tick and reorder the grid's columns in a checked list, then saves the whole list
 * as Field entries. Populate fills the list from DataCollectionData's GetFields using the shared
 * table's current column names, and it sets the OK and move buttons for that content. The up and
 * down buttons move one entry at a time and keep its tick, while the ItemCheck handler keeps OK
 * off whenever no entry would be ticked. SaveChoice writes every entry in list order, ticked or
 * not, and then calls the base class's Accept.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CatCommon.ExceptionLog;
using CatCommon.LanguageData;
using CatDataCollector.DataCollectionData;

namespace CatDataCollector.FieldChooserForm
{
    /// <summary>
    /// Chooses which of the grid's fields are shown and in what order. OK saves the choice
    /// through DataCollectionData and, once the dialog has closed, raises the display event, so
    /// the grid reloads with those columns.
    /// </summary>
    public class FieldChooserForm : DisplayDialog
    {
        private Label promptLabel;
        private CheckedListBox fieldsListBox;
        private Button upButton;
        private Button downButton;
        private Button okButton;
        private Button cancelButton;

        /// <summary>
        /// Each caption is replaced by the LanguageData entry for its tag, with the designer's text
        /// passed along with the tag.
        /// </summary>
        public FieldChooserForm()
        {
            InitializeComponent();
            this.Text = LanguageData.Instance.GetTagFromName("CCO_004_0000_FieldChooserForm", this.Text);
            promptLabel.Text = LanguageData.Instance.GetTagFromName("CCO_004_0001_FieldChooserForm", promptLabel.Text);
            upButton.Text = LanguageData.Instance.GetTagFromName("CCO_004_0002_FieldChooserForm", upButton.Text);
            downButton.Text = LanguageData.Instance.GetTagFromName("CCO_004_0003_FieldChooserForm", downButton.Text);
            okButton.Text = LanguageData.Instance.GetTagFromName("CCO_004_0004_FieldChooserForm", okButton.Text);
            cancelButton.Text = LanguageData.Instance.GetTagFromName("CCO_004_0005_FieldChooserForm", cancelButton.Text);
        }

        private void InitializeComponent()
        {
            this.promptLabel = new System.Windows.Forms.Label();
            this.fieldsListBox = new System.Windows.Forms.CheckedListBox();
            this.upButton = new System.Windows.Forms.Button();
            this.downButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // promptLabel
            // 
            this.promptLabel.Location = new System.Drawing.Point(9, 9);
            this.promptLabel.Name = "promptLabel";
            this.promptLabel.Size = new System.Drawing.Size(300, 20);
            this.promptLabel.Text = "Tick the fields to show, in the order to show them:";
            // 
            // fieldsListBox
            // 
            this.fieldsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fieldsListBox.IntegralHeight = false;
            this.fieldsListBox.Location = new System.Drawing.Point(12, 32);
            this.fieldsListBox.Name = "fieldsListBox";
            this.fieldsListBox.Size = new System.Drawing.Size(220, 330);
            this.fieldsListBox.TabIndex = 0;
            this.fieldsListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.UpdateOkButton);
            this.fieldsListBox.SelectedIndexChanged += new System.EventHandler(this.UpdateMoveButtons);
            // 
            // upButton
            // 
            this.upButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.upButton.Location = new System.Drawing.Point(238, 32);
            this.upButton.Name = "upButton";
            this.upButton.Size = new System.Drawing.Size(75, 23);
            this.upButton.TabIndex = 1;
            this.upButton.Text = "Up";
            this.upButton.Click += new System.EventHandler(this.MoveUp);
            // 
            // downButton
            // 
            this.downButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.downButton.Location = new System.Drawing.Point(238, 61);
            this.downButton.Name = "downButton";
            this.downButton.Size = new System.Drawing.Size(75, 23);
            this.downButton.TabIndex = 2;
            this.downButton.Text = "Down";
            this.downButton.Click += new System.EventHandler(this.MoveDown);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(157, 370);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.SaveChoice);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(238, 370);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            // 
            // FieldChooserForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(325, 405);
            this.Controls.Add(this.promptLabel);
            this.Controls.Add(this.fieldsListBox);
            this.Controls.Add(this.upButton);
            this.Controls.Add(this.downButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 250);
            this.Name = "FieldChooserForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Field Chooser";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Lists every field with the saved choice: the saved fields in their order, then the
        /// grid's columns that the choice does not name yet.
        /// </summary>
        public void Populate()
        {
            try
            {
                // The names come from the shared table as it is right now, so a table that has not
                // been loaded yet gives GetFields an empty list.
                List<string> columns = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Cast<DataColumn>().Select(column => column.ColumnName).ToList();
                fieldsListBox.BeginUpdate();
                fieldsListBox.Items.Clear();
                foreach (Field field in DataCollectionData.DataCollectionData.Instance.GetFields(columns))
                {
                    // Each entry is just the field name as a string, and SaveChoice reads it back
                    // with ToString, so the name and the tick are all that one round trip keeps.
                    fieldsListBox.Items.Add(field.Name, field.Visible);
                }
                fieldsListBox.EndUpdate();
                if (fieldsListBox.Items.Count > 0)
                {
                    fieldsListBox.SelectedIndex = 0;
                }
                // OK is set directly from the ticks as loaded, because here there is no pending
                // change to count the way UpdateOkButton does.
                okButton.Enabled = fieldsListBox.CheckedIndices.Count > 0;
                // It is also called directly because an empty list sets no selection, so no
                // SelectedIndexChanged event would refresh the buttons.
                UpdateMoveButtons(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("FieldChooserForm.Populate", ex);
            }
        }

        /// <summary>
        /// A choice shows at least one field, so OK is off while none is ticked.
        /// </summary>
        private void UpdateOkButton(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the tick changes, so CheckedIndices still holds the old state
            // and the pending change is added to it. Unticking the only ticked entry gives 1 + 0 -
            // 1 = 0, so OK turns off.
            int checkedCount = fieldsListBox.CheckedIndices.Count + (e.NewValue == CheckState.Checked ? 1 : 0) - (e.CurrentValue == CheckState.Checked ? 1 : 0);
            okButton.Enabled = checkedCount > 0;
        }

        private void UpdateMoveButtons(object sender, EventArgs e)
        {
            int index = fieldsListBox.SelectedIndex;
            upButton.Enabled = index > 0;
            // With three entries, index 0 turns Up off and index 2 turns Down off. No selection
            // (-1) turns both off.
            downButton.Enabled = index >= 0 && index < fieldsListBox.Items.Count - 1;
        }

        private void MoveUp(object sender, EventArgs e)
        {
            MoveSelectedField(-1);
        }

        private void MoveDown(object sender, EventArgs e)
        {
            MoveSelectedField(1);
        }

        /// <summary>
        /// Moves the selected field by the offset, keeping its tick and the selection on it.
        /// </summary>
        private void MoveSelectedField(int offset)
        {
            int index = fieldsListBox.SelectedIndex;
            int target = index + offset;
            // Nothing happens without a selection or when the move would pass either end; Up on
            // index 0 gives a target of -1.
            if (index < 0 || target < 0 || target >= fieldsListBox.Items.Count)
            {
                return;
            }
            object item = fieldsListBox.Items[index];
            bool itemChecked = fieldsListBox.GetItemChecked(index);
            // The tick goes with the removed entry, so it is read before the removal and set again
            // after the insert.
            fieldsListBox.Items.RemoveAt(index);
            fieldsListBox.Items.Insert(target, item);
            fieldsListBox.SetItemChecked(target, itemChecked);
            // Setting the selection raises SelectedIndexChanged, which refreshes the move buttons
            // for the new position.
            fieldsListBox.SelectedIndex = target;
        }

        private void SaveChoice(object sender, EventArgs e)
        {
            try
            {
                List<Field> fields = new List<Field>();
                for (int i = 0; i < fieldsListBox.Items.Count; i++)
                {
                    // Unticked fields are saved as well, in their list position, so their order is
                    // kept for the next Populate.
                    fields.Add(new Field(fieldsListBox.Items[i].ToString(), fieldsListBox.GetItemChecked(i)));
                }
                DataCollectionData.DataCollectionData.Instance.SetFields(fields);
                // Accept runs only after SetFields returns; if SetFields throws, the error is
                // logged, the dialog stays open and no display event is raised.
                Accept();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("FieldChooserForm.SaveChoice", ex);
            }
        }
    }
}
