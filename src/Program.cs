using System;
using System.Windows.Forms;
using System.Management;
using System.Diagnostics;

namespace Navigation_NFC_Tray
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // A second copy for the same user exits without showing a form.
            if (!ThisProcessAlreadyExistsForThisUser())
            {
                Application.Run(new NavigationFrm());
            }
        }

        // Returns true if another process with the same name is already running for the current user.
        static bool ThisProcessAlreadyExistsForThisUser()
        {
            Process currentProcess = Process.GetCurrentProcess();
            String curProcessOwner = GetProcessOwner(currentProcess);
            Process[] allProcesses = Process.GetProcesses();
            foreach (Process p in allProcesses)
            {
                // Compare process name and user name. 
                if ((currentProcess.ProcessName == p.ProcessName) &&
                    (currentProcess.Id != p.Id) &&
                    (curProcessOwner == GetProcessOwner(p)))  // Check to see if this user has another process running.
                {
                    return true;
                }
            }
                return false;
        }

        private static string GetProcessOwner(Process p)
        {
            // Win32_Process is keyed by Handle, which holds the process ID.
            string Query = "\\\\.\\root\\CIMV2:Win32_Process.Handle=\"" + p.Id + "\"";
            ManagementPath path = new ManagementPath(Query);
            ROOT.CIMV2.Process proc = new ROOT.CIMV2.Process(path);
            string domain, UserName;
            proc.GetOwner(out domain, out UserName);
            return domain + "\\" + UserName;        }
    }
}
