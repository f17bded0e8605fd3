using System;
using System.IO;

namespace zenmevik.Utils
{
    /// <summary>
    /// An id of this machine: /etc/machine-id where the system has one, else the machine name and
    /// processor count. The caller salts and hashes it.
    /// </summary>
    public static class MachineIdUtil
    {
        public static string getMNum()
        {
            if (File.Exists("/etc/machine-id"))
            {
                return File.ReadAllText("/etc/machine-id").Trim();
            }
            return Environment.MachineName + "|" + Environment.ProcessorCount;
        }
    }
}
