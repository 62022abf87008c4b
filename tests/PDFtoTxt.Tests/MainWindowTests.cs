/*
 * Drives MainWindow through Ui to check its opening title, adding and rejecting files, unlocking
 * an encrypted PDF, refused page ranges and the close prompt. It also checks the bounds
 * GraphicsPathHelper gives a rounded rectangle. Window state is read back from the grid, where
 * column 1 holds the page range and column 2 the status, and from the window's transferItems.
 * Ui.Answers is shared by every test, so the closing test restores its default in finally.
 */
using iTextSharp.text.pdf;
using PDF;
using System;
using System.Drawing;
using System.Linq;
using System.IO;
using Xunit;

namespace PDFtoTxt.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void MainWindow_OpensWithUnregisteredTitle()
        {
            Assert.Equal(Tips.unregistedTip, Ui.Run(() => Ui.NewWindow().Text));
        }

        [Fact]
        public void CreatePath_WithCorrection_PutsTopRightArcBoxAt89()
        {
            RectangleF bounds = GraphicsPathHelper.CreatePath(new Rectangle(0, 0, 100, 40), 10, RoundStyle.All, true).GetBounds();
            // For a 100×40 box with radius 10 and correction on, the expected bounds are right 99
            // (89 + 10, the top-right arc box) and bottom 39. Values are rounded to 3 decimals to
            // absorb float error.
            Assert.Equal(new[] { 0.0, 0.0, 89 + 10, 40 - 1 }, new[] { bounds.Left, bounds.Top, bounds.Right, bounds.Bottom }.Select(at => Math.Round(at, 3)));
        }

        [Fact]
        public void AddFiles_QueuesPdfs_AndRejectsOtherFiles()
        {
            string folder = Pdfs.NewFolder();
            string pdf = Pdfs.Write(Path.Combine(folder, "two.pdf"), null, new[] { (72f, 700f, "one") }, new[] { (72f, 700f, "two") });
            string text = Path.Combine(folder, "notes.pdf");
            // This file has a .pdf name but holds plain text.
            File.WriteAllText(text, "not a PDF");
            MainWindow window = Ui.NewWindow();

            // AddFiles returns only the file names of the files it rejects.
            Assert.Equal(new[] { "notes.pdf" }, Ui.Run(() => window.AddFiles(new[] { pdf, text })));
            Assert.Equal(1, Ui.Run(() => window.dataGridView.Rows.Count));
            // A new row's range spans every page, here "1-2".
            Assert.Equal("1-2", Ui.Run(() => window.dataGridView[1, 0].Value));
            Assert.Equal(pdf, window.transferItems[0].FilePath);
        }

        [Fact]
        public void Unlock_WrongPasswordKeepsFileEncrypted_RightOneUnlocksIt()
        {
            string pdf = Pdfs.Write(Path.Combine(Pdfs.NewFolder(), "secret.pdf"), "open sesame", new[] { (72f, 700f, "hidden") });
            MainWindow window = Ui.NewWindow();
            Ui.Run(() => window.AddFiles(new[] { pdf }));
            Assert.Equal("Encrypted", Ui.Status(window, 0));
            // The row is made current before Unlock, which takes only a password.
            Ui.Run(() => window.dataGridView.CurrentCell = window.dataGridView[0, 0]);

            Assert.False(Ui.Run(() => window.Unlock("wrong")));
            Assert.True(window.transferItems[0].Encrypted);

            Assert.True(Ui.Run(() => window.Unlock("open sesame")));
            Assert.Equal(MessageTip.FILE_DECRYPTED, Ui.Status(window, 0));
            // Once unlocked, the page count is known, so the range becomes "1-1". The fresh
            // PdfReader below checks that the file on disk is no longer encrypted.
            Assert.Equal("1-1", Ui.Run(() => window.dataGridView[1, 0].Value));
            using (var reader = new PdfReader(pdf))
            {
                Assert.False(reader.IsEncrypted());
            }
        }

        [Fact]
        public void SetPageRange_RefusesBadRanges_AndKeepsTheOldOne()
        {
            string pdf = Pdfs.Write(Path.Combine(Pdfs.NewFolder(), "three.pdf"), null,
                new[] { (72f, 700f, "1") }, new[] { (72f, 700f, "2") }, new[] { (72f, 700f, "3") });
            MainWindow window = Ui.NewWindow();
            Ui.Run(() => window.AddFiles(new[] { pdf }));

            // The three ranges are reversed, past the last of 3 pages, and not a number.
            foreach (string range in new[] { "3-2", "2-4", "two-3" })
            {
                Assert.False(Ui.Run(() => window.SetPageRange(0, range)));
            }
            Assert.Equal("1-3", Ui.Run(() => window.dataGridView[1, 0].Value));
            // Each refused range leaves the old range in place and the whole-document flag still
            // set.
            Assert.True(window.transferItems[0].TransferAllPagFlag);
        }

        [Fact]
        public void Closing_AsksFirst_AndStaysOpenOnNo()
        {
            MainWindow window = Ui.NewWindow();
            try
            {
                Ui.Answers = new[] { "No" };
                Ui.Run(() => { window.Close(); return 0; });
                Assert.False(window.IsDisposed);

                Ui.Answers = new[] { "Yes" };
                Ui.Run(() => { window.Close(); return 0; });
                Assert.True(window.IsDisposed);
            }
            finally
            {
                Ui.Answers = new[] { "Cancel", "No", "OK" };
            }
        }
    }
}
