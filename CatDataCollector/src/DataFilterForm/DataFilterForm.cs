using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CatCommon.CatLoggingData;
using CatCommon.CatRegistry;
using CatCommon.CommonData;
using CatCommon.ExceptionLog;
using CatCommon.LanguageData;
using CatCommon.SelectionData;

namespace CatDataCollector.DataFilterForm
{
    /// <summary>
    /// Chooses the records that the grid loads: a tree of the data folder (level 0), its units
    /// (level 1) and the dates on which each unit logged records (level 2, in the saved date
    /// format). OK saves the ticked dates with SelectionData and, once the dialog has closed,
    /// raises the display event, so the grid reloads with those records.
    /// </summary>
    public class DataFilterForm : DisplayDialog
    {
        private Label promptLabel;
        private TreeView dataTreeView;
        private Button okButton;
        private Button cancelButton;
        /// <summary>
        /// Set while ticks are passed on to other nodes, so that doing so does not pass them on
        /// again.
        /// </summary>
        private bool updatingChecks;

        public DataFilterForm()
        {
            InitializeComponent();
            this.Text = LanguageData.Instance.GetTagFromName("CCO_005_0000_DataFilterForm", this.Text);
            promptLabel.Text = LanguageData.Instance.GetTagFromName("CCO_005_0001_DataFilterForm", promptLabel.Text);
            okButton.Text = LanguageData.Instance.GetTagFromName("CCO_005_0002_DataFilterForm", okButton.Text);
            cancelButton.Text = LanguageData.Instance.GetTagFromName("CCO_005_0003_DataFilterForm", cancelButton.Text);
        }

        private void InitializeComponent()
        {
            this.promptLabel = new System.Windows.Forms.Label();
            this.dataTreeView = new System.Windows.Forms.TreeView();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // promptLabel
            // 
            this.promptLabel.Location = new System.Drawing.Point(9, 9);
            this.promptLabel.Name = "promptLabel";
            this.promptLabel.Size = new System.Drawing.Size(300, 20);
            this.promptLabel.Text = "Tick the dates whose records to show:";
            // 
            // dataTreeView
            // 
            this.dataTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeView.CheckBoxes = true;
            this.dataTreeView.HideSelection = false;
            this.dataTreeView.Location = new System.Drawing.Point(12, 32);
            this.dataTreeView.Name = "dataTreeView";
            this.dataTreeView.Size = new System.Drawing.Size(301, 330);
            this.dataTreeView.TabIndex = 0;
            this.dataTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.PassOnCheck);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(157, 370);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.SaveSelection);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(238, 370);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            // 
            // DataFilterForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(325, 405);
            this.Controls.Add(this.promptLabel);
            this.Controls.Add(this.dataTreeView);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 250);
            this.Name = "DataFilterForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Data Filter";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The tree is read anew each time the dialog opens, since the data folder, its files and
        /// the date format may have changed.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
            {
                Populate();
            }
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Reads the units and their dates from the logging files of the data folder, and ticks
        /// the saved dates. A unit is shown by its serial number as the grid shows it, a date in
        /// the saved date format, with its Format_DDMMYYYY text (what SelectionData keeps) as the
        /// node's Tag.
        /// </summary>
        public void Populate()
        {
            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            updatingChecks = true;
            dataTreeView.BeginUpdate();
            try
            {
                dataTreeView.Nodes.Clear();

                string dataFolder = string.Empty;
                CatRegistry.Instance.GetDataFolder(ref dataFolder);
                TreeNode folderNode = new TreeNode(string.IsNullOrEmpty(dataFolder) ?
                    LanguageData.Instance.GetTagFromName("CCO_005_0010_DataFilterForm", "(no data folder)") : dataFolder);

                List<Selection> selections = new List<Selection>();
                SelectionData.Read(ref selections);
                DateFormat dateFormat = CatRegistry.Instance.GetDateFormat();

                foreach (string file in new CatLoggingData().SerialNumberFiles())
                {
                    // The serial number is cut from the file name as the grid's load does:
                    // "LOG12345678" gives "12-345678".
                    string fileName = Path.GetFileNameWithoutExtension(file);
                    if (fileName.Length < 5)
                    {
                        continue;
                    }
                    string serialNumber = fileName.Substring(3, 2) + "-" + fileName.Substring(5, fileName.Length - 5);

                    CatLoggingData loggingData = new CatLoggingData();
                    try
                    {
                        CatLoggingData.Read(file, ref loggingData);
                    }
                    catch (Exception ex)
                    {
                        ExceptionLog.Instance.Write("DataFilterForm.Populate: " + file, ex);
                        continue;
                    }

                    Selection selection = selections.Find(saved => saved.SerialNumber == serialNumber);
                    TreeNode unitNode = new TreeNode(serialNumber);
                    unitNode.Tag = serialNumber;
                    HashSet<string> dates = new HashSet<string>();
                    foreach (UnitLoggingData record in loggingData.UnitLoggingData)
                    {
                        // The grid's load selects a record by its RTC date as logged (UTC), in
                        // Format_DDMMYYYY.
                        string date = record == null ? string.Empty : record.LocatorData.DateRTC.ConvertDateToString(DateFormat.Format_DDMMYYYY);
                        if (date.Length == 0 || !dates.Add(date))
                        {
                            continue;
                        }
                        TreeNode dateNode = new TreeNode(record.LocatorData.DateRTC.ConvertDateToString(dateFormat));
                        dateNode.Tag = date;
                        dateNode.Checked = selection != null && selection.Dates.Contains(date);
                        unitNode.Nodes.Add(dateNode);
                    }
                    unitNode.Checked = AllChecked(unitNode);
                    folderNode.Nodes.Add(unitNode);
                }
                folderNode.Checked = AllChecked(folderNode);
                dataTreeView.Nodes.Add(folderNode);

                // Units by their text, dates by date.
                dataTreeView.TreeViewNodeSorter = new DataFilterTreeViewComparer();
                dataTreeView.Sort();
                dataTreeView.ExpandAll();
                dataTreeView.SelectedNode = folderNode;
                folderNode.EnsureVisible();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("DataFilterForm.Populate", ex);
            }
            finally
            {
                dataTreeView.EndUpdate();
                updatingChecks = false;
                Cursor.Current = cursor;
            }
        }

        private static bool AllChecked(TreeNode node)
        {
            return node.Nodes.Count > 0 && node.Nodes.Cast<TreeNode>().All(child => child.Checked);
        }

        /// <summary>
        /// Ticking the folder or a unit ticks everything under it; a unit or the folder is ticked
        /// while everything under it is.
        /// </summary>
        private void PassOnCheck(object sender, TreeViewEventArgs e)
        {
            if (updatingChecks)
            {
                return;
            }
            updatingChecks = true;
            try
            {
                SetChecked(e.Node.Nodes, e.Node.Checked);
                for (TreeNode parent = e.Node.Parent; parent != null; parent = parent.Parent)
                {
                    parent.Checked = AllChecked(parent);
                }
            }
            finally
            {
                updatingChecks = false;
            }
        }

        private static void SetChecked(TreeNodeCollection nodes, bool isChecked)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = isChecked;
                SetChecked(node.Nodes, isChecked);
            }
        }

        /// <summary>
        /// Saves one Selection for each unit with ticked dates.
        /// </summary>
        private void SaveSelection(object sender, EventArgs e)
        {
            try
            {
                List<Selection> selections = new List<Selection>();
                foreach (TreeNode folderNode in dataTreeView.Nodes)
                {
                    foreach (TreeNode unitNode in folderNode.Nodes)
                    {
                        Selection selection = new Selection();
                        selection.SerialNumber = (string)unitNode.Tag;
                        selection.Dates.AddRange(unitNode.Nodes.Cast<TreeNode>().Where(dateNode => dateNode.Checked).Select(dateNode => (string)dateNode.Tag));
                        if (selection.Dates.Count > 0)
                        {
                            selections.Add(selection);
                        }
                    }
                }
                SelectionData.Write(selections);
                Accept();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("DataFilterForm.SaveSelection", ex);
            }
        }
    }
}
