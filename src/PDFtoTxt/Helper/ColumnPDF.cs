using Aspose.Pdf.Text;

namespace PDFtoTxt.Helper
{
    /// <summary>
    /// PDF to text that keeps the page's layout: each line at its height, words at their place,
    /// so columns stay side by side.
    /// </summary>
    internal class ColumnPDF : PDFtoTxt
    {
        private static readonly object lockKey = new object();

        internal ColumnPDF(TransferSettings transSettings) : base(transSettings)
        {
        }

        protected override TextExtractionOptions.TextFormattingMode FormattingMode
        {
            get { return TextExtractionOptions.TextFormattingMode.Pure; }
        }

        protected override object getLockKey()
        {
            return lockKey;
        }
    }
}
