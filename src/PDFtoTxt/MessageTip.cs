/*
 * Keeps the fixed message texts that the application shows to the user in prompts and dialogs.
 */
using System;

namespace PDFtoTxt
{
    class MessageTip
    {
        /// <summary>
        /// String and string are the same type, so all of these are ordinary string constants.
        /// </summary>
        internal const String FORMAT_CHOOSE = "Please choose the format you want to convert to";
        internal const string ENCRYPT = "You have an encrypted PDF, please remove it or unlock it first.";
        /// <summary>
        /// Worded as a yes/no question.
        /// </summary>
        internal const string RECOMMEND_REGISTER = "You have not registered this product. Only one PDF file will be converted. Would you like to register our product for no limitation?";
        internal const string EXIT_APP = "Are you sure to exit this application?";
        internal const string FILE_DECRYPTED = "This file has been decrypted";
        /// <summary>
        /// Ends with a colon, so the names of the rejected files are expected to follow it.
        /// </summary>
        internal const string NOT_PDF = "These files are not PDF files and were not added:";
        internal const string WRONG_PASSWORD = "The password is wrong, the file is still encrypted.";
        /// <summary>
        /// Input must be All or a range such as 2-5.
        /// </summary>
        internal const string PAGE_RANGE = "Please enter All or a page range such as 2-5 within the file's pages.";
    }
}
