using System.Runtime.InteropServices;

namespace OsdInterop
{
    /// <summary>
    /// P/Invoke entry points in osd2010.dll, each returning an int from the native side. Parameters
    /// marked BStr go across as COM BSTRs. The unmarked strings use default marshaling, which is
    /// ANSI here because no CharSet is set.
    /// </summary>
    internal class OsdNative
    {
        [DllImport("osd2010.dll", EntryPoint = "InitRmOSD")]
        public static extern int InitRmOSD();

        [DllImport("osd2010.dll", EntryPoint = "SetRegSnOSD")]
        public static extern int SetRegSnOSD([MarshalAs(UnmanagedType.BStr), In]string pStrValue);

        [DllImport("osd2010.dll", EntryPoint = "FreeRmOSD")]
        public static extern int FreeRmOSD();

        [DllImport("osd2010.dll", EntryPoint = "LoadCornerFileRmOSD")]
        public static extern int LoadCornerFileRmOSD([MarshalAs(UnmanagedType.BStr), In]string pStrValue, int position);

        /// <summary>
        /// Here m_Opt1 and m_Opt2 are strings, while the rectangle call takes an int m_Opt1.
        /// </summary>
        [DllImport("osd2010.dll", EntryPoint = "AddOsdTextItemsRmOSD")]
        public static extern int AddOsdTextItemsRmOSD(int x, int y, int m_ID,
        [MarshalAs(UnmanagedType.BStr), In]string m_Opt1,
        [MarshalAs(UnmanagedType.BStr), In]string m_Opt2,
        int nFont, int textAlign);

        [DllImport("osd2010.dll", EntryPoint = "ClearBufferRmOSD")]
        public static extern int ClearBufferRmOSD();

        [DllImport("osd2010.dll", EntryPoint = "UpdateBufferRmOSD")]
        public static extern int UpdateBufferRmOSD();

        [DllImport("osd2010.dll", EntryPoint = "RefreshRmOSD")]
        public static extern int RefreshRmOSD();

        [DllImport("osd2010.dll", EntryPoint = "AddOsdRectItemsRmOSD")]
        public static extern int AddOsdRectItemsRmOSD(int x, int y, int m_ID, int m_Opt1, int p);

        /// <summary>
        /// pStrValue, tPath and the font index cross as plain ANSI strings and an int, not BSTRs.
        /// </summary>
        [DllImport("osd2010.dll", EntryPoint = "GetTextWidthOSDRmOSD")]
        public static extern int GetTextWidthOSDRmOSD(
            string pStrValue,
            string tPath,
            int fontname);

        [DllImport("osd2010.dll", EntryPoint = "SetCornerProperty1RmOSD")]
        public static extern int SetCornerProperty1RmOSD(int transparency, int frustrationcolor, int bordercolor);

        /// <summary>
        /// A bool parameter marshals as a 4-byte Win32 BOOL by default.
        /// </summary>
        [DllImport("osd2010.dll", EntryPoint = "SetCornerProperty2RmOSD")]
        public static extern int SetCornerProperty2RmOSD(bool showborder);

        [DllImport("osd2010.dll", EntryPoint = "SetScrollPositionOSD")]
        public static extern int SetScrollPositionOSD(int posi);

        [DllImport("osd2010.dll", EntryPoint = "SetScrollTextExOSD")]
        public static extern int SetScrollTextExOSD(
            [MarshalAs(UnmanagedType.BStr), In]string pStrValue,
            int flags,
            int pos
            );

        [DllImport("osd2010.dll", EntryPoint = "LoadLogoFileRmOSD")]
        public static extern int LoadLogoFileRmOSD(
            [MarshalAs(UnmanagedType.BStr), In]string pStrvalue,
            int nindex);

        [DllImport("osd2010.dll", EntryPoint = "SetLogoProperty1RmOSD")]
        public static extern int SetLogoProperty1RmOSD(int transparency, int position);

        [DllImport("osd2010.dll", EntryPoint = "SetLogoProperty2RmOSD")]
        public static extern int SetLogoProperty2RmOSD(bool showborder, bool loopMark);

        [DllImport("osd2010.dll", EntryPoint = "SetScrollRectFillColor")]
        public static extern int SetScrollRectFillColor(int p);

        [DllImport("osd2010.dll", EntryPoint = "SetFontProperty")]
        public static extern int SetFontProperty(string lpszFontName,
            int nSize, int nStyle);

        [DllImport("osd2010.dll", EntryPoint = "AddOsdWaterTextItemsRmOSD")]
        public static extern int AddOsdWaterTextItemsRmOSD(int nBitmapX, int nBitmapY, int angle, int f_showtime,
            [MarshalAs(UnmanagedType.BStr), In]string pStrValue, string szFontName);
    }
}
