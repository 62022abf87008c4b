/*
 * Numeric result codes carried in the oc field of server replies; 1 means success, and ValidateSn
 * maps each failure code to a user message.
 */
namespace PDF
{
    internal class OperationCode
    {
        #region operate code
        internal const int responeSuccess = 1;
        internal const int responeFail = 0;
        internal const int snValidatedByOtherMachine = 500304;
        internal const int snOverLimit = 500316;
        /// <summary>
        /// ValidateSn groups dataError with the serial errors and shows the illegal-serial message
        /// for it.
        /// </summary>
        internal const int dataError = 5;
        internal const int snExpired = 500313;
        internal const int snValidationError = 500301;
        internal const int snInvalid = 500302;
        internal const int snTypeError = 500315;
        internal const int snError = 500305;
        internal const int snIlegal = 500306;
        #endregion
    }
}
