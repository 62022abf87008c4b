/*
 * Public helpers for writing text files, deleting a file after clearing its read-only flag, and
 * appending error lines to the log file under the current working directory. The log folder and
 * file are created on demand before each append, and CreateFile routes its own write failures into
 * that log.
 */
using System;
using System.IO;

namespace PDF
{
    public static class FileHelpers
    {
        public static void CreateFile(string filePath,string value)
        {
            try
            {
                File.WriteAllText(filePath, value);
            }
            catch (Exception e)
            {
                LogError(e.Message);
            }
        }
        public static void LogError(string error)
        { 
            string logFilePath = CreateLogFile();
            if (!string.IsNullOrWhiteSpace(logFilePath))
            {
                // FileShare.ReadWrite lets other open handles, such as LogUtil's, share the file;
                // if CreateLogFile could not create the folder, opening the stream throws out of
                // LogError.
                using (StreamWriter sr = new StreamWriter(new FileStream(logFilePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)))
                { 
                    sr.WriteLine(error); 
                }
            }
        }

        public static string CreateLogFile()
        {
            string dirPath = GetLogDirPath();
            string logFilePath = GetLogFilePath();
            // Errors are swallowed and the path is still returned, so callers always get a
            // non-empty path whether or not the file exists.
            try
            {
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                    // Dispose releases the handle File.Create leaves open, so the later append can
                    // open the file.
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

        public static string GetLogDirPath()
        {
            return System.IO.Directory.GetCurrentDirectory()+"\\"+Const.logDirPath;
        }

        public static string GetLogFilePath()
        {
            return GetLogDirPath()+ "\\" + Const.logFileName;
        }
        public static bool DeleteFile(string filePath)
        {
            if (System.IO.File.Exists(filePath))
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(filePath);
                // Clears a read-only attribute first, since File.Delete throws on read-only files;
                // returns true even when nothing was deleted.
                if (fi.Attributes.ToString().IndexOf("ReadOnly") != -1)
                { 
                    fi.Attributes = System.IO.FileAttributes.Normal;
                }
                System.IO.File.Delete(filePath);
            }
            return true;
        }

        public static bool DeleteFiles(string dir)
        {
            return true;
        }
    }
}
