using System;
using System.IO;

namespace zenmevik.Utils
{
    /// <summary>
    /// Appends to log.txt in UserInfo.Folder. It is called from the crash handler, so it never throws.
    /// </summary>
    public static class Log
    {
        public static void log(string text)
        {
            try
            {
                File.AppendAllText(Path.Combine(UserInfo.Folder, "log.txt"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + Environment.NewLine);
            }
            catch
            {
            }
        }
    }
}
