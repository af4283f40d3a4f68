using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using ReadLock;
using Regsn;
using Xunit;

namespace GARVEVAN.Tests
{
    /// <summary>
    /// Playback as PriviRa, Android and the frame loop drive it through VodPlay, SongStatu and
    /// SongRead, on the decoder stand-in (a file of N bytes lasts N ms). The engine is read back
    /// straight from the stand-in.
    /// </summary>
    public class PlaybackTests
    {
        [DllImport("TwoVodEx.dll")] static extern int GetMediaStateSoft();
        [DllImport("TwoVodEx.dll")] static extern int GetMediaState();
        [DllImport("TwoVodEx.dll")] static extern int GetPositionSoft();
        [DllImport("TwoVodEx.dll")] static extern int GetPosition();
        [DllImport("TwoVodEx.dll")] static extern int GetVolumeSoft();
        [DllImport("TwoVodEx.dll")] static extern int GetVolume();
        [DllImport("TwoVodEx.dll")] static extern int GetAudioChannelSoft();
        [DllImport("TwoVodEx.dll")] static extern int GetAudioChannel();
        [DllImport("TwoVodEx.dll")] static extern int GetPitchScaleSoft();
        [DllImport("TwoVodEx.dll")] static extern int GetPitchScale();
        [DllImport("TwoVodEx.dll")] static extern int PlaySoundFile();
        [DllImport("TwoVodExYL.dll", EntryPoint = "GetMediaStateSoft")] static extern int PreviewState();
        [DllImport("TwoVodExYL.dll", EntryPoint = "GetMediaLengthSoft")] static extern int PreviewLength();

        static int Engine(Func<int> soft, Func<int> movie) => PriviRa.Play.PlayMod == 1 ? movie() : soft();
        static int State() => Engine(GetMediaStateSoft, GetMediaState);
        static int Position() => Engine(GetPositionSoft, GetPosition);
        static int Volume() => Engine(GetVolumeSoft, GetVolume);
        static int Channel() => Engine(GetAudioChannelSoft, GetAudioChannel);
        static int Pitch() => Engine(GetPitchScaleSoft, GetPitchScale);

        string run;

        /// <summary>
        /// The terminal behind the licence in the given player mode, with songs (name, bytes, public)
        /// as files in a songs folder (none for 0 bytes) and as rows that Read() loads.
        /// </summary>
        PriviRa Start(string mode, params (string name, int bytes, bool pub)[] songs)
        {
            PriviRa game = new PriviRa();
            string folder = Path.Combine(Path.GetTempPath(), "garvevan-songs-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(folder);
            Terminal.Sql("delete from musicinfo", "delete from singer", "delete from songtype",
                "insert into singer(Name,PinYin,Setlist) values('S','S','0')", "insert into songtype(SongType) values('T')");
            foreach (var song in songs)
            {
                if (song.bytes > 0)
                {
                    File.WriteAllBytes(folder + song.name + ".mpg", new byte[song.bytes]);
                }
                Terminal.Sql("insert into musicinfo(path,pinyin,musicname,singer,songtype,SetList) values('" + song.name + ".mpg','" +
                    song.name + "','" + song.name + ".mpg','S','T','" + (song.pub ? "4" : "0") + "')");
            }
            Xmlset set = Terminal.Settings();
            set.mode = mode;
            run = Terminal.Load(set, folder);
            Assert.True(PriviRa.SongData.Read());
            return game;
        }

        static void Queue(string name) => PriviRa.SongData.AddSong(SongRead.SongTab.Select("musicname='" + name + ".mpg'")[0]);

        /// <summary>What the next frame's ScreenRenderer does with a raised ShowNextImg.</summary>
        static void Frame()
        {
            if (PriviRa.ShowNextImg)
            {
                PriviRa.SongData.RunCutSong();
            }
        }

        /// <summary>The song the engine plays, or its state when it plays none.</summary>
        static string Playing() => State() == 1 ? Path.GetFileNameWithoutExtension(PriviRa.SongData.PlayFileName) : "state " + State();

        static string Names(DataTable table) => string.Join(" ", table.Rows.Cast<DataRow>().Select(r => Path.GetFileNameWithoutExtension(r[5].ToString())));

        // Start on a public song; the first queued song cuts in at the next frame; next; a song's
        // end (pause then ignored) raises the prompt the frame turns into the next song; in full
        // screen the end cuts straight on, and the empty queue goes back to the public songs.
        [Fact]
        public void QueueOfThreePlaysThroughToThePublicSongs()
        {
            PriviRa game = Start("0", ("p1", 60000, true), ("p2", 60000, true), ("a", 60000, false), ("b", 300, false), ("c", 300, false));
            PriviRa.SongData.NextSong();
            Assert.Equal("p1", Playing());
            Queue("a");
            Assert.True(PriviRa.ShowNextImg);
            Frame();
            Assert.Equal("a", Playing());
            Queue("b");
            Queue("c");
            game.ControlVedio(1);
            Frame();
            Assert.Equal("b", Playing());
            Thread.Sleep(500);
            game.ControlVedio(2);
            Assert.Equal(3, State());
            Assert.True(PriviRa.SongState.Play);
            PriviRa.Play.PLAYEnd();
            Assert.True(PriviRa.ShowNextImg);
            Frame();
            Assert.Equal("c", Playing());
            PriviRa.ISFullScreen = true;
            Thread.Sleep(500);
            PriviRa.Play.PLAYEnd();
            Assert.Equal("p2", Playing());
            Assert.Equal("a b c", Names(PriviRa.SongData.EndSongTable));
            Assert.Equal(0, PriviRa.SongData.ChooseSongTable.Rows.Count);
        }

        // Each control reaches the engine and the state the UI reads, on both engines.
        [Theory]
        [InlineData("0")]
        [InlineData("1")]
        public void ControlsReachTheEngine(string mode)
        {
            PriviRa game = Start(mode, ("a", 60000, false));
            Queue("a");
            Frame();
            Assert.Equal("a", Playing());
            Assert.Equal(50, Volume());
            game.ControlVedio(2);
            Assert.Equal(2, State());
            Assert.False(PriviRa.SongState.Play);
            int paused = Position();
            Thread.Sleep(100);
            Assert.Equal(paused, Position());
            game.ControlVedio(2);
            Assert.Equal(1, State());
            Assert.True(PriviRa.SongState.Play);
            game.ControlVedio(5);
            Assert.Equal(0, Volume());
            Assert.True(PriviRa.SongState.Mute);
            game.ControlVedio(5);
            Assert.Equal(50, Volume());
            Assert.False(PriviRa.SongState.Mute);
            game.ControlVedio(4);
            Assert.Equal(0, PriviRa.SongState.ShowaTack);
            Assert.Equal(PriviRa.SongState.YC, Channel());
            game.ControlVedio(4);
            Assert.Equal(PriviRa.SongState.BC, Channel());
            PriviRa.SongState.ChangeYD(true);
            PriviRa.Play.SDSet();
            Assert.Equal(550, Pitch());
            PriviRa.Play.SetPosition(0.5);
            Assert.InRange(PriviRa.Play.GetPos(), 50, 51);
            game.ControlVedio(3);
            Assert.Equal(1, State());
            Assert.InRange(Position(), 0, 1000);
        }

        // Volume steps of 5 from ShowVOL, snapping to the settings' MinVol..MaxVol.
        [Theory]
        [InlineData(0, 100, 50, 6, 55)]
        [InlineData(0, 100, 50, 7, 45)]
        [InlineData(10, 80, 78, 6, 80)]
        [InlineData(10, 80, 12, 7, 10)]
        public void VolumeStepsAndClamps(int min, int max, int from, int control, int to)
        {
            PriviRa game = Start("0");
            PriviRa.set.MinVol = min;
            PriviRa.set.MaxVol = max;
            PriviRa.SongState.Load();
            PriviRa.SongState.ShowVOL = from;
            game.ControlVedio(control);
            Assert.Equal(to, PriviRa.SongState.ShowVOL);
            Assert.Equal(to, Volume());
        }

        // The guest's volume step is kept across track switches: both tracks move by the same span.
        [Fact]
        public void TrackSwitchKeepsTheVolumeStep()
        {
            PriviRa.set = Terminal.Settings();
            SongStatu state = new SongStatu();
            state.Load();
            state.FirstYVol = 60;
            state.FirstBVol = 40;
            state.YC = 0;
            state.BC = 1;
            state.VolSet();
            state.AddorDelVol(true);
            Assert.Equal(45, state.ShowVOL);
            Assert.Equal(0, state.ChangeTack());
            Assert.Equal(65, state.ShowVOL);
            Assert.Equal(1, state.ChangeTack());
            Assert.Equal(45, state.ShowVOL);
        }

        // A queued song without its file is skipped to the next; so is a public one, and the next
        // song still loads afterwards.
        [Fact]
        public void MissingFilesAreSkipped()
        {
            PriviRa game = Start("0", ("gone", 0, true), ("p", 60000, true), ("a", 60000, false), ("m", 0, false), ("c", 300, false));
            Queue("a");
            Frame();
            Queue("m");
            Queue("c");
            game.ControlVedio(1);
            Frame();
            Assert.Equal("c", Playing());
            PriviRa.ISFullScreen = true;
            Thread.Sleep(500);
            PriviRa.Play.PLAYEnd();
            Assert.Equal("p", Playing());
            Assert.False(PriviRa.SongData.NextLoad);
        }

        // A public song that is there but does not open (a pipe, not a media file) is tried once:
        // then nothing plays, and a queued song still does.
        [Fact]
        public void PublicSongThatDoesNotOpenStops()
        {
            Start("0", ("p", 0, true), ("a", 60000, false));
            using (Process mkfifo = Process.Start(new ProcessStartInfo("mkfifo", PriviRa.set.PathGroup[0] + "p.mpg") { UseShellExecute = false }))
            {
                mkfifo.WaitForExit();
            }
            PriviRa.SongData.NextSong();
            Assert.Equal("state 5", Playing());
            Assert.False(PriviRa.SongData.NextLoad);
            Queue("a");
            Frame();
            Assert.Equal("a", Playing());
        }

        // The phone's "insert" moves the song it just queued to play next; "append" leaves it last.
        [Theory]
        [InlineData("插入", "a d b c")]
        [InlineData("追加", "a b c d")]
        public void PhoneInsertOrAppend(string command, string queue)
        {
            PriviRa game = Start("0", ("a", 60000, false), ("b", 60000, false), ("c", 60000, false), ("d", 60000, false));
            Queue("a");
            Frame();
            Queue("b");
            Queue("c");
            Queue("d");
            new Android(game).Accepinformation(command);
            Assert.Equal(queue, Names(PriviRa.SongData.ChooseSongTable));
        }

        // A sound preset plays RunPath\ks<n>.ini; a preset without its file plays nothing.
        [Fact]
        public void SoundPresetPlaysItsKsFile()
        {
            Start("1");
            File.WriteAllText(Path.Combine(run, "ks3.ini"), "preset");
            PriviRa.Play.LoadAudioFile(4);
            Assert.Equal(0, PlaySoundFile());
            PriviRa.Play.LoadAudioFile(3);
            Assert.Equal(1, PlaySoundFile());
        }

        // The preview plays a page's song on its own player while the main one plays on.
        [Fact]
        public void PreviewPlaysOnItsOwnPlayer()
        {
            Start("0", ("a", 60000, false), ("b", 7000, false));
            Queue("a");
            Frame();
            PriviRa.Play.YLLoad();
            PriviRa.SongData.Page.SongTab = SongRead.SongTab;
            PriviRa.SongData.YSong(1);
            Assert.Equal(1, PreviewState());
            Assert.Equal(7000, PreviewLength());
            Assert.Equal("a", Playing());
        }

        // With no dongle and no Lock.dll of the dongle library's size, the tenth sung song is
        // loaded but never plays, and pause cannot start it.
        [Fact]
        public void TenthSungSongStopsPlaybackWithoutTheLicence()
        {
            PriviRa game = Start("0", ("a", 300, false), ("b", 60000, false));
            File.WriteAllText(Path.Combine(run, "Lock.dll"), "not the library");
            PriviRa.LoadSN = new SerialNumber("KEYPART1", "KEYPART2", run);
            PriviRa.Dongle = new OpenDog("s4194");
            for (int i = 0; i < 8; i++)
            {
                PriviRa.SongData.EndSongTable.ImportRow(SongRead.SongTab.Rows[1]);
            }
            Queue("a");
            Frame();
            Assert.Equal("a", Playing());
            Queue("b");
            PriviRa.ISFullScreen = true;
            Thread.Sleep(500);
            PriviRa.Play.PLAYEnd();
            Assert.Equal(10, PriviRa.SongData.EndSongTable.Rows.Count);
            game.ControlVedio(2);
            game.ControlVedio(2);
            Assert.Equal("state 2", Playing());
            Assert.Equal(0, Position());
        }
    }
}
