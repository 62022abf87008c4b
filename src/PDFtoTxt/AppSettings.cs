using Aspose.Pdf.Devices;

namespace PDFtoTxt
{
    /// <summary>
    /// Process-wide settings held in static fields, so every form reads and writes the same values.
    /// </summary>
    class AppSettings
    {
        /// <summary>
        /// Rendering resolution for Aspose.Pdf devices: 300 dots per inch.
        /// </summary>
        internal static Resolution resolution = new Resolution(300);
        internal static int transferType;
        internal static int tag_close;
        internal static int tag_continue;
        internal static bool folder_custmoized = false;//the folder output is customized
        internal static bool folder_same = false;//the folder output is same as the source folder
        internal static string outputDir;//txt output folder
        internal static int language;
        internal static bool convertCountOverLimit = false;
        internal static int ProcessCount;//allowed convert count
    }
}
