/*
 * Queues PDF files as rows of a grid, keeps one TransferItem per row in transferItems and hands
 * the unencrypted ones to a Transfer run. Each item is keyed by the index that the grid gives its
 * new row, so rows and keys stay tied together. The user's choices of format, output folder and
 * selected row go into the static AppSettings and ConversionState, which ConvertFiles and Unlock
 * read later. A run reports back through ShowStatus and ResetUI, which move the call onto the
 * window's thread before touching controls.
 */
using PDF;
using PDFtoTxt.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PDFtoTxt
{
    /// <summary>
    /// Queues PDF files in the list and converts them into the chosen format.
    /// </summary>
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Column indices follow the order of the designer's columns: File 0, Pages 1, Status 2.
        /// </summary>
        private const int PagesColumn = 1;
        private const int StatusColumn = 2;
        /// <summary>
        /// Shown in the Status column in place of the status name while an item is encrypted.
        /// </summary>
        private const string ENCRYPTED = "Encrypted";

        /// <summary>
        /// The queued files, keyed by their row in the list.
        /// </summary>
        internal IDictionary<int, TransferItem> transferItems = new Dictionary<int, TransferItem>();

        public MainWindow()
        {
            InitializeComponent();
            AppSettings.ProcessCount = Environment.ProcessorCount;
            // Matches the designer, where "Same folder as the PDF" starts checked.
            SetOutputFolder(null);
            // The title comes from the licence state; it is refreshed after registering and after
            // each run.
            Text = CoolBehavior.Tip();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            List<string> rejected = AddFiles(openFileDialog.FileNames);
            if (rejected.Count > 0)
            {
                PdfHelper.ShowMsg(MessageTip.NOT_PDF + Environment.NewLine + string.Join(Environment.NewLine, rejected));
            }
        }

        /// <summary>
        /// Queues each PDF among paths and returns the names of the files that are not PDFs.
        /// </summary>
        internal List<string> AddFiles(IEnumerable<string> paths)
        {
            List<string> rejected = new List<string>();
            foreach (string path in paths)
            {
                string name = Path.GetFileName(path);
                if (!PdfHelper.isPdfFile(path))
                {
                    rejected.Add(name);
                    continue;
                }
                // Rows.Add returns the new row's index, which becomes both RowIndex and the
                // dictionary key.
                TransferItem item = new TransferItem(name, path) { RowIndex = dataGridView.Rows.Add(name) };
                // The dictionary stores whatever CheckItemEncrypted returns for the item.
                transferItems[item.RowIndex] = PdfHelper.CheckItemEncrypted(item);
                ShowItem(item);
            }
            return rejected;
        }

        private void ShowItem(TransferItem item)
        {
            // When ConvertPageToRange gives null, the cell shows the all-pages word instead.
            dataGridView[PagesColumn, item.RowIndex].Value = PdfHelper.ConvertPageToRange(item.StartPage, item.EndPage) ?? PdfHelper.ALL_FLAG;
            dataGridView[StatusColumn, item.RowIndex].Value = item.Encrypted ? ENCRYPTED : item.Staus.ToString();
        }

        private void dataGridView_CurrentCellChanged(object sender, EventArgs e)
        {
            if (dataGridView.CurrentCell != null)
            {
                // Unlock reads this value; when there is no current cell the previous row stays
                // recorded.
                ConversionState.CurrentRow = dataGridView.CurrentCell.RowIndex;
            }
        }

        private void buttonUnlock_Click(object sender, EventArgs e)
        {
            TransferItem item;
            // Returning here when the row has no item keeps Unlock's dictionary indexer from
            // throwing.
            if (!transferItems.TryGetValue(ConversionState.CurrentRow, out item) || !item.Encrypted)
            {
                return;
            }
            using (PasswordWindow passwordWindow = new PasswordWindow())
            {
                // Cancel closes silently; Unlock runs only after OK, and only a wrong password
                // shows a message.
                if (passwordWindow.ShowDialog(this) == DialogResult.OK && !Unlock(passwordWindow.Password))
                {
                    PdfHelper.ShowMsg(MessageTip.WRONG_PASSWORD);
                }
            }
        }

        /// <summary>
        /// Removes the password of the file in the selected row; false when the password is wrong.
        /// </summary>
        internal bool Unlock(string password)
        {
            // Throws KeyNotFoundException when the selected row has no item; buttonUnlock_Click
            // checks for that first.
            TransferItem item = transferItems[ConversionState.CurrentRow];
            item.password = password;
            PdfHelper.removePassword(item);
            ShowItem(item);
            // ShowItem has just written the status name; on success it is replaced with the
            // decrypted message.
            if (!item.Encrypted)
            {
                dataGridView[StatusColumn, item.RowIndex].Value = MessageTip.FILE_DECRYPTED;
            }
            return !item.Encrypted;
        }

        private void dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only edits of the Pages column are checked; the short-circuit skips SetPageRange for
            // other columns.
            if (e.ColumnIndex == PagesColumn && !SetPageRange(e.RowIndex, Convert.ToString(dataGridView[e.ColumnIndex, e.RowIndex].Value)))
            {
                PdfHelper.ShowMsg(MessageTip.PAGE_RANGE);
            }
        }

        /// <summary>
        /// Takes "All" or "start-end" with 1 &lt;= start &lt;= end &lt;= the file's pages. A bad
        /// range is refused and the row keeps its old one.
        /// </summary>
        internal bool SetPageRange(int row, string range)
        {
            TransferItem item = transferItems[row];
            // Null is treated as empty text. With 10 pages, "3-7" splits into "3" and "7" and is
            // valid, while "7-3", "0-2" and "3-11" fail. int.TryParse also accepts spaces around
            // the numbers, so " 3 - 7 " passes.
            string[] pages = (range ?? "").Split(PdfHelper.DASH);
            bool all = PdfHelper.ALL_FLAG.Equals((range ?? "").Trim(), StringComparison.OrdinalIgnoreCase);
            // start and end serve only for the check; ConvertRangeToPage parses the string again
            // to set the pages.
            bool valid = all || (pages.Length == 2 && int.TryParse(pages[0], out int start) && int.TryParse(pages[1], out int end)
                && 1 <= start && start <= end && end <= item.TotalPage);
            if (all)
            {
                item.StartPage = 1;
                item.EndPage = item.TotalPage;
            }
            else if (valid)
            {
                PdfHelper.ConvertRangeToPage(range, item);
            }
            // Recomputed even for a refused range, so "1-10" on a 10-page file sets the flag just
            // as "All" does.
            item.TransferAllPagFlag = item.StartPage == 1 && item.EndPage == item.TotalPage;
            // Rewrites the cell with the kept or new range, which undoes the text of a bad edit.
            ShowItem(item);
            return valid;
        }

        private void comboBoxFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index follows the designer's order of items in the combo box, and is -1 while
            // nothing is chosen.
            AppSettings.transferType = comboBoxFormat.SelectedIndex;
        }

        private void radioButtonCustomFolder_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on both check and uncheck, so picking "Same folder" arrives
            // here as an uncheck.
            if (!radioButtonCustomFolder.Checked)
            {
                SetOutputFolder(null);
            }
            else if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                SetOutputFolder(folderBrowserDialog.SelectedPath);
            }
            else
            {
                // Cancelling the folder dialog switches back, which fires this handler again with
                // Checked false and so calls SetOutputFolder(null).
                radioButtonSameFolder.Checked = true;
            }
        }

        /// <summary>
        /// Output goes beside each source file when dir is null, else into dir.
        /// </summary>
        internal void SetOutputFolder(string dir)
        {
            // The two flags are always opposite; the label stays empty when dir is null.
            AppSettings.folder_same = dir == null;
            AppSettings.folder_custmoized = dir != null;
            AppSettings.outputDir = dir;
            labelOutputDir.Text = dir;
        }

        private void buttonConvert_Click(object sender, EventArgs e)
        {
            ConvertFiles();
        }

        /// <summary>
        /// Converts the queued files that are not encrypted; unregistered, within the trial's rules.
        /// </summary>
        internal void ConvertFiles()
        {
            if (comboBoxFormat.SelectedIndex < 0)
            {
                PdfHelper.ShowMsg(MessageTip.FORMAT_CHOOSE);
                return;
            }
            // Only a warning: encrypted files are left out below and the others are still
            // converted.
            if (transferItems.Values.Any(item => item.Encrypted))
            {
                PdfHelper.ShowMsg(MessageTip.ENCRYPT);
            }
            // Sorted so that files convert in list order.
            List<int> rows = transferItems.Keys.Where(row => !transferItems[row].Encrypted).OrderBy(row => row).ToList();
            if (rows.Count == 0)
            {
                return;
            }
            if (!CoolBehavior.Cool(0, 0))
            {
                if (!CoolBehavior.GetTc())
                {
                    PdfHelper.ShowDialog(Tips.freeTrialLimiation);
                    return;
                }
                // ConvertOverLimit sets convertCountOverLimit from the number of files; when it is
                // set only the first row is kept, e.g. rows 0, 2 and 5 become just 0. rows holds
                // at least one entry here, so RemoveRange(1, Count - 1) is always valid.
                PdfHelper.ConvertOverLimit(rows.Count);
                if (AppSettings.convertCountOverLimit)
                {
                    rows.RemoveRange(1, rows.Count - 1);
                }
            }
            TransferSettings settings = PdfHelper.ConfigTransferSettings(new TransferSettings(this));
            settings.RowIndices = rows;
            // A copy of the dictionary, so files added during the run do not change the run's set
            // of keys.
            settings.transferItems = new Dictionary<int, TransferItem>(transferItems);
            settings.FileSize = new List<long>();
            foreach (int row in rows)
            {
                TransferItem item = transferItems[row];
                item.outputDir = settings.outputDirSameAsFile ? Path.GetDirectoryName(item.FilePath) : settings.outputDir;
                item.targetFilePath = PdfHelper.GetFullPath(item.outputDir, PdfHelper.TransferSuffix(item.FileName, settings.targetSuffix));
                item.Staus = TransferStatus.Waiting;
                ShowStatus(item);
                // FileSize gets one entry per row, in the same order as RowIndices.
                settings.FileSize.Add(item.Size);
            }
            Transfer.GetTransfer(settings).Run();
        }

        /// <summary>
        /// Disabling toolPanel blocks Add, Convert and the other tool controls until ResetUI
        /// enables them again.
        /// </summary>
        internal void StartWaitingBar()
        {
            progressBar.Visible = true;
            toolPanel.Enabled = false;
        }

        /// <summary>
        /// Called from a worker thread when a run ends; runs on the window's thread and returns
        /// only when done.
        /// </summary>
        internal void ResetUI()
        {
            if (InvokeRequired)
            {
                // Invoke blocks the worker until the method has run on the window's thread.
                Invoke(new Action(ResetUI));
                return;
            }
            progressBar.Visible = false;
            toolPanel.Enabled = true;
            Text = CoolBehavior.Tip();
            PdfHelper.ShowMsg();
        }

        internal void ShowStatus(TransferItem item)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<TransferItem>(ShowStatus), item);
                return;
            }
            dataGridView[StatusColumn, item.RowIndex].Value = item.Staus.ToString();
        }

        private void buttonRegister_Click(object sender, EventArgs e)
        {
            // An already registered program gets a message instead of the register window.
            if (CoolBehavior.Cool(0, 0))
            {
                PdfHelper.ShowMsg(Tips.registedCheckTip);
                return;
            }
            using (RegisterWindow registerWindow = new RegisterWindow())
            {
                registerWindow.ShowDialog(this);
            }
            // Refreshed however the register window closed, successful or not.
            Text = CoolBehavior.Tip();
        }

        private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing goes ahead only on Yes.
            e.Cancel = MessageBox.Show(MessageTip.EXIT_APP, PdfHelper.msgTitle,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes;
        }
    }
}
