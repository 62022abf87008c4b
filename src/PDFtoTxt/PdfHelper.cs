using PDF;
using PDFtoTxt.Helper;
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Threading;
using System.Windows.Forms;

namespace PDFtoTxt
{
    class PdfHelper
    {
        internal static readonly string DIR_SEPORATOR = "\\";
        internal const string registerMsg = "Register";
        internal const string explorer = "explorer.exe";
        internal static readonly string ALL_FLAG = "All";
        internal static readonly string TEMP_PDF = @"C:\temp.pdf";
        internal static readonly string ERROR_TIP = "can not be compressed";
        internal static readonly string REGISTER_INFO = "Register Information";
        internal static readonly char DASH = '-';
        internal static readonly string OUT_ATTACH = "_out";
        internal static readonly string IMG_ATTACH = "_img";
        internal static readonly string PAGE = "-Page";
        internal const string PROGRESS_FINISHED = "Progress has finished";
        internal const string msgTitle = "message";
        internal static bool workKey = false;

        /// <summary>
        /// Restrict usage of this app
        /// </summary>
        /// <param name="showTip">tip message</param>
        /// <param name="url">jump url</param>
        /// <param name="title">dailog title</param>
        /// <param name="command">command</param>
        internal static void ShowDialog(string showTip = MessageTip.RECOMMEND_REGISTER,
         string url = "http://www.converter-vendor.example/text-tool",
         string title = registerMsg, string command = explorer)
        {
            // Restores the default message when a caller passes null explicitly, which the default
            // parameter value does not cover.
            if (object.Equals(showTip, null))
            {
                showTip = MessageTip.RECOMMEND_REGISTER;
            }
            if (MessageBox.Show(showTip, title,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
            {
                // The url goes to explorer.exe, which opens it in the default browser. The command
                // parameter is not used.
                Process.Start(explorer, url);
            }
        }
        /// <summary>
        /// redirect to registered website
        /// </summary>
        /// <param name="url"></param>
        internal static void RedirectToWebsite(string url = "http://www.converter-vendor.example/text-tool")
        {
            Process.Start(explorer, url);
        }
        /// <summary>
        /// default msg
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="title"></param>
        internal static void ShowMsg(string msg = PROGRESS_FINISHED, string title = msgTitle)
        {
            MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// Convert count limited
        /// </summary>
        /// <param name="pdfCount">Queue size</param>
        /// <param name="showTip">info string</param>
        internal static void ConvertOverLimit(int pdfCount,
            string showTip = "You have not registered this product. Only one PDF file will be converted. Would you like to register our product for no limitation?")
        {
            // Also sets the shared flag convertCountOverLimit in both branches, so every call
            // overwrites the previous result.
            if (pdfCount > Config.CONVERT_MAX_TIMES)
            {
                AppSettings.convertCountOverLimit = true;
                // With only an OK button, closing the box also returns OK, so the site opens
                // either way. ShowDialog instead uses OKCancel.
                if (MessageBox.Show(showTip, registerMsg,
                               MessageBoxButtons.OK, MessageBoxIcon.Asterisk) == DialogResult.OK)
                {
                    RedirectToWebsite();
                }
            }
            else
            {
                AppSettings.convertCountOverLimit = false;
            }
        }
        /// <summary>
        /// start new thread
        /// </summary>
        /// <param name="callback">callback function</param>
        /// <param name="param">param</param>
        internal static void startThread(ParameterizedThreadStart callback, object param)
        {
            // Background threads do not keep the process alive, so closing the main form ends any
            // unfinished work.
            Thread thread = new Thread(callback.Invoke) { IsBackground = true };
            thread.Start(param);
        }
        /// <summary>
        /// change the ext of filename
        /// </summary>
        /// <param name="fileName">filename</param>
        /// <param name="targetSuffix">target ext suffix</param>
        /// <returns></returns>
        internal static string TransferSuffix(string fileName, string targetSuffix)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                // A blank name falls back to the current UTC time as the file name, with any ':'
                // replaced, as Windows file names cannot hold it.
                return DateTime.UtcNow.ToLongTimeString().Replace(':', '-') + targetSuffix;
            }
            return Path.GetFileNameWithoutExtension(fileName) + targetSuffix;
        }
        /// <summary>
        /// combine dir and file name
        /// </summary>
        /// <param name="dirPath">dir</param>
        /// <param name="fileName">file name</param>
        /// <returns></returns>
        internal static string GetFullPath(string dirPath, string fileName)
        {
            // Plain concatenation, so a dirPath already ending in '\' gives a doubled separator.
            return dirPath + DIR_SEPORATOR + fileName;
        }
        /// <summary>
        /// copy current pdf file to temp pdf file
        /// 1 pdfpath
        /// 2 start page
        /// 3 end page
        /// </summary>
        /// <param name="pdfPath"></param>
        /// <returns></returns>
        internal static string CopyToTempPdf(string pdfPath, int startIndex, int endIndex)
        {
            //save pdf at [startpage,endpage] to temp.pdf file in temp dir
            string tempPdfFile = Path.GetTempFileName();
            Aspose.Pdf.Facades.PdfFileEditor editor = new Aspose.Pdf.Facades.PdfFileEditor();
            editor.CloseConcatenatedStreams = true;
            // Read access alone, so a read-only PDF or one another process reads can be copied.
            using (FileStream sourceFile = new FileStream(pdfPath, FileMode.Open, FileAccess.Read))
            {
                using (FileStream targetFile = new FileStream(tempPdfFile, FileMode.Create))
                {
                    // Writes only pages startIndex to endIndex into the temp file. The page
                    // numbering is as expected by PdfFileEditor.Extract.
                    editor.Extract(sourceFile, startIndex, endIndex, targetFile);
                }
            }
            return tempPdfFile;
        }

        /// <summary>
        /// copy to temp pdf
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        internal static TransferItem CopyToTempPdf(TransferItem item)
        {
            item.tempFilePath = CopyToTempPdf(item.FilePath, item.StartPage, item.EndPage);
            return item;
        }

        /// <summary>
        /// convert range string to startpage and endpage
        /// 1 range
        /// 2 transfeeritem
        /// </summary>
        /// <param name="pdfRange"></param>
        /// <param name="tranferItem"></param>
        internal static TransferItem ConvertRangeToPage(string pdfRange, TransferItem tranferItem)
        {
            // Expects "start-end", for example "3-7" gives StartPage 3 and EndPage 7. A range with
            // no dash throws IndexOutOfRangeException, and non-numeric parts throw
            // FormatException.
            string[] pdfPages = pdfRange.Split(DASH);
            //validate has already done before ,so porse directly here
            tranferItem.StartPage = int.Parse(pdfPages[0].Trim());
            tranferItem.EndPage = int.Parse(pdfPages[1].Trim());
            return tranferItem;
        }
        /// <summary>
        /// convert startpage and endpage to range string
        /// </summary>
        /// <param name="startPage"></param>
        /// <param name="endPage"></param>
        /// <returns></returns>
        internal static string ConvertPageToRange(int startPage, int endPage)
        {
            // An endPage of 0 or less yields null rather than a range string, so callers must
            // handle null.
            if (endPage > 0)
            {
                return startPage.ToString() + DASH + endPage.ToString();
            }
            return null;
        }
        /// <summary>
        /// config the transfer setting
        /// 1 transfersettings
        /// </summary>
        /// <param name="settings"></param>
        internal static TransferSettings ConfigTransferSettings(TransferSettings settings)
        {
            // Types 0, 1 and 3 all produce .txt and differ only in transfer method. Only type 2
            // produces .tex.
            switch (settings.transferType)
            {
                case 0:
                    {
                        settings.targetSuffix = FileSuffix.TXT_SUFFIX;
                        settings.transferMethod = TransferMethod.pdftotxt;
                        break;
                    }
                case 1:
                    {
                        settings.targetSuffix = FileSuffix.TXT_SUFFIX;
                        settings.transferMethod = TransferMethod.columntxt;

                        break;
                    }
                case 2:
                    {
                        settings.targetSuffix = FileSuffix.Tex_SUFFIX;
                        settings.transferMethod = TransferMethod.pdftotex;
                        break;
                    }
                case 3:
                    {
                        settings.targetSuffix = FileSuffix.TXT_SUFFIX;
                        settings.transferMethod = TransferMethod.ocrpdf;
                        break;
                    }
                default:
                    {
                        // An unknown transferType returns null instead of settings, and callers
                        // must check for it.
                        return null;
                    }
            }
            return settings;
        }

        /// <summary>
        /// judge file isPdf
        /// 1 filepath
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        internal static bool isPdfFile(string filePath)
        {
            //pdf file contains  '%''P''D''F' keyword
            byte[] src = new byte[] { 0x25, 0x50, 0x44, 0x46 };
            byte[] dst = null;
            FileStream reader = null;
            try
            {
                reader = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                dst = new byte[src.Length];
                reader.Read(dst, 0, dst.Length);

            }
            //some error in read file
            catch
            {
                return false;
            }
            finally
            {
                if (!object.Equals(reader,null))
                {
                    reader.Dispose();
                    reader = null;
                }
            }
            // True only when the first four bytes equal the PDF signature held in src. A file
            // shorter than four bytes leaves the unread tail of dst as zeros, so it fails the
            // match. Any open or read error returns false before this line is reached.
            return ((IStructuralEquatable)src).Equals(dst, StructuralComparisons.StructuralEqualityComparer);
        }

        /// <summary>
        /// if item encrypted ,transferItem encrypted attr to true else  false
        /// </summary>
        /// <param name="item"></param>
        internal static TransferItem CheckItemEncrypted(TransferItem item)
        {
            // Only items already flagged as encrypted are opened again. Unflagged items are
            // returned unchanged.
            if (!item.Encrypted)
            {
                return item;
            }
            iTextSharp.text.pdf.PdfReader pdfReader = null;
            try
            {
                pdfReader=new iTextSharp.text.pdf.PdfReader(item.FilePath);
                // These values are refreshed only on a successful open. After a failure TotalPage
                // and Size keep their earlier values and the item is treated as encrypted.
                item.TotalPage = pdfReader.NumberOfPages;
                item.Encrypted = pdfReader.IsEncrypted();
                // Whole megabytes by integer division, so files under one MB give 0.
                item.Size = pdfReader.FileLength / Param.MB;
            }
            catch (Exception)
            {
                item.Encrypted = true;
            }
            finally
            {
                if (!object.Equals(null, pdfReader))
                {
                    pdfReader.Dispose();
                    pdfReader = null;
                }
            }

            return item;
        }

        /// <summary>
        /// remove password from pdf
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        internal static TransferItem removePassword(TransferItem item)
        {
            iTextSharp.text.pdf.PdfReader reader = null;
            FileStream file = null;
            byte[] pdfBytes = null;
            iTextSharp.text.pdf.PdfCopy copy = null;
            bool hasOk = false;
            iTextSharp.text.Document doc = null;
            // GetRandomFileName gives only a name, so the copy is written relative to the current
            // working directory.
            string tempFilePath = Path.GetRandomFileName();
            if (!object.Equals(item.password, null))
            {
                // The password is sent as ASCII bytes. Any non-ASCII character becomes '?' and
                // will not match.
                pdfBytes = System.Text.Encoding.ASCII.GetBytes(item.password);
            }
            try
            {
                reader = new iTextSharp.text.pdf.PdfReader(item.FilePath, pdfBytes);
                file = new FileStream(tempFilePath, FileMode.Create);
                // The whole copy uses the size of page 1, so a document with no pages throws here
                // and ends up in the catch.
                doc = new iTextSharp.text.Document(reader.GetPageSize(1));
                copy = new iTextSharp.text.pdf.PdfCopy(doc, file);
                copy.CloseStream = true;
                copy.Open();
                doc.Open();
                for (int page = 1; page <= reader.NumberOfPages; page++)
                {
                    copy.AddPage(copy.GetImportedPage(reader, page));
                }
                item.TotalPage = reader.NumberOfPages;
                hasOk = true;
            }
            catch (Exception)
            {
                item.Encrypted = true;
            }
            finally
            {
                // An error while closing leaves the copy incomplete, so the file is not replaced.
                try
                {
                    if (!object.Equals(null, reader))
                    {
                        reader.Dispose();
                        reader = null;
                    }
                    if (!object.Equals(copy, null))
                    {
                        copy.Dispose();
                        copy = null;
                    }
                    if (!object.Equals(null, doc))
                    {
                        doc.Close();
                        doc.Dispose();
                        doc = null;
                    }
                    if (!object.Equals(null, file))
                    {
                        file.Dispose();
                        file = null;
                    }
                }
                catch
                {
                    hasOk = false;
                }
            }
            // The original file is overwritten only when the copy finished. A failed open, for
            // example a wrong password, leaves the source untouched and marked encrypted.
            if (hasOk)
            {
                try
                {
                    System.IO.File.Copy(tempFilePath, item.FilePath, true);
                    item.Encrypted = false;
                }
                catch (Exception)
                {
                    item.Encrypted = true;
                }
            }
            return item;
        }
        /// <summary>
        /// transfer  x y recWidth recHeight into the format to use in xfa
        /// 1 x
        /// 2 y
        /// 3 recwidth
        /// 4 recheight
        /// 5 pageheight
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="recWidth"></param>
        /// <param name="recHeight"></param>
        /// <param name="pageHeight"></param>
        /// <returns></returns>
        internal static int RectangleTransfer_lly(int x, int y, int recWidth, int recHeight, int pageHeight)
        {
            // Flips the top-left based y into a bottom-left origin and scales by 4.166. For
            // example, pageHeight 1000, y 100 and recHeight 200 give (1000-100-200)/4.166 = 168
            // after truncation.
            return (int)((pageHeight - y - recHeight) / 4.166);
        }
        internal static int RectangleTransfer_urx(int x, int y, int recWidth, int recHeight, int pageHeight)
        {
            // Right edge scaled by 4.166. For example, x 100 and recWidth 300 give 400/4.166 = 96.
            return (int)((x + recWidth) / 4.166);
        }
        internal static int RectangleTransfer_ury(int x, int y, int recWidth, int recHeight, int pageHeight)
        {
            // Top edge measured from the bottom of the page. For example, pageHeight 1000 and y
            // 100 give 900/4.166 = 216.
            return (int)((pageHeight - y) / 4.166);
        }
    }
}
