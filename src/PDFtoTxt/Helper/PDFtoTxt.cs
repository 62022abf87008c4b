using System.IO;
using Aspose.Pdf.Text;

namespace PDFtoTxt.Helper
{
    /// <summary>
    /// PDF to plain text: the text of each page in the order it is drawn, line by line.
    /// </summary>
    internal class PDFtoTxt : Transfer
    {
        private static readonly object lockKey = new object();

        internal PDFtoTxt(TransferSettings transSettings) : base(transSettings)
        {
        }

        protected virtual TextExtractionOptions.TextFormattingMode FormattingMode
        {
            get { return TextExtractionOptions.TextFormattingMode.Raw; }
        }

        protected override object getLockKey()
        {
            return lockKey;
        }

        protected override void TransferDocument(TransferItem item)
        {
            ConvertItem(item, document =>
            {
                TextAbsorber absorber = new TextAbsorber(new TextExtractionOptions(FormattingMode));
                document.Pages.Accept(absorber);
                File.WriteAllText(item.targetFilePath, absorber.Text);
            });
        }
    }
}
