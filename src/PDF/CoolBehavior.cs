/*
 * Gives the rest of the program access to the registration helpers in Coolv. It keeps the startup
 * registration status and the remaining trial count in static fields, each loaded once from Coolv.
 * It submits a serial and user name for server validation, reports whether the program is
 * registered, and decrements and saves the trial count.
 */
using System.Linq;

namespace PDF
{
    internal class CoolBehavior
    {
        private const string rushKey = "Cancer";

        /// <summary>
        /// Starts as the registration status computed at startup; only a successful reg call
        /// changes it.
        /// </summary>
        private static string fg { get; set; } = Coolv.getRegStatus();
        /// <summary>
        /// In-memory trial count, read once when the class loads and changed only by saveTc.
        /// </summary>
        private static int trailCount = Coolv.GetTrailCount();

        internal static string reg(string sn, string username)
        {
            // Rejects blank input and any trimmed serial whose length is not 24. Otherwise the
            // user name is lowered and the serial raised before the server check, and only a valid
            // result is copied into fg, so later Cool and Tip calls see it.
            if (string.IsNullOrWhiteSpace(sn)
                || string.IsNullOrWhiteSpace(username)
                || ((sn = sn.Trim()).Count() != 24))
            {
                return Tips.snIllegal;
            }
            username = username.Trim().ToLower();
            sn = sn.ToUpper();
            //request sever
            string vrg = Coolv.CheckSn(sn, username, Coolv.GetCr());
            if (vrg.Equals(Coolv.GetValid()))
            {
                fg = vrg; //validated sever response result
                return vrg;
            }
            else
            {
                return vrg;
            }
        }
        internal static bool Cool(int num1, int num2)
        {
            // Any value ANDed with 0 is 0, so psg is always empty and the result is just whether
            // fg equals the valid status code.
            string psg = ((num1 ^ num2) & 0) == 0 ? "" : rushKey;
            return Coolv.GetValid().Equals(psg + fg);
        }

        internal static string Tip()
        {
            if (!Coolv.GetValid().Equals(fg))
            {
                return Tips.unregistedTip;
            }
            else
            {
                return Tips.registedTip;
            }
        }

        internal static bool GetTc()
        {
            return trailCount > 0;
        }

        internal static void saveTc()
        {
            // The in-memory count must drop first, because SetTrailCount reads it back through
            // GetTcValue when it writes the registry.
            CoolBehavior.trailCount--;
            Coolv.SetTrailCount();
        }

        internal static int GetTcValue()
        {
            return trailCount;
        }
    }
}
