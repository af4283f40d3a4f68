using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CameraLib;
using ChoosePage;
using Localization;
using Microsoft.Xna.Framework;
using Xunit;

namespace GARVEVAN.Tests
{
    /// <summary>The three library parts (settings editor, camera, chooser pager) and the recordings list.</summary>
    public class LibraryTests
    {
        // The editor writes back only its own elements: what it does not write (an unknown element)
        // is gone, the serial is always 123456, and what it writes, the password and the sound card
        // among them, reads back unchanged.
        [Fact]
        public void XmlsetWriteXmlKeepsOnlyWhatItWrites()
        {
            InFolder(() =>
            {
                File.WriteAllLines("config.xml", new[] { "<config>", "<path>D:\\songs\\</path>", "<set>", "<TT>Room 8</TT>",
                    "<volue>50</volue>", "<PassWord>1234</PassWord>", "<SampleRate>22050</SampleRate>", "<RegSn>987</RegSn>",
                    "<SK>2</SK>", "<logo>true</logo>", "</set>", "</config>" });
                ToolEdit.Xmlset set = new ToolEdit.Xmlset();
                set.LoadXml();
                Assert.Equal("1234", set.PassWord);
                set.volue = 60;
                set.WriteXML();

                ToolEdit.Xmlset again = new ToolEdit.Xmlset();
                again.LoadXml();
                Assert.Equal(new object[] { "D:\\songs\\" }, again.PathGroup.ToArray());
                Assert.Equal("Room 8", again.TT);
                Assert.Equal(60, again.volue);
                Assert.Equal(22050, again.SampleRate);
                Assert.Equal("1234", again.PassWord);
                Assert.Equal(2, again.SK);
                Assert.Equal("123456", again.RegSn);
                Assert.DoesNotContain("logo", File.ReadAllText("config.xml"));
            });
        }

        // Without config.xml, LoadXml leaves the constructor's values and WriteXML creates no file.
        [Fact]
        public void XmlsetWithoutConfigKeepsTheDefaults()
        {
            InFolder(() =>
            {
                ToolEdit.Xmlset set = new ToolEdit.Xmlset();
                set.LoadXml();
                set.WriteXML();
                Assert.Equal(-1, set.SK);
                Assert.Equal(44100, set.SampleRate);
                Assert.Equal("ZG-70", set.pctype);
                Assert.Empty(set.PathGroup);
                Assert.False(File.Exists("config.xml"));
            });
        }

        // With Up held on the game window, UpdateMatrix(t) pitches t * 0.005 radians: 2 radians would
        // pass vertical and are refused, 1 radian is taken. Home held scales the view by 10.
        [Fact]
        public void CameraRefusesToPitchPastVerticalAndZooms()
        {
            Game game = new Game();
            Form window = (Form)Control.FromHandle(game.Window.Handle);
            Camera camera = new Camera((float)Math.PI / 4, 4f / 3, 1, 1000, new Vector3(0, 0, 50), new Vector3(0, 0, -1), Vector3.Up, new Rectangle(0, 0, 800, 600));
            RaiseKey(window, "OnKeyDown", Keys.Up);
            try
            {
                camera.UpdateMatrix(400);
                Assert.Equal(new[] { 0f, -1f }, new[] { camera.mtarget.Y, camera.mtarget.Z });
                camera.UpdateMatrix(200);
                Assert.Equal(-Math.Sin(1), camera.mtarget.Y, 3);
                Assert.Equal(-Math.Cos(1), camera.mtarget.Z, 3);
                RaiseKey(window, "OnKeyUp", Keys.Up);
                Matrix view = camera.View;
                RaiseKey(window, "OnKeyDown", Keys.Home);
                camera.UpdateMatrix(16);
                Assert.Equal(new[] { 10 * view.M22, 10 * view.M43 }, new[] { camera.View.M22, camera.View.M43 });
            }
            finally
            {
                RaiseKey(window, "OnKeyUp", Keys.Up);
                RaiseKey(window, "OnKeyUp", Keys.Home);
                window.Dispose();
            }
        }

        // Row 0 is never shown: 13 rows make 2 pages of 6 (rows 1-6, 7-12), paging down past the end
        // wraps to row 1 and paging up from page 1 wraps to page 2.
        [Fact]
        public void ChoosePagePagesRowsOneOn()
        {
            PageDownUp pager = new PageDownUp { SongTab = Rows(13) };
            Assert.Equal("1 1", Shown(pager, pager.PageDownSongTxt(6)));
            Assert.Equal("2 7", Shown(pager, pager.PageDownSongTxt(6)));
            Assert.Equal(2, pager.Page);
            Assert.Equal("1 1", Shown(pager, pager.PageDownSongTxt(6)));
            Assert.Equal("2 7", Shown(pager, pager.PageUpSongTxt(6)));
            Assert.Equal("1 1", Shown(pager, pager.PageUpSongTxt(6)));
        }

        // Rows that fit on one page show that page again when paging up; a table of row 0 alone has
        // nothing to show.
        [Fact]
        public void ChoosePageOnePageShowsAgain()
        {
            PageDownUp pager = new PageDownUp { SongTab = Rows(5) };
            Assert.Equal("1 1", Shown(pager, pager.PageDownSongTxt(6)));
            string[,] page = pager.PageUpSongTxt(6);
            Assert.Equal("1 1", Shown(pager, page));
            Assert.Equal(new[] { "4", "" }, new[] { page[3, 0], page[4, 0] });
            pager.SongTab = Rows(1);
            Assert.Null(pager.PageDownSongTxt(6));
            Assert.Null(pager.PageUpSongTxt(6));
        }

        // Page 11 as PriviRa shows it: the .lrc files of the recordings folder are listed, and deleting
        // a listed row (its name is shown in a message first) removes that file from the folder.
        [Fact]
        public void RecordingsListListsAndDeletes()
        {
            Terminal.Load(Terminal.Settings());
            string folder = PriviRa.RunPath + StringTable.Get(5992);
            Directory.CreateDirectory(folder);
            foreach (string name in new[] { "a.lrc", "b.lrc", "c.wav" })
            {
                File.WriteAllText(Path.Combine(folder, name), "");
            }
            SongRead songs = PriviRa.SongData;
            songs.LoadLYMP3(PriviRa.RunPath + StringTable.Get(5992)); songs.AllSongRead(11); songs.PageSongDown(true, true);
            string[] listed = Enumerable.Range(0, songs.SongNowShowNum).Select(i => songs.SongNameNow[i, 0]).ToArray();
            Assert.Equal(new[] { "a.lrc", "b.lrc" }, listed.OrderBy(n => n).ToArray());

            Terminal.ClosingModals(() => songs.DeleteLy((songs.Page.NowPage - 1) * 7 + Array.IndexOf(listed, "b.lrc")));
            Assert.False(File.Exists(Path.Combine(folder, "b.lrc")));
            Assert.True(File.Exists(Path.Combine(folder, "a.lrc")));
        }

        private static void InFolder(Action action)
        {
            string before = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "garvevan-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                action();
            }
            finally
            {
                Environment.CurrentDirectory = before;
            }
        }

        // A key event on the game window, as WinForms raises it; the XNA stand-in's Keyboard listens there.
        private static void RaiseKey(Form window, string handler, Keys key)
        {
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { new KeyEventArgs(key) });
        }

        // Rows of the chooser's table: the pager shows columns 1, 2, 6 and 9; column 1 is the row number.
        private static DataTable Rows(int count)
        {
            DataTable table = new DataTable();
            for (int c = 0; c < 10; c++)
            {
                table.Columns.Add();
            }
            for (int r = 0; r < count; r++)
            {
                table.Rows.Add("", r.ToString(), "", "", "", "", "", "", "", "");
            }
            return table;
        }

        // The current page number and the first row shown.
        private static string Shown(PageDownUp pager, string[,] page)
        {
            return pager.NowPage + " " + page[0, 0];
        }
    }
}
