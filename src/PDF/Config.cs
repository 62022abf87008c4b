/*
 * Builds a data-file path under the last subdirectory of the application's startup folder and sets
 * a conversion limit of one.
 */
using System.Windows.Forms;

namespace PDF
{
    class Config
    { 
        internal static readonly string regPath = GetPath() + "\\regInfo3.dat";
        internal static readonly int CONVERT_MAX_TIMES = 1;
       public static string GetPath()
        {
        string path = string.Empty;
        string[] dirs = System.IO.Directory.GetDirectories(Application.StartupPath);
        System.IO.DirectoryInfo rootDir = new System.IO.DirectoryInfo(dirs[0]);
        // Each pass overwrites path, so the result is the last entry GetDirectories returned; with
        // no subdirectories, dirs[0] throws first.
        foreach (string dirPath in dirs)
        {
            path = dirPath;
        };
            return path;
        }
    }
 
}
