/*
 * Fixed English messages shown to the user; the registration code returns some of these texts
 * directly, so CoolBehavior.reg yields either the valid status code or one of them.
 */
namespace PDF
{
    internal class Tips
    {
        #region tip instructions

        /// <summary>
        /// CoolBehavior.Tip chooses between these two by whether the registration status equals the
        /// valid code.
        /// </summary>
        internal const string registedTip = "PDF Compressor (Registered)";
        internal const string unregistedTip = "PDF Compressor (Unregistered)";
        internal const string registerSuccessTip = "Register Successfully. Now you can compress and reduce the size of your PDF files without limitation.";
        internal const string registerFailTip = "Sorry, you have entered invalid licensed e-mail or registration code! Please check your registration information again and try again. \nYou can get help from www.lorsatix.net";
        internal const string httpTimeout = "Request sever timeout, please check network.";
        internal const string programError = "Program error, please contact the service.";
        internal const string serverError = "Server error, please try later or contact the service.";

        /// <summary>
        /// Returned alike for a malformed serial, a check-parameter mismatch, a failed reply
        /// checksum and several server codes, so callers cannot tell those cases apart from the
        /// text.
        /// </summary>
        internal const string snIllegal = "Invalid licensed e-mail or registration code, please check your registration information again and try again.\nYou can get help from www.lorsatix.net";
        internal const string snValidatedByOtherMachine = "The Registration code has been actived by other computer, please get a new one.";
        internal const string snOverLimit = "The Registration code has been actived up to active limit, please get a new one.";
        /// <summary>
        /// The count in this text matches the default trial allowance of 10 that Coolv uses when no
        /// record exists.
        /// </summary>
        internal const string freeTrialLimiation = "Sorry, you have used up 10 times with our prodcut, please purchase a license and enjoy lifetime services.";
        internal const string snExpired = "The Registration code has been expired.";

        internal const string registedCheckTip = "You have registered this program. Thank you for your support.";

        #endregion
    }
}
