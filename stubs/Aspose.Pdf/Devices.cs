// Stand-in for Aspose.Pdf's rendering devices: TiffDevice hands the pages on to Ghostscript.
using System;
using System.Diagnostics;

namespace Aspose.Pdf.Devices
{
    public class Resolution
    {
        public Resolution(int value)
        {
            X = value;
            Y = value;
        }

        public int X { get; set; }

        public int Y { get; set; }
    }

    public abstract class DocumentDevice
    {
        public abstract void Process(Document document, string outputFileName);
    }

    /// <summary>
    /// Renders every page of a document into one multi-page TIFF.
    /// </summary>
    public class TiffDevice : DocumentDevice
    {
        private readonly Resolution resolution;

        public TiffDevice(Resolution resolution)
        {
            this.resolution = resolution;
        }

        /// <summary>
        /// Unlike Aspose, which renders the in-memory Document itself, this stub runs the external
        /// gs command on document.FileName and writes a grayscale TIFF.
        /// </summary>
        public override void Process(Document document, string outputFileName)
        {
            var info = new ProcessStartInfo("gs", string.Format(
                "-q -dSAFER -dBATCH -dNOPAUSE -sDEVICE=tiffgray -sCompression=lzw -r{0}x{1} -sOutputFile=\"{2}\" \"{3}\"",
                resolution.X, resolution.Y, outputFileName, document.FileName))
            {
                UseShellExecute = false,
                RedirectStandardError = true
            };
            using (Process gs = System.Diagnostics.Process.Start(info))
            {
                string error = gs.StandardError.ReadToEnd();
                gs.WaitForExit();
                if (gs.ExitCode != 0)
                {
                    throw new InvalidOperationException("Ghostscript failed: " + error);
                }
            }
        }
    }
}
