/*
 * Routes playback commands to one of two native engines, chosen once from the `mode` setting:
 * `PlayMod` 0 uses `SoftDecoderApi`, any other value uses `MoviePlayer`. The constructor measures
 * the executable's size, which goes to each engine's `InitDriver`, and the length of a
 * mode-specific data file, which goes to every `PlayFile` call. `Load` must succeed before the
 * play, seek and volume calls are used, and `ExitPlay` releases whatever was initialised. Play,
 * mute, volume and pitch state live in `PriviRa.SongState` and are shared with the rest of the
 * program. A second engine, reached through `VodNative`, is set up by `YLLoad`, fed by `PlayYL`
 * and freed in `ExitPlay` when `ShowLyrics` is "1".
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.IO;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using System.Runtime.InteropServices;
using System.Xml.XPath;
using System.Security.Cryptography;
using PlayerEngine;
using SoftDecoder;
namespace GARVEVAN
{
	public class VodPlay
	{
		/// <summary>
		/// Byte length of `mp1.jwl` in mode 0, or of `ly1.jyy` otherwise; it is the argument to
		/// every `PlayFile` call.
		/// </summary>
		public int len;
		/// <summary>
		/// Byte length of the running executable; it is the argument to every `InitDriver` call.
		/// </summary>
		public int size;
		/// <summary>
		/// Read once in the constructor; `int.Parse` throws if the `mode` setting is not numeric.
		/// </summary>
		public int PlayMod;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public VodPlay()
		{
			PlayMod = int.Parse(PriviRa.set.mode);
			FileInfo fileInfo = new FileInfo(Application.ExecutablePath);
			size = (int)fileInfo.Length;
			if (PlayMod == 0)
			{
				FileInfo fileInfo2 = new FileInfo(PriviRa.RunPath + "\\mp1.jwl");
				len = (int)fileInfo2.Length;
				return;
			}
			FileInfo fileInfo3 = new FileInfo(PriviRa.RunPath + "\\ly1.jyy");
			len = (int)fileInfo3.Length;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SDSet()
		{
			if (PlayMod == 0)
			{
				// The transpose value `KeyVol` goes to whichever engine `PlayMod` selects;
				// `playAudio` calls this again after each channel change.
				SoftDecoderApi.SetPitchScale(PriviRa.SongState.KeyVol);
			}
			else
			{
				MoviePlayer.SetPitchScale(PriviRa.SongState.KeyVol);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Load(int hand, int hand1)
		{
			// Returns false on any init failure. In mode 0 the sound card, both video handles and
			// the render mode are applied only after `InitDriver` succeeds.
			bool result = false;
			if (PlayMod == 0)
			{
				string sn = "DECODER-SN-PLACEHOLDER";
				SoftDecoderApi.SetSn(sn);
				if (SoftDecoderApi.InitDriver(size) < 0)
				{
					return result;
				}
				result = true;
				SoftDecoderApi.SetSoundCardID(PriviRa.set.SkipSetting);
				SoftDecoderApi.SetVideoHandle(hand, hand1);
				SoftDecoderApi.SetRenderMode(PriviRa.set.XrLevel);
				return result;
			}
			else if (PriviRa.set.OsdSetting == "关闭")
			{
				OsdInterop.OsdNative.SetRegSnOSD("OSD-SN-PLACEHOLDER");
				if (OsdInterop.OsdNative.InitRmOSD() < 0)
				{
					result = false;
					OsdInterop.OsdNative.SetCornerProperty2RmOSD(true);
					return result;
				}
			}
			MoviePlayer.SetSn("PLAYER-SN-PLACEHOLDER");
			if (MoviePlayer.InitDriver(size) >= 0)
			{
				result = true;
				// Only the first handle is passed here; `hand1` is used only in mode 0.
				MoviePlayer.SetVideoHandle(hand);
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetPos()
		{
			float progress = 0f;
			if (PlayMod == 1)
			{
				if (MoviePlayer.GetMediaLength() != 0)
				{
					// Position and length come from the same engine, so the ratio needs no unit
					// conversion. For example, 4500 of 9000 gives 0.5, which returns 50. A zero
					// length leaves the result at 0.
					progress = (float)MoviePlayer.GetPosition() / MoviePlayer.GetMediaLength();
				}
			}
			else if (SoftDecoderApi.GetMediaLength() != 0)
			{
				progress = (float)SoftDecoderApi.GetPosition() / SoftDecoderApi.GetMediaLength();
			}
			// Truncates to a whole percentage in 0–100.
			return (int)(progress * 100f);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ExitPlay()
		{
			if (PlayMod == 1)
			{
				// The OSD layer is freed only on this branch, matching `Load`, which initialises
				// it only outside mode 0.
				OsdInterop.OsdNative.FreeRmOSD();
				MoviePlayer.FreeDriver();
			}
			else
			{
				SoftDecoderApi.FreeDriver();
			}
			if (PriviRa.set.ShowLyrics == "1")
			{
				VodInterop.VodNative.FreeDriverSoft();
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void YLLoad()
		{
			string s = "5.srf";
			IntPtr ptr = Marshal.StringToCoTaskMemAnsi(s);
			VodInterop.VodNative.SetSnSoft(ptr);
			if (VodInterop.VodNative.InitDriverSoft(size) >= 0)
			{
				VodInterop.VodNative.SetVideoHandleSoft(PriviRa.YlVedio.Handle.ToInt32(), 0);
				SoftDecoderApi.SetRenderMode(2);
				VodInterop.VodNative.SetSoundCardIDSoft(-2);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void PlayYL(string filename)
		{
			// The ANSI copy must stay alive until `OpenFileSoft` returns, which is why it is freed
			// on the next line and not earlier.
			IntPtr ptr = Marshal.StringToCoTaskMemAnsi(filename);
			int result = VodInterop.VodNative.OpenFileSoft(ptr);
			Marshal.FreeCoTaskMem(ptr);
			if (result >= 0)
			{
				VodInterop.VodNative.PlayFileSoft(len);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPosition(double pos)
		{
			double target = 0.0;
			if (PlayMod == 1)
			{
				target = MoviePlayer.GetMediaLength();
			}
			else
			{
				target = SoftDecoderApi.GetMediaLength();
			}
			target *= pos;
			if (PlayMod == 1)
			{
				MoviePlayer.SetPosition((int)target);
			}
			else
			{
				SoftDecoderApi.SetPosition((int)target);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void PLAYEnd()
		{
			// While `ShowNextImg` is true this returns at once, so one end of a song triggers at
			// most one cut or one image request.
			if (PriviRa.ShowNextImg)
			{
				return;
			}
			if (PlayMod == 1)
			{
				// State 3 or 4 counts as finished. In full screen the next song is cut in
				// directly; otherwise only the flag is raised.
				if (MoviePlayer.GetMediaState() == 3 || MoviePlayer.GetMediaState() == 4)
				{
					if (PriviRa.ISFullScreen)
					{
						PriviRa.SongData.RunCutSong();
					}
					else
					{
						PriviRa.ShowNextImg = true;
					}
				}
			}
			else if (SoftDecoderApi.GetMediaState() == 3 || SoftDecoderApi.GetMediaState() == 4)
			{
				if (PriviRa.ISFullScreen)
				{
					PriviRa.SongData.RunCutSong();
				}
				else
				{
					PriviRa.ShowNextImg = true;
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Relplay()
		{
			// Does nothing when `PlayFileName` is empty. Only the `MoviePlayer` path stops the
			// file before reopening it. The audio channel is reselected after play starts.
			if (PlayMod == 1 && PriviRa.SongData.PlayFileName != "")
			{
				MoviePlayer.StopFile();
				MoviePlayer.OpenFile(PriviRa.SongData.PlayFileName);
				MoviePlayer.PlayFile(len);
				MoviePlayer.SelectAudioChannel(PriviRa.SongData.VolTack());
			}
			else if (PriviRa.SongData.PlayFileName != "")
			{
				SoftDecoderApi.OpenFile(PriviRa.SongData.PlayFileName);
				SoftDecoderApi.PlayFile(len);
				SoftDecoderApi.SelectAudioChannel(PriviRa.SongData.VolTack());
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Mute()
		{
			if (!PriviRa.SongState.Mute)
			{
				playvol(0);
				PriviRa.SongState.Mute = true;
			}
			else
			{
				// Unmuting restores `ShowVOL`, not the engine's previous volume.
				playvol(PriviRa.SongState.ShowVOL);
				PriviRa.SongState.Mute = false;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void playvol(int vol)
		{
			if (PlayMod == 1)
			{
				MoviePlayer.SetVolume(vol);
			}
			else
			{
				SoftDecoderApi.SetVolume(vol);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void playAudio(int sd)
		{
			if (PlayMod == 1)
			{
				MoviePlayer.SelectAudioChannel(sd);
				SDSet();
			}
			else
			{
				SoftDecoderApi.SelectAudioChannel(sd);
				SDSet();
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LoadAudioFile(int value)
		{
			string path = "";
			// Builds a path such as `RunPath\ks3.ini` for a value of 3, and returns silently if
			// that file does not exist.
			path = PriviRa.RunPath + "\\ks" + value + ".ini";
			if (!File.Exists(path))
			{
				return;
			}
			if (PlayMod == 1)
			{
				MoviePlayer.LoadSoundFile(path);
				MoviePlayer.PlaySoundFile();
			}
			else
			{
				SoftDecoderApi.PlaySound(path, IntPtr.Zero, 131073);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool ISFull()
		{
			// Returns true only when the engine is not in state 3, 4 or 5 and `SongState.Play` is
			// set. A `PlayMod` other than 0 or 1 skips the state check.
			if (PlayMod == 0)
			{
				if (SoftDecoderApi.GetMediaState() == 3 || SoftDecoderApi.GetMediaState() == 4 || SoftDecoderApi.GetMediaState() == 5)
				{
					return false;
				}
			}
			else if (PlayMod == 1 && (MoviePlayer.GetMediaState() == 3 || MoviePlayer.GetMediaState() == 4 || MoviePlayer.GetMediaState() == 5))
			{
				return false;
			}
			if (!PriviRa.SongState.Play)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// For the song the phone just queued, the last row: 1 (insert) moves it to play next,
		/// behind the playing row 0; 2 (append) leaves it at the end where it was added.
		/// </summary>
		public void KS(int mode)
		{
			DataTable table = PriviRa.SongData.ChooseSongTable;
			// An example with rows [A,B,C,D] becomes [A,D,B,C]. With two or fewer rows, the new
			// song is already next or alone, so nothing moves. The last row's values are copied
			// into a fresh row before the original is removed.
			if (mode == 1 && table.Rows.Count > 2)
			{
				DataRow row = table.NewRow();
				row.ItemArray = table.Rows[table.Rows.Count - 1].ItemArray;
				table.Rows.RemoveAt(table.Rows.Count - 1);
				table.Rows.InsertAt(row, 1);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void PlayPaue()
		{
			if (PlayMod == 0)
			{
				// In state 3, 4 or 5 the toggle is ignored and `SongState.Play` keeps its value.
				if (SoftDecoderApi.GetMediaState() == 3 || SoftDecoderApi.GetMediaState() == 4 || SoftDecoderApi.GetMediaState() == 5)
				{
					return;
				}
			}
			else if (MoviePlayer.GetMediaState() == 3 || MoviePlayer.GetMediaState() == 4 || MoviePlayer.GetMediaState() == 5)
			{
				return;
			}
			if (!PriviRa.SongState.Play)
			{
				if (PlayMod == 1)
				{
					MoviePlayer.PlayFile(len);
				}
				else
				{
					SoftDecoderApi.PlayFile(len);
				}
				PriviRa.SongState.Play = true;
			}
			else
			{
				if (PlayMod == 1)
				{
					MoviePlayer.PauseFile();
				}
				else
				{
					SoftDecoderApi.PauseFile();
				}
				PriviRa.SongState.Play = false;
			}
		}
	}
}
