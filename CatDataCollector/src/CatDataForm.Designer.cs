using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using CatCommon;
using CatCommon.ExceptionLog;
using CatCommon.LanguageData;

namespace CatDataCollector
{
    public partial class CatDataForm : Form
    {
 


        ///<summary>
        ///?Required method for Designer support - do not modify
        //the contents of this method with the code editor.
        ///</summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CatDataForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.ReferenceDropDown = new System.Windows.Forms.ToolStripDropDownButton();
            this.OpenFileButton = new System.Windows.Forms.ToolStripButton();
            this.ViewButton = new System.Windows.Forms.ToolStripButton();
            this.FirstSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.DbUpdateButton = new System.Windows.Forms.ToolStripButton();
            this.KmlButton = new System.Windows.Forms.ToolStripButton();
            this.SecondSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.ExportDropDown = new System.Windows.Forms.ToolStripDropDownButton();
            this.ExportAllCellMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExportSelectedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExportSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.ExportViewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataGrid = new System.Windows.Forms.DataGridView();
            this.StatusBar = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.mainToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
            this.StatusBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainToolStrip
            // 
            this.mainToolStrip.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
            this.mainToolStrip.BackColor = System.Drawing.SystemColors.Control;
            this.mainToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ReferenceDropDown,
            this.OpenFileButton,
            this.ViewButton,
            this.FirstSeparator,
            this.DbUpdateButton,
            this.KmlButton,
            this.SecondSeparator,
            this.ExportDropDown});
            this.mainToolStrip.Location = new System.Drawing.Point(0, 0);
            this.mainToolStrip.Name = "commandToolStrip";
            this.mainToolStrip.Size = new System.Drawing.Size(707, 30);
            this.mainToolStrip.TabIndex = 0;
            this.mainToolStrip.Text = "commandToolStrip";
            this.mainToolStrip.MouseEnter += new System.EventHandler(this.FocusOnToolStripMouseEnter);
            // 
            // ReferenceDropDown
            // 
            this.ReferenceDropDown.Image = ((System.Drawing.Image)(global::GeneratedHelpers.EmbeddedType.Reference));
            this.ReferenceDropDown.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ReferenceDropDown.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ReferenceDropDown.Name = "tileToolStripDropDownButton";
            this.ReferenceDropDown.Size = new System.Drawing.Size(95, 27);
            this.ReferenceDropDown.Text = "List Select";
            this.ReferenceDropDown.DropDownOpening += new System.EventHandler(this.ShowSelectedReference);
            this.ReferenceDropDown.DropDownOpened += new System.EventHandler(this.FocusReferenceControl);
            // 
            // OpenFileButton
            // 
            this.OpenFileButton.Image = ((System.Drawing.Image)(resources.GetObject("openToolStripButton.Image")));
            this.OpenFileButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.OpenFileButton.Name = "openToolStripButton";
            this.OpenFileButton.Size = new System.Drawing.Size(99, 27);
            this.OpenFileButton.Text = "Open File";
            this.OpenFileButton.ToolTipText = "Open Excel File";
            this.OpenFileButton.Click += new System.EventHandler(this.OpenFieldChooser);
            // 
            // ViewButton
            // 
            this.ViewButton.Image = ((System.Drawing.Image)(resources.GetObject("refreshToolStripButton.Image")));
            this.ViewButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ViewButton.Name = "refreshToolStripButton";
            this.ViewButton.Size = new System.Drawing.Size(53, 27);
            this.ViewButton.Text = "View";
            this.ViewButton.Click += new System.EventHandler(this.OpenDataFilter);
            // 
            // FirstSeparator
            // 
            this.FirstSeparator.Name = "toolStripSeparator5";
            this.FirstSeparator.Size = new System.Drawing.Size(6, 30);
            // 
            // DbUpdateButton
            // 
            this.DbUpdateButton.Image = ((System.Drawing.Image)(resources.GetObject("importToolStripButton.Image")));
            this.DbUpdateButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.DbUpdateButton.Name = "importToolStripButton";
            this.DbUpdateButton.Size = new System.Drawing.Size(88, 27);
            this.DbUpdateButton.Text = "DB Update";
            this.DbUpdateButton.Click += new System.EventHandler(this.OpenOptions);
            // 
            // KmlButton
            // 
            this.KmlButton.Image = ((System.Drawing.Image)(global::GeneratedHelpers.EmbeddedType.KML));
            this.KmlButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.KmlButton.Name = "exportKMLToolStripButton";
            this.KmlButton.Size = new System.Drawing.Size(96, 27);
            this.KmlButton.Text = "KML Export";
            this.KmlButton.Click += new System.EventHandler(this.ShowKmlOptions);
            // 
            // SecondSeparator
            // 
            this.SecondSeparator.Name = "toolStripSeparator2";
            this.SecondSeparator.Size = new System.Drawing.Size(6, 30);
            // 
            // ExportDropDown
            // 
            this.ExportDropDown.AutoToolTip = false;
            this.ExportDropDown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ExportAllCellMenuItem,
            this.ExportSelectedMenuItem,
            this.ExportSeparator,
            this.ExportViewMenuItem});
            this.ExportDropDown.Image = ((System.Drawing.Image)(global::GeneratedHelpers.EmbeddedType.ExportCSV));
            this.ExportDropDown.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ExportDropDown.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ExportDropDown.Name = "exportToolStripDropDownButton";
            this.ExportDropDown.Size = new System.Drawing.Size(69, 27);
            this.ExportDropDown.Text = "Export";
            // 
            // ExportAllCellMenuItem
            // 
            this.ExportAllCellMenuItem.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ExportAllCellMenuItem.Name = "allCellToolStripMenuItem";
            this.ExportAllCellMenuItem.Size = new System.Drawing.Size(152, 22);
            this.ExportAllCellMenuItem.Text = "All Cell to File";
            this.ExportAllCellMenuItem.Click += new System.EventHandler(this.ShowExportDialog);
            // 
            // ExportSelectedMenuItem
            // 
            this.ExportSelectedMenuItem.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ExportSelectedMenuItem.Name = "selectLittasToolStripMenuItem";
            this.ExportSelectedMenuItem.Size = new System.Drawing.Size(152, 22);
            this.ExportSelectedMenuItem.Text = "Select Lines to File";
            this.ExportSelectedMenuItem.Click += new System.EventHandler(this.ShowExportDialogWithLimit);
            // 
            // ExportSeparator
            // 
            this.ExportSeparator.Name = "toolStripSeparator4";
            this.ExportSeparator.Size = new System.Drawing.Size(149, 6);
            // 
            // ExportViewMenuItem
            // 
            this.ExportViewMenuItem.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ExportViewMenuItem.Name = "exportViewToolStripMenuItem";
            this.ExportViewMenuItem.Size = new System.Drawing.Size(152, 22);
            this.ExportViewMenuItem.Text = "View to File";
            this.ExportViewMenuItem.Click += new System.EventHandler(this.ShowViewExportDialog);
            // 
            // dataGrid
            // 
            this.dataGrid.AllowUserToAddRows = false;
            this.dataGrid.AllowUserToDeleteRows = false;
            this.dataGrid.AllowUserToResizeRows = false;
            this.dataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGrid.BackgroundColor = System.Drawing.Color.White;
            this.dataGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGrid.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dataGrid.Location = new System.Drawing.Point(0, 28);
            this.dataGrid.Name = "dataGridView";
            this.dataGrid.ReadOnly = true;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            this.dataGrid.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGrid.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGrid.Size = new System.Drawing.Size(707, 381);
            this.dataGrid.TabIndex = 1;
            this.dataGrid.SelectionChanged += new System.EventHandler(this.UpdateDropDownText);
            // 
            // StatusBar
            // 
            this.StatusBar.BackColor = System.Drawing.SystemColors.Control;
            this.StatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel});
            this.StatusBar.Location = new System.Drawing.Point(0, 414);
            this.StatusBar.Name = "statusStrip";
            this.StatusBar.Size = new System.Drawing.Size(707, 22);
            this.StatusBar.TabIndex = 2;
            this.StatusBar.Text = "statusStrip1";
            // 
            // statusLabel
            // 
            this.statusLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(156)))), ((int)(((byte)(53)))));
            this.statusLabel.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(156)))), ((int)(((byte)(53)))));
            this.statusLabel.Name = "toolStripStatusLbl";
            this.statusLabel.Size = new System.Drawing.Size(16, 17);
            this.statusLabel.Text = "--";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "xls";
            // 
            // CatDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(707, 436);
            this.Controls.Add(this.StatusBar);
            this.Controls.Add(this.dataGrid);
            this.Controls.Add(this.mainToolStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "CatDataForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "CCO_002_0000_LitLineDataEditForm";
            this.Text = "Data - DataにCELL All";
            this.Load += new System.EventHandler(this.HandleFormLoad);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnHelpKeyDown);
            this.MouseEnter += new System.EventHandler(this.FocusOnMouseEnter);
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
            this.StatusBar.ResumeLayout(false);
            this.StatusBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Eventハンドラ


        /// <summary>
        /// CatDataMainロード
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void HandleFormLoad(object sender, EventArgs e)
        {
            try
            {
                // Application.Exit only requests shutdown and then returns, so StartPopulate and
                // the caption update below still run during this load.
                if( exitOnLoad )
                {
                    Application.Exit();
                }
                // StartPopulate runs before the captions are applied. If it throws, the catch
                // skips ApplyLanguageText and the designer captions stay on screen.
                StartPopulate();

                ApplyLanguageText(this, new EventArgs());
            }
            catch (Exception ex)
            {
                // Load failures are logged under "CatDataMain_Load", not under this method's name.
                CatCommon.ExceptionLog.ExceptionLog.Instance.Write("CatDataMain_Load", ex);
            }
        }

        /// <summary>
        /// 表示文言設定
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void ApplyLanguageText(object sender, EventArgs e)
        {
            // One try covers every caption. A failing lookup leaves that caption and all later
            // ones at their designer text.
            try
            {
                // The key matches the form's Tag, and the second argument repeats the designer
                // caption.
                this.Text = LanguageData.Instance.GetTagFromName("CCO_002_0000_LitLineDataEditForm", "Data - DataにCELL All");
                // "(Lit)" is appended after the lookup, so it shows even when the table supplies
                // the text.
                this.ReferenceDropDown.Text = LanguageData.Instance.GetTagFromName("CCO_003_0000_CatDataForm", "List Select") + "(Lit)";
                this.ReferenceDropDown.ToolTipText = LanguageData.Instance.GetTagFromName("CCO_003_0001_CatDataForm_SelectListToolTip","選択可能一覧を表示します");
                this.OpenFileButton.Text = LanguageData.Instance.GetTagFromName("CCO_003_0002_CatDataForm", "Open File");
                this.OpenFileButton.ToolTipText = LanguageData.Instance.GetTagFromName("CCO_003_0003_CatDataForm_OpenFileToolTip","EXCELファイルを開きます");
                this.ViewButton.Text = LanguageData.Instance.GetTagFromName("CCO_003_0004_CatDataForm", "View");
                this.ViewButton.ToolTipText = LanguageData.Instance.GetTagFromName("CCO_003_0005_CatDataForm_ViewToolTip","一覧を再表示します");
                this.DbUpdateButton.Text = LanguageData.Instance.GetTagFromName("CCO_003_0006_CatDataForm", "DB Update");
                this.DbUpdateButton.ToolTipText = LanguageData.Instance.GetTagFromName("CCO_003_0007_CatDataForm_DBUpdateToolTip","選択している行をデータベースに登録します");
                this.KmlButton.Text = LanguageData.Instance.GetTagFromName("CCO_003_0008_CatDataForm", "KML Export");
                this.KmlButton.ToolTipText = LanguageData.Instance.GetTagFromName("CCO_003_0009_CatDataForm_KMLExportToolTip","KML形式にエクスポートします");
                this.dataGrid.TopLeftHeaderCell.Value = LanguageData.Instance.GetTagFromName("CCO_501_0026_CommonSelContorol","Range select");
                this.dataGrid.TopLeftHeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // DataGridViewFont
                this.dataGrid.TopLeftHeaderCell.Style.Font = new Font(this.dataGrid.Font, System.Drawing.FontStyle.Bold);

                // As with the list button, "(Lit)" is added outside the language table.
                this.ExportDropDown.Text = LanguageData.Instance.GetTagFromName("CCO_003_0010_CatDataForm", "Export") + "(Lit)";
                // For the export menu items only the tooltips are localized. Their captions keep
                // the designer text.
                this.ExportAllCellMenuItem.ToolTipText = LanguageData.Instance.GetTagFromName("CCO_003_0011_CatDataForm", "Export all data to file.");
                this.ExportSelectedMenuItem.ToolTipText = LanguageData.Instance.GetTagFromName("CCO_003_0012_CatDataForm", "Export only lit name cells.");
                this.ExportViewMenuItem.ToolTipText = LanguageData.Instance.GetTagFromName("CISC_MC_00_033", "List refresh");
            }
            catch (Exception ex)
            {
                // Errors here are logged under "CatDataMain_MouseEnter", which is the name to
                // search for in the log.
                CatCommon.ExceptionLog.ExceptionLog.Instance.Write("CatDataMain_MouseEnter", ex);
            }
        }

        /// <summary>
        /// 再表示
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void HandleReloadClick(object sender, EventArgs e)
        {
            try
            {
                // A failed reload is only logged, and the grid keeps whatever it showed before.
                StartPopulate();
            }
            catch (Exception ex)
            {
                CatCommon.ExceptionLog.ExceptionLog.Instance.Write("HandleReloadClick", ex);
            }
        }



        #endregion
    }
}
