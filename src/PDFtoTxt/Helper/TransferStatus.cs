/*
 * Lifecycle of one item: Waiting, Processing, then Fail or Success.
 */
namespace PDFtoTxt.Helper
{
    enum TransferStatus
    {
        Waiting,
        Processing,
        Fail,
        Success
    }
}
