using System.IO;

namespace PDF
{
    internal class Active
    {
        /// <summary>
        /// Registered: the registration file that the register window writes on success exists
        /// and CoolBehavior holds a valid licence.
        /// </summary>
        internal static bool readDat(string path)
        {
            return File.Exists(path) && CoolBehavior.Cool(0, 0);
        }
    }
}
