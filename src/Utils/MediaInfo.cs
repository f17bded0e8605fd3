using System;
using System.IO;

namespace zenmevik.Utils
{
    /// <summary>
    /// Size and duration of an audio or video file (duration read with TagLibSharp).
    /// </summary>
    public static class MediaInfo
    {
        /// <summary>The file size in MB, rounded up, so 100.5 MB counts as over 100.</summary>
        public static int GetMediaSize(string path)
        {
            return (int)Math.Ceiling(new FileInfo(path).Length / (1024.0 * 1024.0));
        }

        /// <summary>The play time in whole seconds.</summary>
        public static int GetVideoTime(string path)
        {
            using (var file = TagLib.File.Create(path))
            {
                return (int)file.Properties.Duration.TotalSeconds;
            }
        }
    }
}
