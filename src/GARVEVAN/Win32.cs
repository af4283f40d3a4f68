using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Localization;

namespace GARVEVAN
{
    public class Win32
    {
        //AW_ACTIVATE 激活窗口，在使用了AW_HIDE后不要使用这个标志。

        //AW_BLEND 使用淡入/淡出效果。在 Windows 2000 或更高版本中此标志才可生效。该标志只在idAnimation取值TRUE时生效。

        //AW_CENTER 当使用了AW_HIDE 标志，让窗口向内重叠；当使用AW_HIDE标志直时，让窗口向外扩展。

        //AW_HOR_POSITIVE 自左向右显示窗口。该标志可以在滚动动画和滑动动画中使用。当使用 AW_CENTER 标志时，该标志将被忽略。

        //AW_HOR_NEGATIVE 自右向左显示窗口。该标志可以在滚动动画和滑动动画中使用。当使用 AW_CENTER 标志时，该标志将被忽略。

        //AW_SLIDE 使用滑动动画效果，缺省使用滚动动画。当使用AW_CENTER标志时，该标志将被忽略。 

        //AW_VER_POSITIVE 自上而下显示窗口。该标志可以在滚动动画和滑动动画中使用。当使用 AW_CENTER 标志时，该标志将被忽略。

        //AW_VER_NEGATIVE 自下而上显示窗口。该标志可以在滚动动画和滑动动画中使用。当使用 AW_CENTER 标志时，该标志将被忽略。

        //AW_HIDE 隐藏窗口，缺省则显示窗口 
        public const Int32 AW_HOR_POSITIVE = 0x00000001;
        /// <summary>
        /// AnimateWindow flags are OR-ed together. For example, AW_SLIDE | AW_HOR_POSITIVE =
        /// 0x00040001.
        /// </summary>
        public const Int32 AW_HOR_NEGATIVE = 0x00000002;
        public const Int32 AW_VER_POSITIVE = 0x00000004;
        public const Int32 AW_VER_NEGATIVE = 0x00000008;
        public const Int32 AW_CENTER = 0x00000010;
        public const Int32 AW_HIDE = 0x00010000;
        public const Int32 AW_ACTIVATE = 0x00020000;
        public const Int32 AW_SLIDE = 0x00040000;
        public const Int32 AW_BLEND = 0x00080000;
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool AnimateWindow(IntPtr hwnd, Int32 dwTime, Int32 dwFlags);

        [DllImport("kernel32.dll", ExactSpelling = true)]
        internal static extern IntPtr GetCurrentProcess();
        [DllImport("advapi32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern bool OpenProcessToken(IntPtr h, int acc, ref IntPtr phtok);
        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern bool LookupPrivilegeValue(string host, string name, ref long pluid);
        /// <summary>
        /// Pack = 1 gives 4 + 8 + 4 = 16 bytes with no padding. This matches a TOKEN_PRIVILEGES
        /// holding one LUID and its attributes, with the LUID kept as a single long.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct TokenPrivileges
        {
            public int PrivilegeCount;
            public long Luid;
            public int Attributes;
        }
        internal const int SE_PRIVILEGE_ENABLED = 0x00000002;
        internal const int TokenQuery = 0x00000008;
        internal const int TokenAdjustPrivileges = 0x00000020;
        internal const string ShutdownPrivilege = "SeShutdownPrivilege";
        [DllImport("advapi32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern bool AdjustTokenPrivileges(IntPtr htok, bool disall,
        ref TokenPrivileges newst, int len, IntPtr prev, IntPtr relen);
        [DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern bool ExitWindowsEx(int flg, int rea);
        /// <summary>
        /// These are ExitWindowsEx flags and can be combined. For example, ExitShutdown | ExitForce
        /// = 5.
        /// </summary>
        internal const int EWX_LOGOFF = 0x00000000;
        internal const int ExitShutdown = 0x00000001;
        internal const int ExitReboot = 0x00000002;
        internal const int ExitForce = 0x00000004;
        internal const int ExitPowerOff = 0x00000008;
        internal const int ExitForceIfHung = 0x00000010;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DoExitWin(int flg)
        {
            TokenPrivileges tp;
            IntPtr hproc = GetCurrentProcess();
            IntPtr htok = IntPtr.Zero;
            // The token is opened with adjust and query rights so a privilege can be switched on.
            OpenProcessToken(hproc, TokenAdjustPrivileges | TokenQuery, ref htok);
            // A count of 1 matches the single LUID slot in TokenPrivileges.
            tp.PrivilegeCount = 1;
            tp.Luid = 0;
            tp.Attributes = SE_PRIVILEGE_ENABLED;
            // The privilege name comes from StringTable, and its LUID is written directly into
            // tp.Luid.
            LookupPrivilegeValue(null, StringTable.GetText(102), ref tp.Luid);
            // Length 0 and null pointers mean the previous privilege state is not returned.
            AdjustTokenPrivileges(htok, false, ref tp, 0, IntPtr.Zero, IntPtr.Zero);
            ExitWindowsEx(flg, 0);
        }
    }
}
