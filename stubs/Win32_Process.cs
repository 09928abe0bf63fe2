// Stand-in for WMI's Win32_Process class (ROOT.CIMV2.Process, generated from WMI on Windows):
// GetOwner reads the process's owner from /proc and /etc/passwd instead of asking WMI.
using System;
using System.IO;
using System.Management;
using System.Text.RegularExpressions;

namespace ROOT.CIMV2
{
    public class Process
    {
        private readonly string processId;

        public Process(ManagementPath path)
        {
            // The path is keyed by Handle, which holds the process ID: ...Win32_Process.Handle="<id>"
            this.processId = Regex.Match(path.Path, "Handle=\"(\\d+)\"").Groups[1].Value;
        }

        public void GetOwner(out string Domain, out string User)
        {
            string uid = null;
            foreach (string line in File.ReadAllLines("/proc/" + processId + "/status"))
            {
                // Uid: real effective saved filesystem
                if (line.StartsWith("Uid:"))
                {
                    uid = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)[1];
                }
            }
            User = uid;
            foreach (string line in File.ReadAllLines("/etc/passwd"))
            {
                string[] fields = line.Split(':');
                if (fields.Length > 2 && fields[2] == uid)
                {
                    User = fields[0];
                    break;
                }
            }
            Domain = Environment.MachineName;
        }
    }
}
