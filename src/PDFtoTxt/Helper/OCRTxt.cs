/*
 * Converts scanned PDFs to text: the pages are rendered into a temporary TIFF with the device set
 * in the constructor, then the tesseract command reads that image and its standard output is
 * written to the item's target file. The lambda given to ConvertItem receives the opened document,
 * and the temporary image is deleted whether the rendering or the reading succeeds or throws.
 */
using System;
using System.Diagnostics;
using System.IO;
using Aspose.Pdf.Devices;

namespace PDFtoTxt.Helper
{
    /// <summary>
    /// Scanned PDF to text: the pages are rendered into a TIFF at AppSettings.resolution, and
    /// Tesseract reads the text from it.
    /// </summary>
    internal class OCRTxt : Transfer
    {
        private static readonly object lockKey = new object();

        internal OCRTxt(TransferSettings transSettings) : base(transSettings)
        {
            transSettings.documentDevice = new TiffDevice(AppSettings.resolution);
        }

        protected override object getLockKey()
        {
            return lockKey;
        }

        protected override void TransferDocument(TransferItem item)
        {
            ConvertItem(item, document =>
            {
                // GetTempFileName creates an empty file with a unique name, which the device then
                // writes over.
                string image = Path.GetTempFileName();
                try
                {
                    transSettings.documentDevice.Process(document, image);
                    File.WriteAllText(item.targetFilePath, ReadText(image));
                }
                finally
                {
                    File.Delete(image);
                }
            });
        }

        private static string ReadText(string image)
        {
            // The path is quoted so that folders with spaces still work; "stdout" makes tesseract
            // print the text instead of writing a file, and -l eng selects English.
            ProcessStartInfo info = new ProcessStartInfo("tesseract", "\"" + image + "\" stdout -l eng")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process tesseract = Process.Start(info))
            {
                string text = tesseract.StandardOutput.ReadToEnd();
                string error = tesseract.StandardError.ReadToEnd();
                tesseract.WaitForExit();
                // A non-zero exit becomes an exception carrying tesseract's error output, so no
                // text file is written for that item.
                if (tesseract.ExitCode != 0)
                {
                    throw new InvalidOperationException("Tesseract failed: " + error);
                }
                return text;
            }
        }
    }
}
