namespace PDFtoTxt
{
    /// <summary>
    /// language type
    /// </summary>
    class LanguageType
    {
        /// <summary>
        /// english
        /// </summary>
        internal const string English = "en";

        /// <summary>
        ///Chinese
        /// </summary>
        internal const string SimpleChinese = "zh-CHS";

        /// <summary>
        /// french
        /// </summary>
        internal const string French = "fr-FR";

        /// <summary>
        /// germany
        /// </summary>
        internal const string Germany = "de-DE";

        /// <summary>
        ///  Italian
        /// </summary>
        internal const string Italy = "it-IT";

        /// <summary>
        /// spanish
        /// </summary>
        internal const string Spain = "es-ES";
    }
}
