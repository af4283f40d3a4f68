// Replaces System.Management (WMI; Mono's SelectQuery throws) for CDUsbDisk.DiskFind: only the query
// "select * from win32_logicaldisk", answered from /proc/mounts with DriveType and Name. No other WMI.
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class SelectQuery
    {
        internal readonly string QueryString;

        public SelectQuery(string queryString)
        {
            QueryString = queryString;
        }
    }

    public class ManagementObjectSearcher
    {
        private readonly SelectQuery query;

        public ManagementObjectSearcher(SelectQuery query)
        {
            this.query = query;
        }

        /// <summary>
        /// One object per mounted volume: DriveType 5 for CD file systems (iso9660, udf), 2 for
        /// removable ones (mounted under /media or /run/media, or a FAT/exFAT/NTFS /dev/sd* disk),
        /// 3 for other block devices; Name is the mount point. Pseudo file systems are left out.
        /// </summary>
        public ManagementObject[] Get()
        {
            List<ManagementObject> list = new List<ManagementObject>();
            if (query.QueryString.IndexOf("win32_logicaldisk", StringComparison.OrdinalIgnoreCase) < 0)
            {
                return list.ToArray();
            }
            foreach (string line in File.ReadAllLines("/proc/mounts"))
            {
                string[] f = line.Split(' ');
                if (f.Length < 3)
                {
                    continue;
                }
                // Mount points escape space, tab, newline and backslash as octal (\040).
                string name = f[1].Replace("\\040", " ").Replace("\\011", "\t").Replace("\\012", "\n").Replace("\\134", "\\");
                int type;
                if (f[2] == "iso9660" || f[2] == "udf")
                {
                    type = 5;
                }
                else if (name.StartsWith("/media/") || name.StartsWith("/run/media/")
                    || (f[0].StartsWith("/dev/sd") && Array.IndexOf(new string[] { "vfat", "exfat", "ntfs", "ntfs3", "fuseblk" }, f[2]) >= 0))
                {
                    type = 2;
                }
                else if (f[0].StartsWith("/dev/"))
                {
                    type = 3;
                }
                else
                {
                    continue;
                }
                list.Add(new ManagementObject(type, name));
            }
            return list.ToArray();
        }
    }

    public class ManagementObject
    {
        private readonly int driveType;
        private readonly string name;

        internal ManagementObject(int driveType, string name)
        {
            this.driveType = driveType;
            this.name = name;
        }

        /// <summary>The properties "DriveType" and "Name"; any other name gives null.</summary>
        public object this[string propertyName]
        {
            get
            {
                if (propertyName == "DriveType")
                {
                    return driveType;
                }
                return propertyName == "Name" ? name : null;
            }
        }
    }
}
