using Microsoft.VisualBasic.Devices;

namespace PDFtoTxt.Helper
{
    internal class MachineHelper
    {
        /// <summary>
        /// Free physical memory in MB, the unit of TransferItem.Size.
        /// </summary>
        internal static long GetAvaliableMemory()
        {
            return (long)(new ComputerInfo().AvailablePhysicalMemory / (ulong)Param.MB);
        }
    }
}
