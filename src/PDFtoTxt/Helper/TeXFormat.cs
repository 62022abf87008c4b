/*
 * Converts a PDF to LaTeX by having Aspose save the opened document in its TeX format straight to
 * the item's target path, inside the ConvertItem callback of the base Transfer class.
 */
using Aspose.Pdf;

namespace PDFtoTxt.Helper
{
    /// <summary>
    /// PDF to a LaTeX document with each page's text.
    /// </summary>
    internal class TeXFormat : Transfer
    {
        private static readonly object lockKey = new object();

        internal TeXFormat(TransferSettings transSettings) : base(transSettings)
        {
        }

        protected override object getLockKey()
        {
            return lockKey;
        }

        protected override void TransferDocument(TransferItem item)
        {
            ConvertItem(item, document => document.Save(item.targetFilePath, SaveFormat.TeX));
        }
    }
}
