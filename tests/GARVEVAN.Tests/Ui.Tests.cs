using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using GARVEVAN;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;
using ButtonState = Microsoft.Xna.Framework.Input.ButtonState;
using Keys = System.Windows.Forms.Keys;

namespace GARVEVAN.Tests
{
    /// <summary>
    /// The touch screens driven through the handlers the start joined to the game window, with
    /// PriviRa's state set up behind the licence: each test opens the window with the shipped
    /// settings, sets what LoadContent sets past the licence check and runs FirstLoadData.
    /// </summary>
    public class UiTests : IDisposable
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        readonly PriviRa game;
        readonly Form window;
        readonly string run;

        public UiTests()
        {
            // Type 's5986', singer type 's6030' and sex 's6036' are the pages' default filters,
            // and 's310' the search page's singer type, which come from the hidden string store.
            // Pages: 1 all, 3 language 0, 4 type s5986, 5 language 0 by plays, 10 new-song list 1;
            // private list of 123/45: song 3.
            Terminal.Sql("delete from musicinfo", "delete from singer", "delete from songtype", "delete from kguser",
                "insert into songtype values ('T', 'T'), ('s5986', 'X')",
                "insert into singer (Name, PinYin, SingerType, Sex, Setlist) values ('SA', 'SA', 's6030', 's6036', '0'), ('CS', 'CS', 's310', 'F', '1')",
                "insert into musicinfo (Id, pinyin, musicname, singer, songtype, language, LAnguageID, count, SetList) values " +
                "(1, 'AB', 'AB', 'SA', 'T', '1', 1, 0, '0'), (2, 'CD', 'CD', 'SA', 'T', '0', 0, 1, '1'), (3, 'EF', 'EF', 'SA', 's5986', '0', 0, 9, '0'), (4, 'GH', 'GH', 'SA', 's5986', '0', 0, 20, '0')",
                "insert into kguser values ('123', '45', null, null), ('123', '45', null, '3')");
            game = new PriviRa();
            window = (Form)Control.FromHandle(game.Window.Handle);
            PriviRa.spriteBatch = new SpriteBatch(game.GraphicsDevice);
            Global.Graphics = game.GraphicsDevice;
            PriviRa.MainFont = PriviRa.SecondaryFont = PriviRa.SmallFont = PriviRa.TooSmallFont = PriviRa.Smallsfx =
                new SpriteFontX("DejaVu Sans", 16, (GraphicsDeviceManager)Get(game, "graphics"), System.Drawing.Text.TextRenderingHint.AntiAliasGridFit);
            PriviRa.TVPannel = null; PriviRa.OSD = null; PriviRa.FrmShowIndex = -1;
            run = Terminal.Load(PriviRa.set);
            // The song files, in the song folder that the shipped settings name.
            Directory.CreateDirectory("songs");
            foreach (string name in new[] { "AB", "CD", "EF", "GH" })
            {
                File.WriteAllBytes(Path.Combine("songs", name), new byte[20000]);
            }
            for (int i = 0; i < 5; i++)
            {
                File.WriteAllText(Path.Combine(run, "ks" + i + ".ini"), "");
            }
            // The state behind the licence.
            PriviRa.dongleVerified = true;
        }

        public void Dispose()
        {
            window.Dispose();
            if (PriviRa.OSD != null) PriviRa.OSD.Dispose();
            if (PriviRa.TVPannel != null) PriviRa.TVPannel.Dispose();
            PriviRa.OSD = null; PriviRa.TVPannel = null;
        }

        /// <summary>
        /// FirstLoadData, then a song reader over MariaDB: the one it builds gets the hidden
        /// connection string and reads nothing.
        /// </summary>
        void Start()
        {
            game.FirstLoadData();
            // The handwriting recognizer ends with the program.
            Assert.True(((Thread)Get(game, "recognizeThread")).IsBackground);
            PriviRa.SongData = new SongRead(Terminal.Connection, 0, 7);
            Assert.True(PriviRa.SongData.Read());
            // The pages mark queued songs through hidden DataTable filters on the queue; each
            // placeholder filter names a column, so the queue gets those columns, true where the
            // row is that song.
            foreach (string song in new[] { "AB", "CD", "EF", "GH" })
            {
                string test = "pinyin = '" + song + "' AND singer = 'SA'";
                PriviRa.SongData.ChooseSongTable.Columns.Add("s9182" + song + "s9206SAs9238", typeof(bool), test);
                PriviRa.SongData.ChooseSongTable.Columns.Add("s40" + song + "s64SAs96", typeof(bool), test);
            }
        }

        static object Get(object o, string name)
        {
            return o.GetType().GetField(name, All).GetValue(o);
        }

        static object Call(object o, string name, params object[] args)
        {
            try
            {
                return o.GetType().GetMethod(name, All).Invoke(o, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>A tap in device pixels (design units at 1600 by 900), as the window raises it.</summary>
        void Tap(int x, int y)
        {
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
            Call(window, "OnMouseDown", e);
            Call(window, "OnMouseUp", e);
        }

        /// <summary>One frame of the game loop: Update, then Draw.</summary>
        void Frame(bool draw = true)
        {
            Call(game, "Update", new GameTime());
            if (draw)
            {
                Call(game, "Draw", new GameTime());
            }
        }

        static string Songs()
        {
            SongRead d = PriviRa.SongData;
            string list = "";
            for (int i = 0; i < d.SongNowShowNum; i++)
            {
                list += (i > 0 ? " " : "") + d.SongNameNow[i, 0];
            }
            return list;
        }

        [DllImport("libc")] static extern int dup(int fd);
        [DllImport("libc")] static extern int dup2(int fd, int to);

        /// <summary>What the native stand-ins report on stderr while act runs.</summary>
        static string Stderr(Action act)
        {
            string file = Path.GetTempFileName();
            int saved = dup(2);
            using (FileStream f = new FileStream(file, FileMode.Create))
            {
                dup2((int)f.SafeFileHandle.DangerousGetHandle(), 2);
                try
                {
                    act();
                }
                finally
                {
                    dup2(saved, 2);
                }
            }
            return File.ReadAllText(file);
        }

        [Theory]
        [InlineData(300, 300, 2, "SA")]
        [InlineData(800, 300, 10, "CD")]
        [InlineData(300, 500, 1, "AB CD EF GH")]
        [InlineData(550, 500, 3, "CD EF GH")]
        [InlineData(800, 500, 4, "EF GH")]
        [InlineData(1100, 500, 5, "GH EF CD")]
        public void HomeTileOpensItsPageWithItsList(int x, int y, int page, string list)
        {
            Start();
            Tap(x, y);
            Frame();
            Assert.Equal(page, PriviRa.FrmShowIndex);
            Assert.Equal(list, page == 2 ? string.Join(" ", PriviRa.SongData.SingerNameNow, 0, PriviRa.SongData.SingerNowShowNum) : Songs());
        }

        // A title tap queues the song and marks it; the next frame plays it.
        [Fact]
        public void ListRowQueuesAndPlaysTheSong()
        {
            Start();
            Tap(1100, 500);
            Tap(300, 198);
            Assert.Equal("GH", PriviRa.SongData.ChooseSongTable.Rows[0]["pinyin"]);
            Assert.Equal(Color.Red, ((Color[])Get(Get(game, "songList"), "TitleColors"))[0]);
            Frame();
            Assert.Equal("songs/GH", PriviRa.SongData.PlayFileName);
            Assert.True(PriviRa.Play.ISFull());
        }

        // A list row's first button queues the song to play next, the queued list never opened.
        // Bottom-right 3 opens the queued list. On a row's first button a long press moves the
        // song to play next, a short press moves it up one; the second button deletes it. On the
        // list's second page a delete takes the row shown there, and play next still follows the
        // playing song.
        [Fact]
        public void QueuedListPanelEditsTheQueue()
        {
            Start();
            PriviRa.set.ISRepeat = 0;
            Tap(300, 500);
            for (int row = 0; row < 3; row++)
            {
                Tap(300, 198 + 74 * row);
            }
            Tap(870, 420);
            Assert.Equal("AB GH CD EF", Queue());
            Tap(1365, 820);
            Assert.Equal(0, PriviRa.ShowChooseSong);
            Assert.Equal(4, PriviRa.SongData.ChooseNum);
            MouseEventArgs hold = new MouseEventArgs(MouseButtons.Left, 1, 1480, 398, 0);
            Call(window, "OnMouseDown", hold);
            for (int i = 0; i < 40 && (bool)Get(game, "holdingChoose"); i++)
            {
                Thread.Sleep(50);
                Application.DoEvents();
            }
            Call(window, "OnMouseUp", hold);
            Assert.Equal("AB EF GH CD", Queue());
            Tap(1480, 398);
            Assert.Equal("AB EF CD GH", Queue());
            Tap(1530, 273);
            Assert.Equal("AB CD GH", Queue());
            for (int i = 0; i < 7; i++)
            {
                Tap(300, 198 + 74 * (i % 4));
            }
            Tap(1450, 720);
            Tap(1530, 212);
            Assert.Equal("AB CD GH AB CD EF GH AB EF", Queue());
            Tap(870, 420);
            Assert.Equal("AB GH CD GH AB CD EF GH AB EF", Queue());
            Tap(1150, 420);
            Assert.Equal(-1, PriviRa.ShowChooseSong);
        }

        static string Queue()
        {
            string list = "";
            foreach (DataRow row in PriviRa.SongData.ChooseSongTable.Rows)
            {
                list += (list == "" ? "" : " ") + row["pinyin"];
            }
            return list;
        }

        // Page 12 loads nothing until pinyin is typed, then its songs and singers (no sex chosen);
        // a row tap queues and marks the song.
        [Fact]
        public void SearchPageTypesPinyinAndQueues()
        {
            Start();
            Tap(1000, 300);
            Assert.Equal(12, PriviRa.FrmShowIndex);
            Tap(1265, 315);
            Assert.Equal("C", PriviRa.SongData.SingerPinyin);
            Assert.Equal("CD", Songs());
            Assert.Equal("CS", string.Join(" ", PriviRa.SongData.SingerNameNow, 0, PriviRa.SongData.SingerNowShowNum));
            Frame();
            Tap(200, 298);
            Assert.Equal("CD", PriviRa.SongData.ChooseSongTable.Rows[0]["pinyin"]);
            Assert.Equal(Color.Red, ((Color[])Get(Get(game, "songListPanel"), "SongNameColors"))[0]);
        }

        // The singer grid shows the singer's photo from SingerPath and opens the singer's songs;
        // back returns to the grid, then home.
        [Fact]
        public void SingerOpensItsSongsAndBack()
        {
            Start();
            PriviRa.set.SingerPath = run + "/";
            File.WriteAllText(run + "/SA.jpg", "");
            Tap(300, 300);
            Assert.NotSame(PriviRa.MainImg[9], ((Texture2D[])Get(game.Singershow, "pics"))[0]);
            Tap(150, 250);
            Assert.Equal(6, PriviRa.FrmShowIndex);
            Assert.Equal("SA", PriviRa.SongData.SingerName);
            Assert.Equal("AB CD EF GH", Songs());
            Tap(100, 800);
            Assert.Equal(2, PriviRa.FrmShowIndex);
            Tap(100, 800);
            Assert.Equal(-1, PriviRa.FrmShowIndex);
        }

        // Menu tiles: 0 films, 1 private login keypad, 5 skins, 7 system code keypad; 4
        // (recordings, under a hidden setting) and 6 do nothing.
        [Theory]
        [InlineData(100, 200, 7, -1)]
        [InlineData(800, 200, -3, 0)]
        [InlineData(1300, 450, -10, -1)]
        [InlineData(800, 650, -3, 1)]
        [InlineData(800, 450, -2, -1)]
        [InlineData(300, 650, -2, -1)]
        public void MenuTileOpensItsPage(int x, int y, int page, int mode)
        {
            Start();
            Tap(1300, 300);
            Tap(x, y);
            Frame();
            Assert.Equal(page, PriviRa.FrmShowIndex);
            if (mode >= 0)
            {
                Assert.Equal(mode, Get(Get(game, "mainPanel"), "Mode"));
            }
            if (page == -10)
            {
                Tap(1000, 500);
                Assert.Equal(3, PriviRa.ShowSkinInex);
            }
        }

        /// <summary>Keypad taps: 't' and 'b' choose the top and bottom row, then digits, '&lt;' backspace, 'C' clear.</summary>
        void Type(string keys)
        {
            foreach (char c in keys)
            {
                if (c == 't' || c == 'b')
                {
                    Tap(600, c == 't' ? 350 : 430);
                    continue;
                }
                int k = c == '<' ? 10 : c == 'C' ? 11 : c == '0' ? 9 : c - '1';
                Tap(1020 + k % 3 * 78, 347 + k / 3 * 45);
            }
        }

        // Modes 0 and 2 type into the tapped row, top capped at 11, bottom at 10; mode 1 types
        // only into the bottom row, uncapped. Backspace edits the typed row (mode 1: the bottom).
        [Theory]
        [InlineData(0, "t1234567890123", "12345678901", "")]
        [InlineData(0, "t9b1234567890123", "9", "1234567890")]
        [InlineData(2, "t123<", "12", "")]
        [InlineData(2, "t9b123<", "9", "12")]
        [InlineData(1, "t1234567890123", "", "1234567890123")]
        [InlineData(1, "t123<", "", "12")]
        [InlineData(0, "t9b12C", "", "")]
        public void KeypadTypesByRowAndMode(int mode, string keys, string top, string bottom)
        {
            Start();
            object keypad = Get(game, "mainPanel");
            keypad.GetType().GetField("Mode").SetValue(keypad, mode);
            PriviRa.FrmShowIndex = -3;
            Type(keys);
            Assert.Equal(top, Get(keypad, "Note"));
            Assert.Equal(bottom, Get(keypad, "BottomText"));
        }

        // Menu, private list, name and password, confirm: page 9 with the saved songs, which stay
        // after a word-count key, or the failure frame on the keypad.
        [Theory]
        [InlineData("45", 9, -1, "EF")]
        [InlineData("46", -3, 1, "")]
        public void PrivateLogin(string pass, int page, int frame, string list)
        {
            Start();
            Tap(1300, 300);
            Tap(800, 200);
            Type("t123b" + pass);
            Tap(600, 510);
            Assert.Equal(page, PriviRa.FrmShowIndex);
            Assert.Equal(frame, Get(Get(game, "screenRenderer"), "DiskFrame"));
            Assert.Equal(page == 9, PriviRa.LoginPrivate);
            Assert.Equal(list, page == 9 ? Songs() : "");
            if (page == 9)
            {
                Tap(1184, 630);
                Assert.Equal("EF", Songs());
            }
        }

        // Pages 8 (a USB disk's songs, a tmpfs under /media: root, as CI has) and 11 (recordings,
        // under a hidden setting) draw their rows, and a title tap queues the row's file. The
        // hidden disk type of Update's read is given as "2" (removable).
        [Fact]
        public void DiskAndRecordingPagesDrawTheirRows()
        {
            Start();
            PriviRa.set.isly = "s334";
            Directory.CreateDirectory(run + "s5992");
            File.WriteAllText(run + "s5992/r1.lrc", "");
            Tap(1300, 300);
            Tap(800, 450);
            Frame();
            Assert.Equal("r1.lrc", Songs());
            Tap(300, 198);
            Assert.Equal("r1.lrc", PriviRa.SongData.ChooseSongTable.Rows[0][1]);

            string disk = "/media/garvevan-" + Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(disk);
            try
            {
                Assert.True(SongsTests.Run("mount", "-t tmpfs -o size=1m garvevan-usb " + disk) == 0, "mounting a tmpfs under /media needs root");
                File.WriteAllText(disk + "/u1.mp3", "x");
                PriviRa.SongData.ReadDisk("2");
                PriviRa.FrmShowIndex = 8;
                Call(game, "ShowPage", 8, true);
                Frame();
                Assert.Equal("u1.mp3", Songs());
                Tap(300, 198);
                Assert.Equal("u1.mp3", PriviRa.SongData.ChooseSongTable.Rows[1][1]);
            }
            finally
            {
                SongsTests.Run("umount", disk);
                Directory.Delete(disk);
            }
        }

        // The food page, which the service menu opens under hidden settings: the shipped settings
        // load the menu; an item added and checked out on the keypad (mode 2) with a member's name
        // and password is sent, and the page shows the emptied order with no row chosen.
        [Fact]
        public void FoodCheckoutShowsTheEmptiedOrder()
        {
            Terminal.Sql("delete from ckseradd", "delete from ckserft", "delete from ckseraprec", "delete from roominfo", "delete from musicsingerinfo",
                "insert into ckserft values ('T')", "insert into ckseradd(foodid,fprice,ftypeid,foodname) values ('D1',5,'T','F1')",
                "insert into roominfo(roomid,roomip) values ('101','127.0.0.1')", "insert into musicsingerinfo(Name,type,bak1) values ('dorrovo','D',0)",
                "insert into kguser(Name,pass,account) values ('77','88','M1')");
            Start();
            PriviRa.LOCALIP = "127.0.0.1";
            PriviRa.RoomName = "101";
            PriviRa.FrmShowIndex = -5;
            Tap(800, 200);
            Tap(1200, 270);
            Tap(500, 310);
            Tap(200, 650);
            Assert.Equal("1", PriviRa.SongData.FoodTxt[0, 1]);
            Tap(620, 650);
            Type("t77b88");
            Tap(600, 510);
            Assert.Equal(-6, PriviRa.FrmShowIndex);
            Assert.Equal(new[] { "F1|M1" }, FoodTests.Rows("select fook,username from ckseraprec"));
            Assert.Equal(new[] { 1, -1, 0 }, new[] { PriviRa.food.FoodShowIndex, PriviRa.food.ChooseIndex, PriviRa.SongData.FPage.SongTab.Rows.Count });
            Assert.Null(PriviRa.SongData.FoodTxt);
            Tap(200, 650);
            Assert.Equal(0, PriviRa.SongData.FoodDXDtable.Rows.Count);
        }

        // The system code keypad: RetSys stops the player and asks the stand-in to restart the
        // machine; a wrong code leaves the keypad. (ExitSys ends the process: not run here.)
        [Theory]
        [InlineData("9999", true)]
        [InlineData("1234", false)]
        public void SystemCode(string code, bool restart)
        {
            Start();
            Tap(1300, 300);
            Tap(800, 650);
            Type(code);
            string err = Stderr(() => Tap(600, 510));
            Assert.Equal(restart, err.Contains("ExitWindowsEx(flags 1"));
            Assert.Equal(-3, PriviRa.FrmShowIndex);
        }

        // Hotkeys from the shipped key table s333, read by Update.
        [Theory]
        [InlineData(Keys.F3, "vol 0 mute False track 1 next True")]
        [InlineData(Keys.F4, "vol 0 mute True track 1 next False")]
        [InlineData(Keys.F5, "vol 5 mute False track 1 next False")]
        [InlineData(Keys.F7, "vol 0 mute False track 0 next False")]
        [InlineData(Keys.F11, "vol 0 mute False track 1 next False ks0.ini")]
        public void HotkeyFromTheKeyTable(Keys key, string state)
        {
            Start();
            string err = Stderr(() =>
            {
                Call(window, "OnKeyDown", new KeyEventArgs(key));
                Frame(false);
                Call(window, "OnKeyUp", new KeyEventArgs(key));
            });
            SongStatu s = PriviRa.SongState;
            Assert.Equal(state, ("vol " + s.ShowVOL + " mute " + s.Mute + " track " + s.ShowaTack + " next " + PriviRa.ShowNextImg + " " + Regex.Match(err, @"ks\d\.ini").Value).Trim());
        }

        // Idle time and a press toggle full screen only while VodPlay.ISFull agrees (a song plays).
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void FullScreenTogglesWhilePlaying(bool playing)
        {
            Start();
            if (playing)
            {
                Tap(1100, 500);
                Tap(300, 198);
                Frame();
            }
            PriviRa.set.HYTime = 1;
            for (int i = 0; i < 60; i++)
            {
                Frame(false);
            }
            Assert.Equal(playing, PriviRa.ISFullScreen);
            Assert.Equal(playing ? new System.Drawing.Rectangle(10, 10, 1580, 880) : new System.Drawing.Rectangle(683, 756, 233, 115), PriviRa.Vedio.Bounds);
            Press(100, 100);
            Assert.False(PriviRa.ISFullScreen);
            Press(800, 800);
            Assert.Equal(playing, PriviRa.ISFullScreen);
        }

        /// <summary>A new press as Update reads the mouse (CheckVideoClick).</summary>
        void Press(int x, int y)
        {
            ConstructorInfo state = typeof(MouseState).GetConstructor(All, null, new[] { typeof(int), typeof(int), typeof(ButtonState) }, null);
            typeof(PriviRa).GetField("previousMouseState", All).SetValue(game, new MouseState());
            typeof(PriviRa).GetField("mouseState", All).SetValue(game, state.Invoke(new object[] { x, y, ButtonState.Pressed }));
            Call(game, "CheckVideoClick");
        }

        // Bottom bar 1 opens the sound modes, 2 the tuning popup; their buttons go to
        // SelectSoundMode (a preset file), ControlVedio (volume) and the tuning (mic, key); the
        // close box closes; a tap on the body is swallowed (page 5's home tile lies below).
        [Theory]
        [InlineData(1130, 1150, 620, "page -1 XG True TY False vol 0 mic 50 yd 50 ks2.ini")]
        [InlineData(1130, 1480, 520, "page -1 XG False TY False vol 0 mic 50 yd 50")]
        [InlineData(1130, 1050, 600, "page -1 XG True TY False vol 0 mic 50 yd 50")]
        [InlineData(1250, 1160, 480, "page -1 XG False TY True vol 5 mic 50 yd 50")]
        [InlineData(1250, 1040, 535, "page -1 XG False TY True vol 0 mic 45 yd 50")]
        [InlineData(1250, 1160, 595, "page -1 XG False TY True vol 0 mic 50 yd 55")]
        [InlineData(1250, 1450, 395, "page -1 XG False TY False vol 0 mic 50 yd 50")]
        public void PopupRoutesItsButtons(int bar, int x, int y, string state)
        {
            Start();
            Tap(bar, 820);
            string err = Stderr(() => Tap(x, y));
            SongStatu s = PriviRa.SongState;
            Assert.Equal(state, ("page " + PriviRa.FrmShowIndex + " XG " + PriviRa.ShowXG + " TY " + PriviRa.ShowTY + " vol " + s.ShowVOL + " mic " + s.ShowMic + " yd " + s.ShowYD + " " + Regex.Match(err, @"ks\d\.ini").Value).Trim());
        }

        // Back (bottom-left) by page: keypad of the checkout to food, other keypads and pages 7
        // and 8 to the menu, singer songs to where they were opened from, the rest home.
        [Theory]
        [InlineData(-3, 2, false, false, -6)]
        [InlineData(-3, 1, false, false, -2)]
        [InlineData(7, 0, false, false, -2)]
        [InlineData(8, 0, false, false, -2)]
        [InlineData(6, 0, true, false, 12)]
        [InlineData(6, 0, false, true, -1)]
        [InlineData(10, 0, false, false, -1)]
        public void BackGoesToItsTarget(int page, int mode, bool fromSearch, bool fromList, int target)
        {
            Start();
            Get(game, "mainPanel").GetType().GetField("Mode").SetValue(Get(game, "mainPanel"), mode);
            typeof(PriviRa).GetField("fromSingerSearch", All).SetValue(game, fromSearch);
            typeof(PriviRa).GetField("fromSongList", All).SetValue(game, fromList);
            PriviRa.FrmShowIndex = page;
            Tap(100, 800);
            Assert.Equal(target, PriviRa.FrmShowIndex);
        }

        // The TV window (as LoadContent opens it on a second screen) gets the OSD window over it
        // with the title; the OSD shows the queue and a pause icon that goes by itself, and the TV
        // ticker scrolls. OsdSetting takes the hidden values those paths compare with.
        [Fact]
        public void OsdAndTvWindows()
        {
            PriviRa.TVPannel = new TvVedio();
            PriviRa.TVPannel.Show();
            PriviRa.set.OsdSetting = "s3992";
            new System.Drawing.Bitmap(8, 8).Save(PriviRa.RunPath + "s4514");
            Start();
            OSDSHOW osd = PriviRa.OSD;
            Assert.True(osd.Visible);
            Assert.Equal(PriviRa.TVPannel.Location, osd.Location);
            Assert.Equal("GARVEVAN", osd.label1.Text);
            Assert.False(PriviRa.TVPannel.panel2.Visible);
            Tap(1100, 500);
            Tap(300, 198);
            Frame();
            Assert.Contains("GH", osd.label2.Text);
            Tap(300, 820);
            Assert.False(PriviRa.SongState.Play);
            Assert.True(osd.pictureBox2.Visible);
            osd.time = 29;
            for (int i = 0; i < 20 && osd.pictureBox2.Visible; i++)
            {
                Thread.Sleep(50);
                Application.DoEvents();
            }
            Assert.False(osd.pictureBox2.Visible);
            PriviRa.set.OsdSetting = "s5480";
            for (int i = 0; i < 7; i++)
            {
                Frame(false);
            }
            Assert.Equal(PriviRa.showtext, PriviRa.TVPannel.label1.Text);
            Assert.Equal(-5, PriviRa.TVPannel.label1.Left);
            // In the mode that draws on the video, its overlay is rebuilt every 60th frame.
            PriviRa.set.mode = "s5558";
            for (int i = 0; i < 60; i++)
            {
                Frame(false);
            }
            Assert.Equal(60, Get(game, "osdTicks"));
        }
    }

    public class RegistrationTests
    {
        static Control Find(Form form, string name)
        {
            return form.Controls.Find(name, true)[0];
        }

        // Show puts the machine code in CodeTxt, the add button toggles AddView, Finish with no
        // code does nothing and with a code writes autosys5.ini and closes. Nothing reads it: the
        // licence stays refused (dongleVerified false).
        [Fact]
        public void DialogSavesTheTypedCode()
        {
            PriviRa.RunPath = Path.Combine(Path.GetTempPath(), "garvevan-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(PriviRa.RunPath);
            string ini = Path.Combine(PriviRa.RunPath, "autosys5.ini");
            ProduceID dialog = new ProduceID("MACHINE-1");
            dialog.Show();
            ((Button)Find(dialog, "Show")).PerformClick();
            Assert.Equal("MACHINE-1", Find(dialog, "CodeTxt").Text);
            ((Button)Find(dialog, "ShowAdd")).PerformClick();
            Assert.True(Find(dialog, "AddView").Visible);
            ((Button)Find(dialog, "ShowAdd")).PerformClick();
            Assert.False(Find(dialog, "AddView").Visible);
            ((Button)Find(dialog, "Finsh")).PerformClick();
            Assert.False(File.Exists(ini));
            Assert.True(dialog.Visible);
            Find(dialog, "RegisterTxt").Text = "REG-42";
            PriviRa.dongleVerified = true;
            Terminal.ClosingModals(() => ((Button)Find(dialog, "Finsh")).PerformClick());
            Assert.Equal("REG-42", File.ReadAllText(ini).Trim());
            Assert.False(dialog.Visible);
            Assert.False(PriviRa.dongleVerified);
        }
    }
}
