// Stand-in for Aspose.Pdf's PdfFileEditor: PdfPig copies the pages.
using System.IO;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Writer;

namespace Aspose.Pdf.Facades
{
    public class PdfFileEditor
    {
        public bool CloseConcatenatedStreams { get; set; }

        /// <summary>
        /// Writes pages startPage..endPage (from 1) of inputStream to outputStream as a new PDF.
        /// </summary>
        public bool Extract(Stream inputStream, int startPage, int endPage, Stream outputStream)
        {
            using (PdfDocument source = PdfDocument.Open(inputStream))
            {
                var builder = new PdfDocumentBuilder();
                for (int page = startPage; page <= endPage; page++)
                {
                    builder.AddPage(source, page);
                }
                byte[] pdf = builder.Build();
                outputStream.Write(pdf, 0, pdf.Length);
            }
            if (CloseConcatenatedStreams)
            {
                inputStream.Close();
                outputStream.Close();
            }
            return true;
        }
    }
}
