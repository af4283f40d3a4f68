/*
 * Declares native entry points. Most map the "Soft"-suffixed exports of `TwoVodEx.dll` onto
 * shorter managed names, so `VodPlay` can call `OpenFile` where the DLL exports `OpenFileSoft`.
 * The rest declare Windows `PlaySound` from winmm and menu and message functions from user32. No
 * `CharSet` is given, so every string parameter is marshalled as ANSI.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace SoftDecoder
{
	internal class SoftDecoderApi
	{
		/// <summary>
		/// `key` receives the executable size that `VodPlay` measures, and a negative return is
		/// treated as failure.
		/// </summary>
		[DllImport("TwoVodEx.dll", EntryPoint = "InitDriverSoft")]
		public static extern int InitDriver(int key);

		[DllImport("TwoVodEx.dll", EntryPoint = "FreeDriverSoft")]
		public static extern int FreeDriver();

		/// <summary>
		/// `VodPlay` passes a plain string, which the marshaller converts to ANSI for the duration
		/// of the call.
		/// </summary>
		[DllImport("TwoVodEx.dll", EntryPoint = "OpenFileSoft")]
		public static extern int OpenFile(string fileName);

		/// <summary>
		/// `key` receives the data-file length stored in `VodPlay.len`.
		/// </summary>
		[DllImport("TwoVodEx.dll", EntryPoint = "PlayFileSoft")]
		public static extern byte PlayFile(int key);

		[DllImport("TwoVodEx.dll", EntryPoint = "PauseFileSoft")]
		public static extern byte PauseFile();

		[DllImport("TwoVodEx.dll", EntryPoint = "StopFileSoft")]
		public static extern byte StopFile();

		[DllImport("TwoVodEx.dll", EntryPoint = "SelectAudioChannelSoft")]
		public static extern int SelectAudioChannel(int channel);

		/// <summary>
		/// `VodPlay` treats 3 and 4 as ended, and 3, 4 and 5 as states that block pause or resume.
		/// </summary>
		[DllImport("TwoVodEx.dll", EntryPoint = "GetMediaStateSoft")]
		public static extern int GetMediaState();

		/// <summary>
		/// Shares units with `GetMediaLength`, so `VodPlay.GetPos` can divide one by the other.
		/// </summary>
		[DllImport("TwoVodEx.dll", EntryPoint = "GetPositionSoft")]
		public static extern int GetPosition();

		[DllImport("TwoVodEx.dll", EntryPoint = "GetMediaLengthSoft")]
		public static extern int GetMediaLength();

		/// <summary>
		/// Takes an absolute position in the units of `GetMediaLength`, not a fraction.
		/// </summary>
		[DllImport("TwoVodEx.dll", EntryPoint = "SetPositionSoft")]
		public static extern int SetPosition(int position);

		[DllImport("TwoVodEx.dll", EntryPoint = "SetVolumeSoft")]
		public static extern byte SetVolume(int volume);

		[DllImport("TwoVodEx.dll", EntryPoint = "SetVideoHandleSoft")]
		public static extern byte SetVideoHandle(int handle, int handle2);

		[DllImport("TwoVodEx.dll", EntryPoint = "SetVideoWatchSoft")]
		public static extern int SetVideoWatch(int handle, bool watch);

		[DllImport("TwoVodEx.dll", EntryPoint = "SetSnSoft")]
		public static extern byte SetSn(string sn);

		[DllImport("TwoVodEx.dll", EntryPoint = "SetSoundCardIDSoft")]
		public static extern byte SetSoundCardID(int cardId);

		[DllImport("TwoVodEx.dll", EntryPoint = "SetPitchScaleSoft")]
		public static extern int SetPitchScale(int pitch);

		[DllImport("TwoVodEx.dll", EntryPoint = "GetAudioTrackSoft")]
		public static extern int GetAudioTrack();

		[DllImport("TwoVodEx.dll", EntryPoint = "SetAudioTrackSoft")]
		public static extern int SetAudioTrack(int track);

		[DllImport("TwoVodEx.dll", EntryPoint = "SetMuteSoft")]
		public static extern int SetMute(int mute);

		[DllImport("TwoVodEx.dll", EntryPoint = "SetRenderModeSoft")]
		public static extern byte SetRenderMode(int mode);

		/// <summary>
		/// `VodPlay.LoadAudioFile` passes a file path with a null module handle.
		/// </summary>
		[DllImport("winmm", EntryPoint = "PlaySound")]
		public static extern bool PlaySound(string sound, IntPtr module, int flags);

		[DllImport("user32.dll", EntryPoint = "GetSystemMenu")]
		public static extern IntPtr GetSystemMenu(IntPtr hWnd, int revert);

		[DllImport("user32.dll", EntryPoint = "EnableMenuItem")]
		public static extern bool EnableMenuItem(IntPtr menu, int item, int enable);

		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
	}
}
