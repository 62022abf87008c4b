/*
 * Shared test plumbing. Ui hosts the windows on one background STA thread that runs a message
 * loop, runs test code there through Invoke, and clicks through message boxes on a timer. Pdfs
 * writes small PDFs with iTextSharp into fresh temp folders. Tests call Ui.Run for any control
 * access, and Ui.Convert to start a run and poll until it ends. Parallel test runs are off, so the
 * UI thread, Ui.Answers and the trial count are never shared by two tests at once.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using PDFtoTxt;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;

// The tests share one UI thread and the trial's 10 runs: one at a time, the used-up trial last.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("PDFtoTxt.Tests.TrialUsedUpLast", "PDFtoTxt.Tests")]

namespace PDFtoTxt.Tests
{
    public class TrialUsedUpLast : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            // OrderBy on a bool puts false before true, so any collection whose name contains
            // TrialUsedUpTests runs after all others. Being a stable sort, it keeps the others in
            // their given order.
            return testCollections.OrderBy(collection => collection.DisplayName.Contains(nameof(TrialUsedUpTests)));
        }
    }

    /// <summary>
    /// Runs the windows on one UI thread with a message loop, as Application.Run does, and
    /// answers each message box they show with the first of Answers it offers.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Button texts the timer may click.
        /// </summary>
        internal static string[] Answers = { "Cancel", "No", "OK" };
        /// <summary>
        /// Made on the UI thread, so Invoke on it runs delegates there.
        /// </summary>
        private static readonly Control marshal;

        static Ui()
        {
            // The constructor blocks until the control and timer exist, so the first Invoke has a
            // target on the loop thread.
            var ready = new ManualResetEventSlim();
            Control control = null;
            var thread = new Thread(() =>
            {
                control = new Control();
                control.CreateControl();
                // A Windows Forms timer ticks on the thread whose loop pumps it. It also fires
                // while a modal box's own loop is running inside an Invoke, so that box still gets
                // answered.
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (sender, e) => AnswerBoxes();
                timer.Start();
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            marshal = control;
        }

        private static void AnswerBoxes()
        {
            // Clicking closes a box and changes OpenForms, so the list is copied before the loop.
            foreach (Form box in Boxes().ToList())
            {
                // Clicks the first button, in the box's control order, whose text is in Answers. A
                // box offering none of them stays open.
                box.Controls.OfType<Button>().FirstOrDefault(button => Answers.Contains(button.Text))?.PerformClick();
            }
        }

        private static IEnumerable<Form> Boxes()
        {
            // Boxes are found by type name, so only message boxes shown as forms of a class with
            // that name are seen.
            return Application.OpenForms.Cast<Form>().Where(form => form.GetType().Name == "MessageBoxForm");
        }

        internal static T Run<T>(Func<T> action)
        {
            // Invoke blocks the test thread until the delegate has run on the UI thread, then
            // casts its object result.
            return (T)marshal.Invoke(action);
        }

        internal static MainWindow NewWindow()
        {
            return Run(() =>
            {
                var window = new MainWindow();
                window.Show();
                return window;
            });
        }

        /// <summary>
        /// Adds the files, chooses the format and converts; returns when the run has ended and
        /// its message is answered.
        /// </summary>
        internal static MainWindow Convert(MainWindow window, int format, params string[] files)
        {
            Run(() =>
            {
                window.AddFiles(files);
                window.comboBoxFormat.SelectedIndex = format;
                window.ConvertFiles();
                return 0;
            });
            // After two minutes the wait gives up and returns; the caller's assertions then report
            // the failure instead of the suite hanging.
            var end = DateTime.Now.AddMinutes(2);
            // Both checks run in one call on the UI thread. For example, a run that has ended but
            // still shows its result box keeps the wait going until the timer clicks it.
            while (Run(() => window.progressBar.Visible || Boxes().Any()) && DateTime.Now < end)
            {
                Thread.Sleep(100);
            }
            return window;
        }

        internal static string Status(MainWindow window, int row)
        {
            // Column 2 holds the status, and Convert.ToString turns a null cell into "".
            return Run(() => System.Convert.ToString(window.dataGridView[2, row].Value));
        }
    }

    /// <summary>
    /// Small PDFs written with iTextSharp.
    /// </summary>
    internal static class Pdfs
    {
        internal static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }

        /// <summary>
        /// One page per entry; each page is a list of (x, y, text) drawn in that order.
        /// </summary>
        internal static string Write(string path, string password, params (float x, float y, string text)[][] pages)
        {
            // Each page's list becomes a drawing action for the other overload.
            return Write(path, password, pages.Select(page => (Action<Document, PdfWriter>)((document, writer) =>
            {
                PdfContentByte content = writer.DirectContent;
                content.BeginText();
                content.SetFontAndSize(BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.WINANSI, false), 12);
                foreach (var (x, y, text) in page)
                {
                    // Coordinates are points from the page's bottom-left corner. On A4 (595×842),
                    // (72, 700) is one inch from the left edge, near the top.
                    content.SetTextMatrix(x, y);
                    content.ShowText(text);
                }
                content.EndText();
            })).ToArray());
        }

        internal static string Write(string path, string password, params Action<Document, PdfWriter>[] pages)
        {
            using (var file = new FileStream(path, FileMode.Create))
            {
                var document = new Document(PageSize.A4);
                PdfWriter writer = PdfWriter.GetInstance(document, file);
                if (password != null)
                {
                    byte[] secret = Encoding.ASCII.GetBytes(password);
                    // The same bytes serve as user and owner password, allowing only printing,
                    // with 128-bit encryption. iTextSharp needs this before document.Open.
                    writer.SetEncryption(secret, secret, PdfWriter.AllowPrinting, PdfWriter.STRENGTH128BITS);
                }
                document.Open();
                foreach (var page in pages)
                {
                    // iTextSharp skips NewPage on a still-empty page, so the first call adds no
                    // blank page.
                    document.NewPage();
                    page(document, writer);
                }
                document.Close();
            }
            return path;
        }

        internal static string Page(string path, string text)
        {
            return Write(path, null, new[] { (72f, 700f, text) });
        }

        /// <summary>
        /// A page with two columns, the left one drawn first.
        /// </summary>
        internal static readonly (float, float, string)[] TwoColumns =
        {
            (72, 700, "Left one"), (72, 680, "Left two"), (320, 700, "Right one"), (320, 680, "Right two")
        };
    }
}
