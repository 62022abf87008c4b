namespace PDFtoTxt
{
    partial class MainWindow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.toolPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonUnlock = new System.Windows.Forms.Button();
            this.buttonRegister = new System.Windows.Forms.Button();
            this.comboBoxFormat = new System.Windows.Forms.ComboBox();
            this.radioButtonSameFolder = new System.Windows.Forms.RadioButton();
            this.radioButtonCustomFolder = new System.Windows.Forms.RadioButton();
            this.labelOutputDir = new System.Windows.Forms.Label();
            this.buttonConvert = new System.Windows.Forms.Button();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.columnFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPages = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.toolPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // toolPanel
            // 
            this.toolPanel.AutoSize = true;
            this.toolPanel.Controls.Add(this.buttonAdd);
            this.toolPanel.Controls.Add(this.buttonUnlock);
            this.toolPanel.Controls.Add(this.buttonRegister);
            this.toolPanel.Controls.Add(this.comboBoxFormat);
            this.toolPanel.Controls.Add(this.radioButtonSameFolder);
            this.toolPanel.Controls.Add(this.radioButtonCustomFolder);
            this.toolPanel.Controls.Add(this.labelOutputDir);
            this.toolPanel.Controls.Add(this.buttonConvert);
            this.toolPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolPanel.Name = "toolPanel";
            // 
            // buttonAdd
            // 
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Text = "Add";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonUnlock
            // 
            this.buttonUnlock.Name = "buttonUnlock";
            this.buttonUnlock.Text = "Unlock";
            this.buttonUnlock.Click += new System.EventHandler(this.buttonUnlock_Click);
            // 
            // buttonRegister
            // 
            this.buttonRegister.Name = "buttonRegister";
            this.buttonRegister.Text = "Register";
            this.buttonRegister.Click += new System.EventHandler(this.buttonRegister_Click);
            // 
            // comboBoxFormat
            // 
            this.comboBoxFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFormat.Items.AddRange(new object[] {
            "Text",
            "Text keeping columns",
            "LaTeX",
            "OCR text"});
            this.comboBoxFormat.Name = "comboBoxFormat";
            this.comboBoxFormat.Width = 160;
            this.comboBoxFormat.SelectedIndexChanged += new System.EventHandler(this.comboBoxFormat_SelectedIndexChanged);
            // 
            // radioButtonSameFolder
            // 
            this.radioButtonSameFolder.AutoSize = true;
            this.radioButtonSameFolder.Checked = true;
            this.radioButtonSameFolder.Name = "radioButtonSameFolder";
            this.radioButtonSameFolder.Text = "Same folder as the PDF";
            // 
            // radioButtonCustomFolder
            // 
            this.radioButtonCustomFolder.AutoSize = true;
            this.radioButtonCustomFolder.Name = "radioButtonCustomFolder";
            this.radioButtonCustomFolder.Text = "Folder...";
            this.radioButtonCustomFolder.CheckedChanged += new System.EventHandler(this.radioButtonCustomFolder_CheckedChanged);
            // 
            // labelOutputDir
            // 
            this.labelOutputDir.AutoSize = true;
            this.labelOutputDir.Name = "labelOutputDir";
            // 
            // buttonConvert
            // 
            this.buttonConvert.Name = "buttonConvert";
            this.buttonConvert.Text = "Convert";
            this.buttonConvert.Click += new System.EventHandler(this.buttonConvert_Click);
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnFile,
            this.columnPages,
            this.columnStatus});
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellEndEdit);
            this.dataGridView.CurrentCellChanged += new System.EventHandler(this.dataGridView_CurrentCellChanged);
            // 
            // columnFile
            // 
            this.columnFile.HeaderText = "File";
            this.columnFile.Name = "columnFile";
            this.columnFile.ReadOnly = true;
            // 
            // columnPages
            // 
            this.columnPages.HeaderText = "Pages";
            this.columnPages.Name = "columnPages";
            // 
            // columnStatus
            // 
            this.columnStatus.HeaderText = "Status";
            this.columnStatus.Name = "columnStatus";
            this.columnStatus.ReadOnly = true;
            // 
            // progressBar
            // 
            this.progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar.Name = "progressBar";
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.Visible = false;
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "PDF files (*.pdf)|*.pdf";
            this.openFileDialog.Multiselect = true;
            // 
            // MainWindow
            // 
            this.ClientSize = new System.Drawing.Size(760, 420);
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.toolPanel);
            this.Name = "MainWindow";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_FormClosing);
            this.toolPanel.ResumeLayout(false);
            this.toolPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.FlowLayoutPanel toolPanel;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonUnlock;
        private System.Windows.Forms.Button buttonRegister;
        internal System.Windows.Forms.ComboBox comboBoxFormat;
        private System.Windows.Forms.RadioButton radioButtonSameFolder;
        private System.Windows.Forms.RadioButton radioButtonCustomFolder;
        private System.Windows.Forms.Label labelOutputDir;
        private System.Windows.Forms.Button buttonConvert;
        internal System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnFile;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPages;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnStatus;
        internal System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
    }
}
