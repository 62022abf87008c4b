/*
 * Holds per-conversion settings. The static properties are one set shared by every instance, for
 * the selected PDF path, grid row, decryption flag and the removal and compression checkboxes. The
 * instance fields belong to each object.
 */
using System.Windows.Forms;

namespace PDFtoTxt
{
    class ConversionState
    {
        internal static string compressionLevel
        {
            get;
            set;
        } 
        internal int pdfFileIndexjpg;
        /// <summary>
        /// The grid is held by reference, so this object reads and changes the control it was
        /// given.
        /// </summary>
        internal System.Windows.Forms.DataGridView dataGridView;
        internal static string SelectedPDFPath { get; set; } //selected file path
        internal static int CurrentRow { get; set; } //current row index in datagridview
        internal static bool isDecrypted { get; set; }


        internal string folderSelected;
        internal static bool Check_allImageRemove { get; set; }
        internal static bool Check_compressionLevel { get; set; }
        internal static bool Check_removeAnnotation { get; set; }
        internal static bool Check_removeBookmarks { get; set; }
        internal static bool Check_removeAttachment { get; set; }
        internal int compressionLevel_num;
    }
}
