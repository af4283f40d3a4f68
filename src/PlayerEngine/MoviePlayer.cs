using System.Runtime.InteropServices;
namespace PlayerEngine
{
	/// <summary>
	/// Imports of the movie-player engine (VodPlay's PlayMod 1) from TwoVodEx.dll under their plain
	/// names, beside the soft decoder's "...Soft" names that SoftDecoderApi imports.
	/// </summary>
	internal static class MoviePlayer
	{
		/// <summary>
		/// VodPlay treats a negative return as failure and passes the executable length as the key.
		/// </summary>
		[DllImport("TwoVodEx.dll")]
		public static extern int InitDriver(int key);

		[DllImport("TwoVodEx.dll")]
		public static extern int FreeDriver();

		[DllImport("TwoVodEx.dll")]
		public static extern int SetSn(string sn);

		[DllImport("TwoVodEx.dll")]
		public static extern int SetVideoHandle(int handle);

		[DllImport("TwoVodEx.dll")]
		public static extern int SetVideoWatch(bool watch);

		/// <summary>
		/// SongRead treats a negative return or 40 as failure.
		/// </summary>
		[DllImport("TwoVodEx.dll")]
		public static extern int OpenFile(string fileName);

		[DllImport("TwoVodEx.dll")]
		public static extern int PlayFile(int key);

		[DllImport("TwoVodEx.dll")]
		public static extern int PauseFile();

		[DllImport("TwoVodEx.dll")]
		public static extern int StopFile();

		/// <summary>
		/// Stops the media and the prompt sound.
		/// </summary>
		[DllImport("TwoVodEx.dll")]
		public static extern int Stop();

		/// <summary>
		/// VodPlay treats states 3 and 4 as finished and also blocks pause or play in state 5.
		/// </summary>
		[DllImport("TwoVodEx.dll")]
		public static extern int GetMediaState();

		[DllImport("TwoVodEx.dll")]
		public static extern int GetPosition();

		[DllImport("TwoVodEx.dll")]
		public static extern int GetMediaLength();

		[DllImport("TwoVodEx.dll")]
		public static extern int SetPosition(int position);

		[DllImport("TwoVodEx.dll")]
		public static extern int SetVolume(int volume);

		[DllImport("TwoVodEx.dll")]
		public static extern int SelectAudioChannel(int channel);

		[DllImport("TwoVodEx.dll")]
		public static extern int SetAudioTrack(int track);

		[DllImport("TwoVodEx.dll")]
		public static extern int GetAudioTrack();

		[DllImport("TwoVodEx.dll")]
		public static extern int SetMute(int mute);

		[DllImport("TwoVodEx.dll")]
		public static extern int SetPitchScale(int pitch);

		[DllImport("TwoVodEx.dll")]
		public static extern int LoadSoundFile(string fileName);

		[DllImport("TwoVodEx.dll")]
		public static extern int PlaySoundFile();
	}
}
