/*
 * Checks the unregistered trial. A run converts only the first of two queued files and takes one
 * off Coolv's trial count. Registration refuses a short code and reports failure for a well-formed
 * one. Once the trial is used up, nothing converts. TrialUsedUpTests is a separate class so that
 * TrialUsedUpLast runs it after every other collection, leaving the earlier tests runs to spend.
 */
using PDF;
using System.IO;
using Xunit;

namespace PDFtoTxt.Tests
{
    public class TrialTests
    {
        [Fact]
        public void Unregistered_ConvertsOnlyTheFirstFile_AndTrialFallsByOneInTheRegistry()
        {
            string folder = Pdfs.NewFolder();
            string first = Pdfs.Page(Path.Combine(folder, "first.pdf"), "first");
            string second = Pdfs.Page(Path.Combine(folder, "second.pdf"), "second");
            int trial = Coolv.GetTrailCount();

            MainWindow window = Ui.Convert(Ui.NewWindow(), 0, first, second);

            Assert.True(File.Exists(Path.Combine(folder, "first.txt")));
            Assert.False(File.Exists(Path.Combine(folder, "second.txt")));
            // Two files were queued, but the count falls by exactly one.
            Assert.Equal(trial - 1, Coolv.GetTrailCount());
            Assert.Equal(Tips.unregistedTip, Ui.Run(() => window.Text));
        }

        [Fact]
        public void Register_RefusesAShortCode_AndReportsAnUnreachableServer()
        {
            RegisterWindow window = Ui.Run(() => new RegisterWindow());

            Assert.Equal(Tips.snIllegal, window.Register("user@example.com", "SHORT"));
            // A 24-letter code passes the length check, and the register call is expected to end
            // in programError.
            Assert.Equal(Tips.programError, window.Register("user@example.com", new string('A', 24)));
            // The usage report's thread logs too: the second failure is logged while another writer holds the log.
            using (var other = new FileStream(LogUtil.GetLogFilePath(), FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
            {
                long logged = other.Length;
                // The log is held open with FileShare.ReadWrite, and the second failure must still
                // be appended to it.
                Assert.Equal(Tips.programError, window.Register("user@example.com", new string('B', 24)));
                Assert.True(new FileInfo(LogUtil.GetLogFilePath()).Length > logged);
            }
            // A failed registration leaves no registration data saved.
            Assert.False(Active.readDat(Config.regPath));
        }
    }

    public class TrialUsedUpTests
    {
        [Fact]
        public void TrialUsedUp_NothingConverts()
        {
            // Spends runs until GetTc reports none left.
            while (CoolBehavior.GetTc())
            {
                CoolBehavior.saveTc();
            }
            string pdf = Pdfs.Page(Path.Combine(Pdfs.NewFolder(), "late.pdf"), "late");

            Ui.Convert(Ui.NewWindow(), 0, pdf);

            Assert.False(File.Exists(Path.ChangeExtension(pdf, ".txt")));
            // The count stays at 0 rather than going below it.
            Assert.Equal(0, Coolv.GetTrailCount());
        }
    }
}
