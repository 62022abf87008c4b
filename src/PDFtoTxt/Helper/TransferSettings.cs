/*
 * Holds one run's settings and one item per file. The constructor fills the run options from
 * AppSettings and the registration file; FileSize, transferItems and RowIndices are not created
 * here and must be assigned before a Transfer is built, since its constructor sorts FileSize and
 * its workers read the other two. The static image and metadata options are shared by all
 * instances. TransferItem describes one file, its page range and its status.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using PDF;

namespace PDFtoTxt.Helper
{
    internal class TransferSettings
    {
        internal MainWindow mainWindow;
        internal int transferCount;
        /// <summary>
        /// A field rather than a property so workers can pass it by ref to Interlocked.Increment.
        /// </summary>
        internal int transferSuccessCount;
        internal bool regStatus;
        internal bool outputDirSameAsFile;
        internal string outputDir;

        // pdf image settings
        internal static string imageFormat_Index;
        internal static int compressionLevel;
        internal static bool Check_allImageRemove;
        internal static bool Check_compressionLevel;
        internal static bool Check_removeAnnotation;
        internal static bool Check_removeBookmarks;
        internal static bool Check_removeAttachment;
        internal static bool Check_grayscale;

        // PDF Meta Data
        internal static string metaData_Title;
        internal static string metaData_Author;
        internal static string metaData_Subject;
        internal static string metaData_Keywords;
        internal static bool Check_OptimizeWeb;

        /// <summary>
        /// A value of 0 makes CalculateTaskCount use a single worker.
        /// </summary>
        internal int transferType;//压缩类型 pdf to image or pdf to text
        internal string targetSuffix;


        internal Aspose.Pdf.Devices.DocumentDevice documentDevice;

        /// <summary>
        /// Sorted in place into descending order by the Transfer constructor.
        /// </summary>
        internal List<long> FileSize;
        internal TransferMethod transferMethod;
        /// <summary>
        /// Keyed by row index; RowIndices is the queue of keys that workers take from the front.
        /// </summary>
        internal IDictionary<int, TransferItem> transferItems;
        internal List<int> RowIndices;

        public TransferSettings(MainWindow mainWindow)
        {
            this.mainWindow = mainWindow;
            // Read once per run; false together with at least one success makes FinishSignal call
            // saveTc.
            regStatus = Active.readDat(Config.regPath);
            outputDirSameAsFile = AppSettings.folder_same;
            outputDir = AppSettings.outputDir;
            transferType = AppSettings.transferType;
        }

        /// <summary>
        /// Clears the collections, so all three must be assigned first; of the static options only
        /// imageFormat_Index is reset, and the others keep their values for the next run.
        /// </summary>
        public void Dispose()
        {
            mainWindow = null;
            imageFormat_Index = null;
            FileSize.Clear();
            outputDir = null;
            documentDevice = null;
            transferItems.Clear();
            RowIndices.Clear();
        }
    }

    internal class TransferItem
    {
        internal int RowIndex;
        internal string FileName;
        internal string FilePath;
        internal bool TransferAllPagFlag;
        internal int StartPage;
        internal int EndPage;
        private int totalPage;

        internal long Size;
        internal string outputDir;
        internal bool Encrypted;
        internal TransferStatus Staus;
        internal string targetFilePath;
        internal string tempFilePath;
        internal string password;

        public TransferItem()
        {
        }

        /// <summary>
        /// Defaults to converting all pages from page 1, with Waiting status; tempFilePath equal to
        /// FilePath means ConvertItem deletes nothing afterwards. EndPage stays 0 until TotalPage
        /// is set.
        /// </summary>
        public TransferItem(string fileName, string filePath)
        {
            FileName = fileName;
            FilePath = filePath;
            TransferAllPagFlag = true;
            StartPage = 1;
            Encrypted = true;
            Staus = TransferStatus.Waiting;
            tempFilePath = filePath;
        }

        internal int TotalPage
        {
            get
            {
                return totalPage;
            }
            set
            {
                totalPage = value;
                // Keeps EndPage within the page count. Example: with 12 pages, EndPage 0 or 20
                // becomes 12, while 5 stays 5.
                if (EndPage == 0 || EndPage > totalPage)
                {
                    EndPage = totalPage;
                }
            }
        }
    }
}
