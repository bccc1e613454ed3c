// Stand-in for WMI's Win32_LogicalDisk, which does not exist here: the members of
// System.Management.ManagementObject and ManagementPath that Form1.getUncPath calls, compiled into
// PFRTester in place of the framework assembly where the OS is not Windows. A disk is a network
// drive (DriveType 4, ProviderName its share) where Windows keeps a mapped drive, the value
// RemotePath under HKEY_CURRENT_USER\Network\<letter>; any other is a local disk (DriveType 3).
using Microsoft.Win32;

namespace System.Management
{
    public class ManagementPath
    {
        internal readonly string path;

        public ManagementPath(string path)
        {
            this.path = path;
        }
    }

    public class ManagementObject
    {
        public ManagementPath Path { get; set; }

        public object this[string propertyName]
        {
            get
            {
                // The path names the disk by its key, as in Win32_LogicalDisk='Z:'.
                string letter = Path.path.Split('\'')[1].TrimEnd(':');
                RegistryKey drive = Registry.CurrentUser.OpenSubKey(@"Network\" + letter);
                object share = drive == null ? null : drive.GetValue("RemotePath");
                switch (propertyName)
                {
                    case "DriveType": return share == null ? 3u : 4u;
                    case "ProviderName": return share;
                    default: throw new NotSupportedException(propertyName);
                }
            }
        }
    }
}
