using System;
using System.Runtime.InteropServices;
namespace VodInterop
{
	/// <summary>
	/// Raw-named imports for the "YL" preview player. They use the soft decoder's entry names, but
	/// from a second copy of the decoder (TwoVodExYL.dll), so the preview keeps its own state and
	/// does not take over the main player's file, video window or sound card.
	/// </summary>
	internal static class VodNative
	{
		[DllImport("TwoVodExYL.dll")]
		public static extern int InitDriverSoft(int key);

		[DllImport("TwoVodExYL.dll")]
		public static extern int FreeDriverSoft();

		/// <summary>
		/// sn and fileName are ANSI strings from Marshal.StringToCoTaskMemAnsi.
		/// </summary>
		[DllImport("TwoVodExYL.dll")]
		public static extern int SetSnSoft(IntPtr sn);

		[DllImport("TwoVodExYL.dll")]
		public static extern int OpenFileSoft(IntPtr fileName);

		[DllImport("TwoVodExYL.dll")]
		public static extern int PlayFileSoft(int key);

		[DllImport("TwoVodExYL.dll")]
		public static extern int StopFileSoft();

		[DllImport("TwoVodExYL.dll")]
		public static extern int SetVideoHandleSoft(int handle, int handle2);

		[DllImport("TwoVodExYL.dll")]
		public static extern int SetSoundCardIDSoft(int cardId);

		[DllImport("user32.dll")]
		public static extern int ShowCursor(bool show);
	}
}
