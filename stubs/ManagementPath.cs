// Stand-in for System.Management's ManagementPath (WMI is a Windows service, and Mono's
// System.Management throws): it keeps the object path it is made from, for ROOT.CIMV2.Process.
namespace System.Management
{
    public class ManagementPath
    {
        public ManagementPath(string path)
        {
            this.Path = path;
        }

        public string Path { get; private set; }
    }
}
