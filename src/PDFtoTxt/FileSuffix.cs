namespace PDFtoTxt
{
    /// <summary>
    /// output file suffix name
    /// </summary>
    class FileSuffix
    {

        /// <summary>
        /// Extension for plain-text output; Tex_SUFFIX is for LaTeX output.
        /// </summary>
        internal const string TXT_SUFFIX = ".txt";
        internal const string Tex_SUFFIX = ".tex";
    }
}
