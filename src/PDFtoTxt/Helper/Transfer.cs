/*
 * Converts a batch of files on parallel workers. Run starts one background task that picks a
 * worker count from the file count and free memory, then launches that many child tasks. Each
 * child repeatedly takes the front index from the shared RowIndices list under the subclass's
 * lock, looks up its TransferItem, creates its output directory and hands it to the subclass's
 * TransferDocument. The children are attached to the outer task, so the continuation that resets
 * the UI and disposes the settings runs only after every worker ends. ConvertItem gives subclasses
 * a status, temp-copy and error-handling wrapper around one conversion.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PDFtoTxt.Helper
{
    internal abstract class Transfer : IDisposable
    {
        protected TransferSettings transSettings;
        protected int TransferCount;

        protected static int TotalTaskCount = 0;
        protected long minMemory;

        /// <summary>
        /// Read once, when the type is first used, and shared by every Transfer instance.
        /// </summary>
        protected static int maxTaskCount = AppSettings.ProcessCount;

        /// <summary>
        /// Must return the same object on every call, because process enters and exits the monitor
        /// through separate calls; a different object on Exit throws SynchronizationLockException.
        /// </summary>
        protected abstract object getLockKey();
        protected abstract void TransferDocument(TransferItem item);

        protected Transfer(TransferSettings transSettings)
        {
            TransferCount = 0;
            this.transSettings = transSettings;
            // Sorting and then reversing leaves the sizes in descending order, so Skip in
            // CalculateTaskCount drops the largest files. Example: 5, 30, 10 becomes 30, 10, 5,
            // and with 2 tasks the remaining memory is 5.
            transSettings.FileSize.Sort();
            transSettings.FileSize.Reverse();
        }

        internal void Run()
        {
            transSettings.mainWindow.StartWaitingBar();

            Task task = new Task(() =>
            {
                // The static value is passed in as a parameter, so the reductions made inside
                // CalculateTaskCount never change the static field.
                startTask(CalculateTaskCount(maxTaskCount));
            });

            // Runs however the outer task ends, so a worker that throws still resets the UI.
            task.ContinueWith(t =>
            {
                FinishSignal();
            });

            task.Start();
        }

        protected void startTask(int taskCount)
        {
            for (int i = 0; i < taskCount; i++)
            {
                // AttachedToParent makes the outer task in Run complete only when this worker has
                // finished, which delays FinishSignal until then.
                Task task = new Task(() =>
                {
                    process();
                }, TaskCreationOptions.AttachedToParent);
                task.Start();
            }
        }


        private void FinishSignal()
        {
            // saveTc runs only for an unregistered status and when at least one file converted.
            if (!transSettings.regStatus && transSettings.transferSuccessCount > 0)
            {
                PDF.CoolBehavior.saveTc();
            }
            transSettings.mainWindow.ResetUI();
            transSettings.Dispose();
            GC.Collect();
        }

        internal static Transfer GetTransfer(TransferSettings settings)
        {
            // Returns null for any value outside the four handled methods.
            Transfer t = null;
            switch (settings.transferMethod)
            {
                case TransferMethod.pdftotxt:
                    t = new PDFtoTxt(settings);
                    break;
                case TransferMethod.columntxt:
                    t = new ColumnPDF(settings);
                    break;
                case TransferMethod.pdftotex:
                    t = new TeXFormat(settings);
                    break;
                case TransferMethod.ocrpdf:
                    t = new OCRTxt(settings);
                    break;
            }
            return t;
        }

        private int CalculateTaskCount(int maxTaskCount)
        {
            // A single file, a single allowed task, or transferType 0 always gives one worker,
            // which also ends the recursion below.
            if ((transSettings.FileSize.Count == 1) || (maxTaskCount == 1) || (transSettings.transferType == 0))
            {
                return 1;
            }
            #region 计算合理的转换任务线程
            long toBeTransferMemory = 0;

            // With more files than tasks, the memory still to load is the sum beyond the first
            // maxTaskCount sizes; otherwise the task count is cut to the file count and every size
            // is summed.
            if (transSettings.FileSize.Count > maxTaskCount)
            {
                toBeTransferMemory = transSettings.FileSize.Skip(maxTaskCount).Sum();
            }
            else
            {
                maxTaskCount = transSettings.FileSize.Count;
                toBeTransferMemory = transSettings.FileSize.Sum();
            }

            var avaliableMemory = MachineHelper.GetAvaliableMemory();
            // If free memory cannot hold the remaining files plus 100, or the per-file requirement
            // for every task, retry with one task fewer. Example: with 3 tasks and
            // SingleFileMemoryRequired 180, less than 540 free gives 2 tasks, then rechecks.
            if (avaliableMemory < toBeTransferMemory + 100
                || avaliableMemory < Param.SingleFileMemoryRequired * maxTaskCount)
            {
                maxTaskCount--;
                // Each retry lowers the count by one, so the recursion ends at the latest when it
                // reaches 1.
                maxTaskCount = CalculateTaskCount(maxTaskCount);
            }
            #endregion
            return maxTaskCount;
        }

        /// <summary>
        /// Marks the item Processing, converts only pages StartPage..EndPage when not all are
        /// wanted, then marks it Success or Fail. A failing file is caught here, so the other
        /// files in the worker's queue still convert.
        /// </summary>
        protected void ConvertItem(TransferItem item, Action<Aspose.Pdf.Document> convert)
        {
            SetStatus(item, TransferStatus.Processing);
            try
            {
                if (!item.TransferAllPagFlag)
                {
                    PdfHelper.CopyToTempPdf(item);
                }
                using (Aspose.Pdf.Document document = new Aspose.Pdf.Document(item.tempFilePath))
                {
                    convert(document);
                }
                // Interlocked keeps the count exact while several workers finish at once.
                Interlocked.Increment(ref transSettings.transferSuccessCount);
                SetStatus(item, TransferStatus.Success);
            }
            catch (Exception e)
            {
                PDF.FileHelpers.LogError(item.FilePath + ": " + e);
                SetStatus(item, TransferStatus.Fail);
            }
            finally
            {
                // The paths differ only when a temporary copy was made, so only that copy is
                // deleted; resetting tempFilePath makes the item point at its source again.
                if (item.tempFilePath != item.FilePath)
                {
                    PDF.FileHelpers.DeleteFile(item.tempFilePath);
                    item.tempFilePath = item.FilePath;
                }
            }
        }

        private void SetStatus(TransferItem item, TransferStatus status)
        {
            item.Staus = status;
            transSettings.mainWindow.ShowStatus(item);
        }

        private void process()
        {
            // The lock covers only the check and removal of the front index; it is released before
            // the conversion, so other workers can take items at the same time.
            Monitor.Enter(getLockKey());
            if (transSettings.RowIndices.Count > 0)
            {
                int index = transSettings.RowIndices[0];
                transSettings.RowIndices.RemoveAt(0);
                Monitor.Exit(getLockKey());

                TransferItem item = null;
                transSettings.transferItems.TryGetValue(index, out item);
                Directory.CreateDirectory(item.outputDir);
                TransferDocument(item);
            }
            else
            {
                Monitor.Exit(getLockKey());
            }
            // Checked outside the lock; if another worker takes the last index in between, the
            // recursive call finds the list empty under the lock and returns. Each converted item
            // adds one level of recursion.
            if (transSettings.RowIndices.Count > 0)
            {
                process();
            }
        }

        /// <summary>
        /// Explicit implementation, so it is reachable only through an IDisposable reference.
        /// </summary>
        void IDisposable.Dispose()
        {
            transSettings.Dispose();
            transSettings = null;
        }
    }
}
