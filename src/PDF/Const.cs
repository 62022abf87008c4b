/*
 * Holds the log file and folder names that the logging helpers join onto the current working
 * directory.
 */
namespace PDF
{
    internal sealed class Const
    {
        #region 日志主目录
        internal const string logFileName = "error2.log";
        internal const string logDirPath = "log";
        #endregion
    }
}
