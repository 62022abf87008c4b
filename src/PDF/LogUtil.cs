/*
 * Appends one error message per line to the log file under the current working directory; the
 * registration, network and file code call it to record caught exceptions. CreateLogFile makes the
 * folder and file on demand before each write.
 */
using System.IO;

namespace PDF
{
    internal class LogUtil
    {
        /// <summary>
        /// write error to log file
        /// </summary>
        /// <param name="error"></param>
        internal static void LogError(string error)
        {
            string logFilePath = CreateLogFile();
            if (!string.IsNullOrWhiteSpace(logFilePath))
            {
                // Opened in append mode with shared read and write access; closing the writer also
                // closes fs, and closing an already closed stream does nothing.
                FileStream fs = new FileStream(logFilePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                using (StreamWriter sr = new StreamWriter(fs))
                {
                    sr.WriteLine(error);
                    sr.Flush();
                    sr.Close();
                    fs.Close();
                }



            }
        }
        /// <summary>
        /// if log file is not exists,then create it.
        /// </summary>
        /// <returns></returns>
        internal static string CreateLogFile()
        {
            string dirPath = GetLogDirPath();
            string logFilePath = GetLogFilePath();
            // Errors are swallowed and the path is still returned, so LogError's blank check
            // always passes and a missing folder makes the FileStream constructor throw instead.
            try
            {
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                    File.Create(logFilePath).Dispose();
                }
                else if (!File.Exists(logFilePath))
                {
                    File.Create(logFilePath).Dispose();
                }
            }
            catch
            {
            }
            return logFilePath;
        }
        /// <summary>
        /// get log dirpath 
        /// </summary>
        /// <returns></returns>
        internal static string GetLogDirPath()
        {
            // Uses the working directory at call time, so the log lands wherever the process's
            // current directory points then.
            return System.IO.Directory.GetCurrentDirectory() + "\\" + Const.logDirPath;
        }
        /// <summary>
        /// get log filepath
        /// </summary>
        /// <returns></returns>
        internal static string GetLogFilePath()
        {
            return GetLogDirPath() + "\\" + Const.logFileName;
        }
    }
}
