/*
 * Declares the conversion methods that GetTransfer maps to Transfer subclasses, plus
 * rounding-style and transfer-type value sets.
 */
namespace PDFtoTxt
{
    enum TransferMethod
    {
        pdftotxt,
        columntxt,
        pdftotex,
        ocrpdf
    }

    public enum RoundStyle
    {
        None = 0,
        All = 1,
        Left = 2,
        Right = 3,
        Top = 4,
        Bottom = 5,
        BottomLeft = 6,
        BottomRight = 7
    }
    enum TransferType
    {
        compress = 0,
        rgb_compress = 1,
        web_compress = 2
    }
}
