using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using GARVEVAN;
using Xunit;

namespace GARVEVAN.Tests
{
    /// <summary>
    /// The song library through SongRead as PriviRa calls it, over MariaDB. The song pages show
    /// Read()'s column 1 (pinyin) as the title line and the queue plays column 5 (musicname), so
    /// musicname holds each song's file name.
    /// </summary>
    public class SongsTests
    {
        // Ten songs: pinyin, file, singer, type, language, plays, list (1-3 new-song tabs, 4 public).
        private static readonly string[] Songs =
        {
            "YLDBWDX,月亮代表我的心.mp3,邓丽君,0,0,50,1", "TMM,甜蜜蜜.mp3,邓丽君,0,0,80,4", "XCGS,小城故事.mp3,邓丽君,0,0,10,0",
            "QHC,青花瓷.mp3,周杰伦,1,0,90,2", "DX,稻香.mp3,周杰伦,1,0,70,0", "QLX,七里香.mp3,周杰伦,1,0,30,3",
            "QT,晴天.mp3,周杰伦,1,0,60,0", "HD,红豆.mp3,王菲,0,1,40,0", "RYSSDNR,容易受伤的女人.mp3,王菲,0,1,20,4",
            "CQ,传奇.mp3,王菲,0,0,5,1",
        };

        // Twelve singers of one type and sex (ten to a page), one other, three on the combined page.
        private static readonly string[] Singers =
        {
            "邓丽君,DLJ,港台,女,0", "王菲,WF,港台,女,0", "林忆莲,LYL,港台,女,0", "梅艳芳,MYF,港台,女,0", "孙燕姿,SYZ,港台,女,0",
            "蔡依林,CYL,港台,女,0", "张惠妹,ZHM,港台,女,0", "莫文蔚,MWW,港台,女,0", "萧亚轩,XYX,港台,女,0", "梁静茹,LJR,港台,女,0",
            "田馥甄,TFZ,港台,女,0", "那英,NY,港台,女,0", "周杰伦,ZJL,港台,男,0", "刘德华,LDH,港台,男,1", "张学友,ZXY,港台,男,1",
            "郭富城,GFC,港台,男,1",
        };

        // Read() loads the library, the singers of both lists, the films and the public songs, and
        // with savechoosesong "true" rebuilds the queue that the queue saved to songid.txt.
        [Fact]
        public void ReadLoadsTheLibraryAndTheSavedQueue()
        {
            Xmlset set = Terminal.Settings();
            set.savechoosesong = "true";
            SongRead sr = Start(set);
            Assert.Equal(new[] { 10, 13, 3, 3 }, new[] { SongRead.SongTab.Rows.Count, SongRead.SingerTab.Rows.Count, SongRead.KgSingerTab.Rows.Count, sr.movie.Rows.Count });
            Assert.Equal("TMM,RYSSDNR", string.Join(",", SongRead.PubTab.Rows.Cast<DataRow>().Select(r => r[1])));
            sr.AddSong(SongRead.SongTab.Rows[3]);
            sr.AddSong(SongRead.SongTab.Rows[0]);
            SongRead again = new SongRead(Terminal.Connection, 0, 7);
            Assert.True(again.Read());
            Assert.Equal("QHC 青花瓷.mp3,YLDBWDX 月亮代表我的心.mp3", string.Join(",", again.ChooseSongTable.Rows.Cast<DataRow>().Select(r => r[1] + " " + r[5])));
            Assert.Equal(SongRead.SongTab.Rows[3]["Id"].ToString(), again.ChooseSongTable.Rows[0]["Id"]);
        }

        // Each finder as PriviRa's pages call it (choose of AllSongRead, or AllHandSongRead when hand),
        // with filter as the type, language, ranking or new-song tab, the singer or the film type.
        [Theory]
        [InlineData(0, false, "Q", 0, "", "QHC,QLX,QT")]
        [InlineData(0, false, "Q", 3, "", "QHC,QLX")]
        [InlineData(1, false, "", 0, "1", "QHC,DX,QLX,QT")]
        [InlineData(2, false, "", 0, "1", "HD,RYSSDNR")]
        [InlineData(3, false, "", 0, "0", "QHC,TMM,DX,QT,YLDBWDX,QLX,XCGS")]
        [InlineData(4, false, "", 2, "王菲", "HD,CQ")]
        [InlineData(5, false, "", 0, "1", "QHC")]
        [InlineData(10, false, "", 0, "1", "当年情,沧海一声笑")]
        [InlineData(1, true, "香", 0, "", "DX,QLX")]
        [InlineData(3, true, "红", 0, "1", "HD")]
        [InlineData(4, true, "晴", 0, "1", "QT")]
        [InlineData(6, true, "传", 0, "王菲", "CQ")]
        [InlineData(0, false, "ZZZ", 0, "", "")]
        public void FindersPageTheirSongs(int choose, bool hand, string typed, int fontNum, string filter, string shown)
        {
            SongRead sr = Start();
            sr.SingerPinyin = typed;
            sr.FontNum = fontNum;
            sr.SongType = sr.SingerName = filter;
            int.TryParse(filter, out sr.LanType);
            sr.LXType = sr.NewChoose = sr.LanType;
            if (hand)
            {
                sr.AllHandSongRead(choose);
            }
            else
            {
                sr.AllSongRead(choose);
            }
            sr.PageSongDown(true, true);
            Assert.Equal(shown, Shown(sr.SongNameNow));
            Assert.Equal(shown.Split(',').Count(t => t != ""), sr.SongNowShowNum);
        }

        // The singer finders: 0 and 1 (pinyin, handwriting) over the singer pages, 2 and 3 over the
        // combined search page, seven to a page.
        [Theory]
        [InlineData(0, "男", "Z", 0, "周杰伦")]
        [InlineData(0, "女", "", 2, "王菲,那英")]
        [InlineData(1, "女", "王", 0, "王菲")]
        [InlineData(2, "男", "", 0, "刘德华,张学友,郭富城")]
        [InlineData(3, "男", "张", 0, "张学友")]
        public void SingerFindersPageTheirSingers(int choose, string sex, string typed, int fontNum, string shown)
        {
            SongRead sr = Start();
            sr.SinerType = "港台";
            sr.SingerSex = sex;
            sr.SingerPinyin = typed;
            sr.SingerFontNum = fontNum;
            sr.AllSingerRead(choose);
            if (choose < 2)
            {
                sr.PageSingerDown(true, true);
            }
            else
            {
                sr.KgouPageSingerDown(true, true);
            }
            Assert.Equal(shown, Shown(sr.SingerNameNow));
            Assert.Equal(shown.Split(',').Length, sr.SingerNowShowNum);
        }

        // Ten songs at seven a page and twelve singers at ten: down shows the short last page, down
        // again wraps to page 1, up from page 1 wraps to the last page; a single page shows again.
        [Fact]
        public void PagesWrapAtTheLastPage()
        {
            SongRead sr = Start();
            sr.SingerPinyin = "";
            sr.AllSongRead(0);
            sr.PageSongDown(true, true);
            sr.PageSongDown(false, true);
            Assert.Equal("HD,RYSSDNR,CQ", Shown(sr.SongNameNext));
            Assert.Equal(new[] { 3, 2 }, new[] { sr.SongNexyShowNum, sr.Page.NowPage });
            sr.PageSongDown(false, true);
            Assert.Equal("YLDBWDX,TMM,XCGS,QHC,DX,QLX,QT", Shown(sr.SongNameNext));
            sr.PageSongDown(false, false);
            Assert.Equal("HD,RYSSDNR,CQ", Shown(sr.SongNameNext));
            Assert.Equal(2, sr.Page.NowPage);

            sr.SinerType = "港台";
            sr.SingerSex = "女";
            sr.AllSingerRead(0);
            sr.PageSingerDown(true, true);
            Assert.Equal(new[] { 10, 2 }, new[] { sr.SingerNowShowNum, sr.SPage.Page });
            sr.PageSingerDown(false, true);
            Assert.Equal("邓丽君,那英", Shown(sr.SingerNameNow));
            sr.PageSingerDown(false, true);
            sr.PageSingerDown(false, false);
            Assert.Equal("邓丽君,那英", Shown(sr.SingerNameNow));

            sr.SingerSex = "男";
            sr.AllSingerRead(0);
            sr.PageSingerDown(true, true);
            sr.PageSingerDown(false, false);
            Assert.Equal("周杰伦", Shown(sr.SingerNameNow));
            Assert.Equal(1, sr.SPage.NowPage);
        }

        // The private list: a wrong password is refused, the member saves two songs (one twice) from
        // a song page, the list page shows each once, and deleting the first leaves the other.
        [Fact]
        public void PrivateListHoldsTheMembersSongs()
        {
            SongRead sr = Start();
            Assert.False(sr.UpdatePrivate("张三", "999"));
            Assert.True(sr.UpdatePrivate(PriviRa.PrivateName = "张三", PriviRa.PrivatePass = "123"));
            sr.SingerPinyin = "";
            sr.AllSongRead(0);
            sr.InsertPrivateSong(3);
            sr.InsertPrivateSong(1);
            sr.InsertPrivateSong(1);
            sr.UpdatePrivate("张三", "123");
            sr.AllSongRead(12);
            sr.PageSongDown(true, true);
            Assert.Equal("TMM,QHC", Shown(sr.SongNameNow));
            sr.DelPrivate(0);
            Assert.Equal("QHC", Shown(sr.SongNameNow));
        }

        // The queue as the song pages and the queue panel use it: the count and status texts follow
        // it, a row moves up, the saved file follows, the song cut to goes to the sung list.
        [Fact]
        public void QueueAddsMovesAndPlaysOn()
        {
            Xmlset set = Terminal.Settings();
            set.savechoosesong = "true";
            string folder = Path.Combine(Path.GetTempPath(), "garvevan-songs-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(folder);
            File.WriteAllText(folder + "甜蜜蜜.mp3", "0123456789");
            SongRead sr = Start(set, folder);
            sr.SingerPinyin = "";
            sr.AllSongRead(0);
            sr.PageSongDown(true, true);
            sr.AddSong(sr.Page.SongTab.Rows[1]);
            Assert.Equal("1首", PriviRa.ChooseSongCount);
            Assert.Equal("正在唱：  TMM", PriviRa.showtext);
            Assert.True(PriviRa.ShowNextImg);
            PriviRa.ShowChooseSong = 0;
            sr.ChooseRead();
            sr.PageChooseSongDown();
            foreach (int row in new[] { 3, 4, 6 })
            {
                sr.AddSong(sr.Page.SongTab.Rows[row]);
            }
            sr.ChooseEdit(3, 3 - 1 + (sr.ChoosePage.NowPage - 1) * 8, 0);
            Assert.Equal("TMM,QHC,QT,DX", Shown(sr.ChooseSongTxt));
            Assert.Equal(new[] { 4, 1 }, new[] { sr.ChooseNum, sr.ChoosePage.NowPage });
            sr.ChooseEdit(1, -1, 1);
            Assert.Equal("3首", PriviRa.ChooseSongCount);
            Assert.Equal("正在唱：  TMM     下一首：  QT", PriviRa.showtext);
            Assert.Equal("y/甜蜜蜜.mp3;y/晴天.mp3;y/稻香.mp3;", File.ReadAllText(Path.Combine(PriviRa.RunPath, "songid.txt")));
            sr.RunCutSong();
            sr.EndSongRead();
            sr.PageEndSongDown();
            Assert.Equal("TMM", Shown(sr.EndSongTxt));
        }

        // The playing song (row 0) can neither be moved nor deleted; the row after it can be deleted.
        [Fact]
        public void PlayingRowStays()
        {
            SongRead sr = Start();
            PriviRa.ShowChooseSong = 0;
            sr.ChooseRead();
            sr.PageChooseSongDown();
            for (int i = 0; i < 3; i++)
            {
                sr.AddSong(SongRead.SongTab.Rows[i]);
            }
            sr.ChooseEdit(0, 2, 0);
            sr.ChooseEdit(0, -1, 1);
            Assert.Equal("YLDBWDX,TMM,XCGS", Shown(sr.ChooseSongTxt));
            sr.ChooseEdit(1, -1, 1);
            Assert.Equal("YLDBWDX,XCGS", Shown(sr.ChooseSongTxt));
        }

        // With ISRepeat 1 a queued song is refused again; the queue never holds more than 99 songs.
        [Theory]
        [InlineData(1, 10)]
        [InlineData(0, 99)]
        public void QueueRefusesRepeatsAndStopsAt99(int isRepeat, int rows)
        {
            Xmlset set = Terminal.Settings();
            set.ISRepeat = isRepeat;
            SongRead sr = Start(set);
            for (int i = 0; i < 120; i++)
            {
                sr.AddSong(SongRead.SongTab.Rows[i % 10]);
            }
            Assert.Equal(rows, sr.ChooseSongTable.Rows.Count);
        }

        // USB import: a removable volume (a tmpfs mounted under /media, so this needs root, as CI
        // has) is found through the WMI replacement; its song files, in sub-folders too, fill the
        // disk page, and a disk song queues with its full path. Unmounted, the page is empty.
        [Fact]
        public void UsbImportListsTheDisksSongs()
        {
            SongRead sr = Start();
            string disk = "/media/garvevan-" + Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(disk);
            try
            {
                Assert.True(Run("mount", "-t tmpfs -o size=1m garvevan-usb " + disk) == 0, "mounting a tmpfs under /media needs root");
                Directory.CreateDirectory(disk + "/歌");
                File.WriteAllText(disk + "/光辉岁月.MP3", "x");
                File.WriteAllText(disk + "/歌/海阔天空.mp3", "x");
                File.WriteAllText(disk + "/歌/说明.txt", "x");
                sr.ReadDisk("2");
                sr.AllSongRead(14);
                sr.PageSongDown(true, true);
                Assert.Equal("光辉岁月.MP3,海阔天空.mp3", Shown(sr.SongNameNow));
                sr.AddSong(sr.Page.SongTab.Rows[1]);
                Assert.True(File.Exists(sr.ChooseSongTable.Rows[0][5].ToString()));
            }
            finally
            {
                Run("umount", disk);
                Directory.Delete(disk);
            }
            sr.ReadDisk("2");
            sr.AllSongRead(14);
            sr.PageSongDown(true, true);
            Assert.Equal(0, sr.SongNowShowNum);
        }

        internal static int Run(string file, string arguments)
        {
            using (Process p = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false }))
            {
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        /// <summary>Lays the rows and starts the reader as PriviRa does (new SongRead, then Read).</summary>
        private static SongRead Start(Xmlset set = null, string songFolder = null)
        {
            List<string> sql = new List<string>
            {
                "delete from musicinfo", "delete from singer", "delete from songtype", "delete from Filmtype", "delete from kguser",
                "insert into songtype values ('0','QG'),('1','LX')",
                "insert into Filmtype (musicname,singer,FilmType,Filmtypepinyin,path,language,Id) values "
                    + "('当年情','张国荣','1','DNQ','当年情.mp3','0',0),('沧海一声笑','许冠杰','1','CHYSX','沧海一声笑.mp3','0',0),"
                    + "('铁血丹心','罗文','2','TXDX','铁血丹心.mp3','0',0)",
                "insert into kguser (Name,pass,account,songid) values ('张三','123','A1',null)",
            };
            foreach (string s in Singers)
            {
                string[] f = s.Split(',');
                sql.Add(string.Format("insert into singer (Name,PinYin,SingerType,Sex,Setlist) values ('{0}','{1}','{2}','{3}','{4}')", f));
            }
            foreach (string s in Songs)
            {
                string[] f = s.Split(',');
                sql.Add(string.Format("insert into musicinfo (path,pinyin,musicname,singer,songtype,language,LAnguageID,count,SetList) "
                    + "values ('y/{1}','{0}','{1}','{2}','{3}','{4}',{4},{5},'{6}')", f));
            }
            Terminal.Sql(sql.ToArray());
            Terminal.Load(set ?? Terminal.Settings(), songFolder);
            Assert.True(PriviRa.SongData.Read());
            return PriviRa.SongData;
        }

        private static string Shown(string[,] page)
        {
            return page == null ? "" : string.Join(",", Enumerable.Range(0, page.GetLength(0)).Select(i => page[i, 0]).Where(t => t != ""));
        }

        private static string Shown(string[] page)
        {
            return page == null ? "" : string.Join(",", page.Where(t => t != ""));
        }
    }
}
