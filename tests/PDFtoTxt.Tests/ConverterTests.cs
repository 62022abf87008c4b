/*
 * Converts small generated PDFs through the main window and checks the files written. It covers
 * text in drawn order limited to a page range and sent to a chosen folder, side-by-side column
 * text, LaTeX escaping and page breaks, OCR of an image-only page, and a file whose output cannot
 * be written. Each test writes its PDFs into a fresh temp folder with Pdfs and picks the output
 * kind by combo box index 0 to 3. It drives the window only through Ui.Run or Ui.Convert, so every
 * control is touched on the shared UI thread.
 */
using PDF;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace PDFtoTxt.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void Text_KeepsDrawnOrder_ConvertsOnlyChosenPages_IntoChosenFolder()
        {
            string folder = Pdfs.NewFolder(), output = Pdfs.NewFolder();
            // Page 1 holds the two columns and page 2 holds "Last page", so the range 1-1 set
            // below must leave page 2's text out.
            string pdf = Pdfs.Write(Path.Combine(folder, "paper.pdf"), null, Pdfs.TwoColumns, new[] { (72f, 700f, "Last page") });
            MainWindow window = Ui.NewWindow();
            Ui.Run(() => window.AddFiles(new[] { pdf }));
            Assert.True(Ui.Run(() => window.SetPageRange(0, "1-1")));
            // Run takes a Func, so a call with no result is wrapped to return 0.
            Ui.Run(() => { window.SetOutputFolder(output); return 0; });

            // Another program holds the file open for reading.
            using (new FileStream(pdf, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // The run must still succeed while another handle with FileShare.Read holds the
                // PDF; the "Success" status below checks this.
                Ui.Convert(window, 0);
            }

            string text = File.ReadAllText(Path.Combine(output, "paper.txt"));
            // (?s) lets . cross line breaks. TwoColumns draws the whole left column first, so
            // drawn order gives both left lines before either right line.
            Assert.Matches("(?s)Left one.*Left two.*Right one.*Right two", text);
            Assert.DoesNotContain("Last page", text);
            // The text goes only to the chosen folder, not beside the PDF.
            Assert.False(File.Exists(Path.Combine(folder, "paper.txt")));
            Assert.Equal("Success", Ui.Status(window, 0));
        }

        [Fact]
        public void ColumnText_KeepsColumnsSideBySide()
        {
            string pdf = Pdfs.Write(Path.Combine(Pdfs.NewFolder(), "columns.pdf"), null, Pdfs.TwoColumns);

            Ui.Convert(Ui.NewWindow(), 1, pdf);

            string[] lines = File.ReadAllLines(Path.ChangeExtension(pdf, ".txt"));
            // Format 1 is expected to put each row of both columns on one line, with spaces
            // between.
            Assert.Matches("^ *Left one +Right one$", lines[0]);
            Assert.Matches("^ *Left two +Right two$", lines[1]);
            // Both right-column entries start at x 320, so they must start at the same character
            // column.
            Assert.Equal(lines[0].IndexOf("Right one"), lines[1].IndexOf("Right two"));
        }

        [Fact]
        public void LaTeX_EscapesSpecialCharacters_AndBreaksPages()
        {
            string pdf = Pdfs.Write(Path.Combine(Pdfs.NewFolder(), "fish.pdf"), null,
                new[] { (72f, 700f, "Fish & chips 100% my_file") }, new[] { (72f, 700f, "Second") });

            Ui.Convert(Ui.NewWindow(), 2, pdf);

            string tex = File.ReadAllText(Path.ChangeExtension(pdf, ".tex"));
            Assert.Matches(@"^\\documentclass\{article\}\s*\\begin\{document\}", tex);
            // Each of &, % and _ must come out with a backslash before it.
            Assert.Contains(@"Fish \& chips 100\% my\_file", tex);
            // Page 1's last words, then \newpage, then page 2's text, then \end{document} closing
            // the file.
            Assert.Matches(@"(?s)my\\_file\s*\\newpage\s*Second\s*\\end\{document\}\s*$", tex);
        }

        [Fact]
        public void OcrText_ReadsPrintedWordsFromAnImage()
        {
            string pdf = Pdfs.Write(Path.Combine(Pdfs.NewFolder(), "scan.pdf"), null, (document, writer) =>
            {
                // The text exists only as pixels in a PNG, and the page gets no text operators.
                // Only OCR (format 3) can recover the words.
                using (var bitmap = new Bitmap(1200, 200))
                using (var graphics = Graphics.FromImage(bitmap))
                using (var font = new Font(FontFamily.GenericSansSerif, 60))
                using (var png = new MemoryStream())
                {
                    graphics.Clear(Color.White);
                    graphics.DrawString("HELLO SCANNED WORLD", font, Brushes.Black, 20, 40);
                    bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                    var image = iTextSharp.text.Image.GetInstance(png.ToArray());
                    // The 1200×200 pixel bitmap is fitted into a 500×100 point box, keeping its
                    // 6:1 shape.
                    image.ScaleToFit(500, 100);
                    document.Add(image);
                }
            });

            Ui.Convert(Ui.NewWindow(), 3, pdf);

            Assert.Contains("HELLO SCANNED WORLD", File.ReadAllText(Path.ChangeExtension(pdf, ".txt")));
        }

        [Fact]
        public void FailingFile_IsMarkedFail_AndSpendsNoTrialRun()
        {
            string pdf = Pdfs.Page(Path.Combine(Pdfs.NewFolder(), "blocked.pdf"), "text");
            // A directory named blocked.txt sits where the text output would go, so writing the
            // file fails.
            Directory.CreateDirectory(Path.ChangeExtension(pdf, ".txt"));
            int trial = Coolv.GetTrailCount();

            MainWindow window = Ui.Convert(Ui.NewWindow(), 0, pdf);

            Assert.Equal("Fail", Ui.Status(window, 0));
            // A failed file must not use up a trial run.
            Assert.Equal(trial, Coolv.GetTrailCount());

            // An output folder that cannot be made still ends the run.
            Ui.Run(() => { window.SetOutputFolder(Path.Combine(pdf, "out")); return 0; });
            // The folder path lies under a file, so it can never be created.
            Ui.Convert(window, 0);
            // A hidden progress bar shows the run has ended rather than hanging.
            Assert.False(Ui.Run(() => window.progressBar.Visible));
        }
    }
}
