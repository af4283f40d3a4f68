/*
 * Lists the logical drives of one type by querying WMI's Win32_LogicalDisk class and collecting
 * the Name of each disk whose DriveType matches the requested code. Two kernel32 drive functions
 * are also declared.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Management;

namespace CDUsbDisk
{
    public class DiskFind
    {
        /// <summary>
        /// These are ANSI imports of kernel32 functions that enumerate drive root strings and
        /// report a root path's type.
        /// </summary>
        [DllImport("kernel32.dll ", EntryPoint = "GetLogicalDriveStrings", CharSet = CharSet.Ansi)]
        internal static extern uint GetLogicalDriveStrings(uint nBufferLength, IntPtr lpBuffer);

        [DllImport("kernel32.dll ", EntryPoint = "GetDriveType", CharSet = CharSet.Ansi)]
        internal static extern uint GetDriveType(string lpRootPathName);

        public string cdlen;


        //获取指定类型的所有盘符
        public ArrayList FinaUsb(string driveType)
        {
            // A request for "1" is served as "5", so disks reporting DriveType 1 are never
            // returned.
            if (driveType == "1")
            {
                driveType = "5";
            }

            ArrayList list = new ArrayList();            
            SelectQuery sQuery = new SelectQuery("select * from win32_logicaldisk");
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(sQuery);
            // Each matching disk adds its Name, such as "E:". If nothing matches, an empty list is
            // returned.
            foreach (ManagementObject disk in searcher.Get())
            {                
                // DriveType is compared as text, so driveType must be the exact decimal string, such as
                // "2" for removable disks.
                if (disk["DriveType"].ToString() == driveType)
                {
                    list.Add(disk["Name"].ToString());
                }

            }
            return list;
        }


    }
}
