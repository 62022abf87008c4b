namespace PDFtoTxt
{
    /// <summary>
    /// memory parameters
    /// </summary>
    class Param
    {
        /// <summary>
        /// size of a megabyte
        /// </summary>
        internal static readonly int MB = 1024 * 1024;
        /// <summary>
        /// mempory needed for a single conversion
        /// </summary>
        internal static readonly int SingleFileMemoryRequired = 180; //virual memory used by a conversion
    }
}
