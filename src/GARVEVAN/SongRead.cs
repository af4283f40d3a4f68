/*
 * Loads songs, singers, films and food menus from the database through the Data object and serves
 * them to the paging objects, which fill fixed-size text arrays (7, 8 or 10 rows) for display.
 * Read must run first, because it fills SongTab and PubTab, which most of the search, paging and
 * playback code reads. The queue (ChooseSongTable) and the played history (EndSongTable) drive the
 * screen: their row events redraw status text and pages, save the queue to songid.txt, and start
 * playback when the first song is queued. NextSong takes the queue head, or a public song when the
 * queue is empty, and opens it through MoviePlayer or SoftDecoderApi depending on PlayMod, with
 * NextLoad guarding against overlapping loads. A separate food order in FoodDXDtable is edited row
 * by row and submitted by QRFood.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Graphics;
using CDUsbDisk;
using Page;
using SingerP;
using SongBase;
using SongFind;
using SoftDecoder;
using PlayerEngine;

namespace GARVEVAN
{
    public class SongRead
    {
        /// <summary>
        /// Every query and command goes through this object. Selectsql is set first, then sqlsatrt
        /// reads and sqladd writes, so the two calls must stay in that order.
        /// </summary>
        private Data sqlread;
        /// <summary>
        /// Full song list from Read. It is static, so every instance shares it; search, public
        /// playlist and saved-queue restore all start from it.
        /// </summary>
        public static DataTable SongTab;
        public static DataTable SingerTab;
        public static DataTable KgSingerTab;
        public static DataTable PrivateTab;
        public static DataTable DiskTab;
        /// <summary>
        /// Songs NextSong falls back to when the queue is empty. Read sets it, and in one mode it
        /// is the same table as SongTab.
        /// </summary>
        public static DataTable PubTab;
        public DataTable singer;
        public DataTable song;
        public DataTable movie;
        public DataTable FoodDXDtable;
        public DataTable CFoodTab;
        public PageDownUp Page;
        public PageDownUp EndSongPage;
        public PageDownUp ChoosePage;
        public SF SongFind;
        public SingerPage SPage;
        public FoodPage.Page FPage;
        public FoodTypePage.Page FTPage;
        /// <summary>
        /// Name arrays for the current and next singer page. NumJS scans them for the first empty
        /// entry to count visible rows.
        /// </summary>
        public string[] SingerNameNow;
        public string[] SingerNameNext;
        /// <summary>
        /// Page texts as returned by the PageDownUp objects. Column 0 is checked for "" to find
        /// where a short last page ends.
        /// </summary>
        public string[,] SongNameNow;
        public string[,] SongNameNext;
        public string[,] ChooseSongTxt;
        public string[,] EndSongTxt;
        public string[,] FoodTxt;
        public string[,] FoodTypeTxt;
        /// <summary>
        /// Visible row counts for the song and singer pages, set by NumSongJS and NumJS.
        /// </summary>
        public int SongNowShowNum;
        public int SongNexyShowNum;
        public int SingerNowShowNum;
        public int SingerNexyShowNum;
        public int FontNum;
        public int SingerFontNum;
        public int LanType;
        public int LXType;
        /// <summary>
        /// Rows visible on the queue page or the played page, whichever count method ran last,
        /// since both write here.
        /// </summary>
        public int ChooseNum;
        public int PlayMod;
        /// <summary>
        /// Handle returned by the last OpenFile call. A negative value or 40 sends NextSong on to
        /// the next song.
        /// </summary>
        public int OpenID;
        public int NewChoose;
        public Thread NextThread;
        public string SingerPinyin;
        public string FilmType;
        public string SongType;
        public string SingerName;
        public string SinerType;
        public string SingerSex;
        public string FoodChooseTypeName;
        public string PlayFileName;
        public DataTable Tab1;
        public DataTable Tab2;
        public DataTable Tab3;
        /// <summary>
        /// Database kind passed with every query. It also selects the query text in the branches
        /// that test it.
        /// </summary>
        private int type;
        /// <summary>
        /// Page the queue view was on when ChooseEdit started. The row events page back to it after
        /// rebinding.
        /// </summary>
        private int chooseStartPage;
        /// <summary>
        /// Next PubTab row in sequential public play. It wraps to 0 after the last row.
        /// </summary>
        private int LastIndex;
        /// <summary>
        /// Consecutive public-song failures. It is reset to 0 only after a song opens, and stops
        /// retrying once it reaches PubTab's row count.
        /// </summary>
        private int errcount;
        public bool handbool;
        public bool singsf;
        /// <summary>
        /// Set true when NextSong takes a song from the queue and false when it falls back to
        /// PubTab. The next NextSong call removes the queue head only while it is true.
        /// </summary>
        public bool isPubSong;
        public bool islopy;
        public bool isstartLY;
        public bool ismute;
        public bool isload;
        public bool next;
        public bool sf;
        public bool readfirst;
        public bool ISBT;
        public DataTable ChooseSongTable;
        public DataTable EndSongTable;
        public DataTable FoodTab;
        public DataTable LyTable;
        public DataTable FoodTypeTab;
        public DataTable COMTab;
        /// <summary>
        /// Folder prefixes tried in order when a song path is not found as given.
        /// </summary>
        private string[] songDirs;
        private DiskFind DiskFi;
        private ArrayList extfiles;
        public string[] Roomstr;
        public DataRow RoomRow;
        /// <summary>
        /// True while NextSong is loading. RunCutSong and NextSong both check it so two loads never
        /// overlap.
        /// </summary>
        public bool NextLoad;

        /// <summary>
        /// connection goes to SongBase.Data; sqlType goes with every query (1 SqlClient, else OLE DB)
        /// and picks Read()'s query. showCount has nowhere to go: page sizes are fixed. PriviRa.Play
        /// must exist (PlayMod is its mode).
        /// </summary>
        public SongRead(string connection, int sqlType, int showCount)
        {
            sqlread = new Data(connection);
            type = sqlType;
            PlayMod = PriviRa.Play.PlayMod;
            Page = new PageDownUp();
            EndSongPage = new PageDownUp();
            ChoosePage = new PageDownUp();
            SongFind = new SF();
            SPage = new SingerPage();
            FPage = new FoodPage.Page();
            FTPage = new FoodTypePage.Page();
            // Queued and played songs: AddSong copies columns 0-9 by position and a restored queue is
            // imported by name, so these are the names of Read()'s song table.
            ChooseSongTable = NewTable("path,pinyin,singer,filmtype,songtype,musicname,language,IsActive,count,Id,PinYin1,SetList,Setlist1,LAnguageID,LanguageID1,lrc,volume,stroke,stroke1,SongTypePinYin,Filmtypepinyin,showname,tone,MusicA,MusicT");
            EndSongTable = ChooseSongTable.Clone();
            // Disk and recording rows as LoadMp3/LoadLYMP3 fill them: 1 file name, 5 full path.
            DiskTab = NewTable("songno,musicname,songtype,singer,language,path,lrc,volume,source,memo");
            LyTable = DiskTab.Clone();
            // The food order: AddFood imports menu rows (ckseradd) by name; readers index 0-3.
            FoodDXDtable = NewTable("foodid,count,fprice,total,ftypeid,foodname");
            // The prefix and the relative name are joined with no separator, so each PathGroup
            // entry needs its own trailing one for a lookup to succeed.
            songDirs = (string[])PriviRa.set.PathGroup.ToArray(typeof(string));
            // Only this extension is collected by LoadMp3. It is compared against the lowercased
            // file extension.
            extfiles = new ArrayList(new string[] { ".mp3" });
            DiskFi = new DiskFind();
            // Three display lines that RoomInformation fills: order login, cut-song login and
            // quota.
            Roomstr = new string[] { "", "", "" };
            // The handlers read ChooseSongTable and EndSongTable directly, so every add, insert or
            // removal redraws the screens without any separate call.
            ChooseSongTable.RowChanged += ChooseSongTable_RowChanged;
            ChooseSongTable.RowDeleted += ChooseSongTable_RowDeleted;
            EndSongTable.RowChanged += EndSongTable_RowChanged;
        }

        /// <summary>
        /// Columns are added by name only, so each one holds strings. That is why readers convert
        /// counts and prices with Convert.
        /// </summary>
        private static DataTable NewTable(string columns)
        {
            DataTable tab = new DataTable();
            foreach (string name in columns.Split(','))
            {
                tab.Columns.Add(name);
            }
            return tab;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal. For example,
        /// O'Neil becomes O''Neil. A null comes back as null, and concatenation turns it into an
        /// empty literal.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public void RunCutSong()
        {
            // In threaded mode the load runs on its own thread. The field is cleared at once, so
            // the running thread is no longer referenced. A load already in progress (NextLoad) is
            // not started twice.
            if (PriviRa.set.ALLRUNSONGTYPE == 1)
            {
                if (!NextLoad)
                {
                    NextThread = new Thread(NextSong);
                    NextThread.Start();
                }
                NextThread = null;
            }
            else
            {
                // In this mode the load runs on the caller's thread, and ZMSHOW below sees the
                // queue after it.
                NextSong();
            }
            // On the threaded path this can run before NextSong has changed the queue, so the line
            // may still show the previous head.
            ZMSHOW();
        }

        public void CFood()
        {
            // The table name carries the room name as a suffix. The column list depends on the
            // database kind, and AllSongRead(18) shows the result.
            if (type == 1)
            {
                sqlread.Selectsql = "select username,songtitle,fook,foodid from ckseraprec" + PriviRa.RoomName + " group by fook,username,foodid";
                CFoodTab = sqlread.sqlsatrt("C2", type);

            }
            else
            {
                sqlread.Selectsql = "select user,song,fook from Craprec" + PriviRa.RoomName + " group by fook,user";
                CFoodTab = sqlread.sqlsatrt("C3", type);
            }
        }

        public void RedFood(DataRow ft)
        {
            // Finds the order line for this menu row by foodid (column 0). Nothing changes when
            // the item is not in the order.
            DataRow[] drs = FoodDXDtable.Select("foodid='" + SqlText(Convert.ToString(ft[0])) + "'");
            if (drs.Length == 0)
            {
                return;
            }

            int count = Convert.ToInt16(drs[0][1]);
            // The count never drops below 1 here; DelFood removes a line completely. For example,
            // count 3 at price 12.5 becomes 2 with total "25".
            if (count <= 1)
            {
                return;
            }
            count = count - 1;
            drs[0][1] = count.ToString();
            drs[0][3] = Convert.ToString(count * Convert.ToDouble(drs[0][2]));
            ft[1] = count.ToString();
            ft[3] = drs[0][3];
            // FoodTxt must already hold the page shown (FoodPageDownORUp), and ChooseIndex must
            // point into it.
            FoodTxt[PriviRa.food.ChooseIndex, 1] = count.ToString();
            FoodTxt[PriviRa.food.ChooseIndex, 3] = drs[0][3].ToString();
        }

        public void DelFood(DataRow ft)
        {
            DataRow[] drs = FoodDXDtable.Select("foodid='" + SqlText(Convert.ToString(ft[0])) + "'");
            if (drs.Length == 0)
            {
                return;
            }
            // After removal, when the order itself is on screen (FoodShowIndex 1), the page is
            // rebound and paged forward again until it reaches the page that was shown. The loop
            // stops early at the last page, SPage - 1.
            FoodDXDtable.Rows.Remove(drs[0]);
            int fpage = FPage.NowPage;
            if (PriviRa.food.FoodShowIndex == 1)
            {
                AllSongRead(17);
                for (int i = 0; i < fpage; i++)
                {
                    FoodPageDownORUp(true);
                    if (i >= FPage.SPage - 1)
                    {
                        return;
                    }
                }
            }
            else
            {
                PriviRa.food.ChooseFoodColorSet();
            }
            // In the menu view the removed item's count and total are blanked, both in the page
            // text and in the menu row.
            if (PriviRa.food.FoodShowIndex == 0)
            {
                FoodTxt[PriviRa.food.ChooseIndex, 1] = "";
                FoodTxt[PriviRa.food.ChooseIndex, 3] = "";
                ft[1] = DBNull.Value;
                ft[3] = DBNull.Value;
            }


        }

        public string JSLogin(string name,string pass)
        {
            // Returns the account of the first matching user, or "" when no row matches.
            sqlread.Selectsql = "select account from kguser where Name='" + SqlText(name) + "' and pass='" + SqlText(pass) + "'";
            DataTable tab=sqlread.sqlsatrt("b", type);
            if (tab.Rows.Count > 0)
            {
                return tab.Rows[0][0].ToString();
            }
            return "";
        }

        public string FoodMXTxt(string name)
        {
            string items = "";
            // Builds one "fook * ftype;" entry per menu row for the user. The result is "" when
            // there are none.
            sqlread.Selectsql = "select fook,ftype from ckseradd where username='" + SqlText(name) + "'";
            DataTable tab = sqlread.sqlsatrt("b", type);
            foreach (DataRow dr in tab.Rows)
            {
                items += dr[0].ToString() + " * " + dr[1].ToString() + ";";
            }
            return items;
        }
        public void AddFood(DataRow ft)
        {
            DataRow[] drs = FoodDXDtable.Select("foodid='" + SqlText(Convert.ToString(ft[0])) + "'");
            int count = 1;
            string pric;
            // First order of an item: count 1 and total equal to the price are written into the
            // menu row before ImportRow, so the imported order line carries them. ImportRow
            // matches columns by name.
            if (drs.Length == 0)
            {
                ft[1] = count.ToString();
                ft[3] = ft[2];
                FoodDXDtable.ImportRow(ft);
                pric = ft[2].ToString();
            }
            else
            {
                // Repeat order: for example, count 2 at price 8 becomes 3 with total "24". The
                // menu row receives the same figures.
                count = Convert.ToInt16(drs[0][1]) + 1;
                drs[0][1] = count.ToString();
                drs[0][3]=Convert.ToString(count * Convert.ToDouble(drs[0][2]));
                pric = drs[0][3].ToString();
                ft[1] = count.ToString();
                ft[3] = pric;

            }
            int index=PriviRa.food.ChooseIndex;
            FoodTxt[index, 1] = count.ToString();
            FoodTxt[index, 3] = pric;

            // In the menu view, items that have been ordered are drawn in red.
            if (PriviRa.food.FoodShowIndex == 0)
            {
                PriviRa.food.FontColor[index] = Color.Red;
            }
        }

        void EndSongTable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // When the played list is on screen (ShowChooseSong 1), it is rebound and reset to its
            // first page after each change.
            if (PriviRa.ShowChooseSong == 1)
            {
                EndSongRead();
                PageEndSongDown();
            }

            // This runs only when the history reaches exactly 10 rows. It then runs the LoadSN and
            // Dongle checks, the serial comparison unless isgg is "2" and the network check only
            // when isgg is "0". Each failing check calls ExitPlay.
            if (EndSongTable.Rows.Count == 10)
            {
                if (!PriviRa.LoadSN.ISHF())
                {
                    PriviRa.Play.ExitPlay();
                }
          
                if (PriviRa.set.isgg != "2")
                {
                    string sn = PriviRa.Dongle.GetSN();
                    if (PriviRa.LoadSN.ReadSerialNumber() != sn)
                    {
                        PriviRa.Play.ExitPlay();
                        return;
                    }
                }
                if (PriviRa.set.isgg == "0")
                {
                    if (!PriviRa.LoadSN.ISNET())
                    {
                        PriviRa.Play.ExitPlay();
                    }
                }
            }
        }

        public void Singerclickadd(string name)
        {
            try
            {
                // Reads the singer's click counter (empty counts as 0), adds 1, and writes it back
                // together with type=1. A missing singer row throws at Rows[0], and the catch
                // leaves the data unchanged.
                sqlread.Selectsql = "select time from musicsingerinfo where Name='" + SqlText(name) + "'";
                string timeText = sqlread.sqlsatrt("b", type).Rows[0]["time"].ToString();
                int count;
                if (timeText == "")
                {
                    count = 0;
                }
                else
                {
                    count = Convert.ToInt32(sqlread.sqlsatrt("b", type).Rows[0]["time"]);
                }
                count += 1;
                sqlread.Selectsql = "update musicsingerinfo set time=" + count + ",type=1 where Name='" + SqlText(name) + "'";
                sqlread.sqladd(type);
            }
            catch { }
        }

        public void ReadDisk(string TypeDisk)
        {
            // The literal drive kind selects the code "07"; any other kind gets "04". The code is
            // stored in column 2 of each file row.
            ArrayList diskComName = DiskFi.FinaUsb(TypeDisk);
            string type;
            if (TypeDisk == "U盘")
            {
                type = "07";
            }
            else
            {
                type = "04";
            }
            // The list is cleared first, so it holds only files from the roots found in this scan.
            DiskTab.Clear();
            foreach (string path in diskComName)
            {
                LoadMp3(path, type);
            }
        }
        private string CreateOrderNo()
        {
            // The order number is built from one fixed settings row: its type column as a prefix
            // and bak1 as a running counter. For example, prefix "A" with bak1 41 gives "A00042",
            // and bak1 is written back as 00042.
            sqlread.Selectsql = "select type,bak1,bak7 from musicsingerinfo where Name='dorrovo'";
            DataTable tab = sqlread.sqlsatrt("b", type);
            int count = Convert.ToInt32(tab.Rows[0]["bak1"]) + 1;
            // PadLeft never truncates, so once the counter passes 99999 the numeric part grows to
            // six digits.
            string orderNo = tab.Rows[0]["type"].ToString() + count.ToString().PadLeft(5, '0');
            sqlread.Selectsql = "update musicsingerinfo set bak1=" + count.ToString().PadLeft(5, '0') + " where Name='dorrovo'";
            sqlread.sqladd(type);
            return orderNo;
        }
        private int GetFoodTime(string foodId)
        {
            try
            {
                sqlread.Selectsql = "select fooktime from ckseradd where Fookid='" + SqlText(foodId) + "'";
                // Any failure, including a missing row, an empty value or a value outside Int16,
                // gives 0.
                return Convert.ToInt16(sqlread.sqlsatrt("b", type).Rows[0]["fooktime"]);
            }
            catch { return 0; }
        }
        public void RoomInformation()
        {
            sqlread.Selectsql = "select name1,pass1,name2,pass2,rest1,rest2,integral from roominfo where roomid='" + SqlText(PriviRa.RoomName) + "'";
            DataTable tab = sqlread.sqlsatrt("b", type);
            // When no room row matches, Roomstr keeps its previous text.
            if (tab.Rows.Count > 0)
            {
                DataRow row = tab.Rows[0];
                Roomstr[0] ="点歌用户名:" + row["name1"].ToString() + "  点歌密码:" + row["pass1"].ToString();
                string cutPass;
                double usedQuota;
                // For the fixed shared account name, the cut-song password shows a fixed label and
                // the used quota is rest1 + rest2 (for example, 30 + 20 gives 50). Otherwise it
                // shows pass2 and rest1 alone.
                if (row["name2"].ToString() == "dorrovo")
                {
                    cutPass = "通用";
                    usedQuota = Convert.ToDouble(row["rest1"]) + Convert.ToDouble(row["rest2"]);

                }
                else
                {
                    cutPass = row["pass2"].ToString();
                    usedQuota = Convert.ToDouble(row["rest1"]);
                }
                Roomstr[1] = "砍歌用户名:"+row["name2"].ToString() + "  砍歌密码:" + cutPass;
                double remainingQuota = Convert.ToDouble(row["integral"]);
                Roomstr[2] = "使用额度:" + usedQuota.ToString() + "   剩余额度:" + remainingQuota.ToString();
            }
        }
        public void SetHelp()
        {
            // The INSERT ... SELECT has no filter, so one record with count 1 and a fixed user
            // text is written per row of ckseradd. The table and columns depend on the database
            // kind.
            if (type == 1)
            {
                sqlread.Selectsql = "insert into ckseraprec(foodid,foodtypeid,fook,price,username,datetime,userip,info,roomid,count) select Fookid,ftype,fook,fprice,'帮助服务"
                     + "', now(),'" + SqlText(PriviRa.LOCALIP) + "',info,roomid,1 from ckseradd";
            }
            else
            {
                sqlread.Selectsql = "insert into Craprec(ftype,fbname,fsname,fook,fprice,num,dis,user,datetime,userip,info,04ck01,04ck02,04ck03,04ck04,04ck05,04ck06,04ck07,04ck08,04ck09,04ck10)  select ftype,fbname,fsname,fook,fprice,'1','1','帮助',now(),'" + SqlText(PriviRa.LOCALIP) + "',info,'x','x','x','x','x','x','x','x','x','x' from ckseradd";
            }
            sqlread.sqladd(type);
        }

        public bool RoomState()
        {
            try
            {
                // On a match the row is kept in RoomRow for PDRoomUserd. When there is no match or
                // the query fails, the method returns false and RoomRow stays as it was.
                sqlread.Selectsql = "select * from roominfo where roomip='" + SqlText(PriviRa.LOCALIP) + "'";
                DataTable tab = sqlread.sqlsatrt("b", type);
                if (tab.Rows.Count > 0)
                {
                    RoomRow = tab.Rows[0];
                    return true;
                }
                return false;
            }
            catch { return false; }
        }

        public bool PDRoomUserd()
        {
            // RoomRow must have been set by a successful RoomState call. Any of the four listed
            // states returns true.
            string state = RoomRow["state"].ToString();
            if (state == "小额度欠费" || state == "小额度过期" || state == "大额度欠费" || state == "大额度过期")
            {
                return true;
            }
            return false;
        }

        public void QRFood(string user)
        {
            // The order is submitted only when a room row is found for this machine. Otherwise
            // FoodDXDtable is kept unchanged.
            if (RoomState())
            {
              
                // One order number is shared by every line of this submission.
                string SongID = CreateOrderNo();
                foreach (DataRow dr in FoodDXDtable.Rows)
                {
                    // DateTime.Now goes in as text in the current culture's format. Nothing here
                    // catches a failing insert, so the order is not cleared in that case.
                    sqlread.Selectsql = "insert into ckseraprec(foodid,foodtypeid,fook,roomid,datetime,username,SongID,count) values('" + SqlText(dr["foodid"].ToString()) + "','" + SqlText(dr["ftypeid"].ToString()) + "','" + SqlText(dr["foodname"].ToString()) + "','" + SqlText(PriviRa.RoomName) + "','" + DateTime.Now + "','" + SqlText(user) + "','" + SqlText(SongID) + "'," + Convert.ToInt16(dr["count"]) + ")";
                    sqlread.sqladd(type);

                }
                // The order is cleared only after every line has been inserted.
                FoodDXDtable.Clear();
            }
        }

        /// <summary>
        /// 原唱
        /// </summary>
        /// <param name="volue"></param>
        public void YSong(int volue)
        {
            try
            {
                // The index refers to the table currently bound to Page. FindSongPath may return
                // null, and PlayYL receives that value. Errors are swallowed.
                DataRow row = Page.SongTab.Rows[volue];
                PriviRa.Play.PlayYL(FindSongPath(row["path"].ToString()));
            }
            catch { }
        }
        private string FindSongPath(string name)
        {
            // The name is tried as given first, then with each prefix in order, and the first
            // existing file wins. For example, with prefixes P1 and P2, "a.mpg" is tried as
            // "a.mpg", then P1 + "a.mpg", then P2 + "a.mpg". The method returns null when none of
            // them exists.
            if (File.Exists(name))
            {
                return name;
            }
            for (int i = 0; i < songDirs.Length; i++)
            {
                if (File.Exists(songDirs[i] + name))
                {
                    return songDirs[i] + name;
                }
            }
            return null;
        }

        private void LoadMp3(string strPath, string type)
        {
            DirectoryInfo di = new DirectoryInfo(strPath);
            // Read-only folders are skipped except for a drive root (no parent), so a root marked
            // read-only is still scanned.
            if (di.Parent != null)
            {
                if (di.Attributes.ToString().IndexOf("ReadOnly") > -1)
                {
                    return;
                }
            }
            FileInfo[] fi;
            try
            {
                // A folder whose files cannot be listed is skipped quietly.
                fi = di.GetFiles();
            }
            catch
            {
                return;
            }
            for (int j = 0; j < fi.Length; j++)
            {
                string myname = fi[j].Name;
                int myindex = myname.LastIndexOf('.');
                if (myindex >= 0)
                {
                    string style = myname.Substring(myindex, myname.Length - myindex);
                    foreach (string extfile in extfiles)
                    {
                        // The extension is lowercased before comparison, so "SONG.MP3" matches
                        // ".mp3".
                        if (extfile == style.ToLower())
                        {
                            // Only the file name (1), drive-kind code (2) and full path (5) come
                            // from the file. The other columns are fixed placeholder texts.
                            DataRow ad = DiskTab.NewRow();
                            ad[0] = "暂无";
                            ad[1] = myname;
                            ad[2] = type;
                            ad[3] = "暂无";
                            ad[4] = "暂无";
                            ad[5] = fi[j].DirectoryName + "\\" + myname;
                            ad[6] = "0";
                            ad[7] = "x";
                            ad[8] = "芒果盒子";
                            ad[9] = "";
                            DiskTab.Rows.Add(ad);
                        }
                    }
                }
            }
            // Subfolders are walked recursively with the same drive-kind code.
            DirectoryInfo[] dis = di.GetDirectories();
            for (int j = 0; j < dis.Length; j++)
            {
                LoadMp3(dis[j].FullName, type);
            }
        }

        public void LoadLYMP3(string path)
        {
            // Cleared before the checks, so a skipped or unreadable folder leaves the list empty.
            LyTable.Clear();
            DirectoryInfo di = new DirectoryInfo(path);
            if (di.Parent != null)
            {
                if (di.Attributes.ToString().IndexOf("ReadOnly") > -1)
                {
                    return;
                }
            }
            FileInfo[] fi;
            try
            {
                fi = di.GetFiles();
            }
            catch
            {
                return;
            }
            for (int j = 0; j < fi.Length; j++)
            {
                string myname = fi[j].Name;
                int myindex = myname.LastIndexOf('.');
                if (myindex >= 0)
                {
                    string style = myname.Substring(myindex, myname.Length - myindex);
                    // Only files directly in this folder are listed, with no recursion. The
                    // comparison is case-sensitive, so ".LRC" is not matched.
                    if (style == ".lrc")
                    {
                        DataRow ad = LyTable.NewRow();
                        ad[0] = "暂无";
                        ad[1] = myname;
                        ad[2] = "暂无";
                        ad[3] = "暂无";
                        ad[4] = "暂无";
                        ad[5] = fi[j].DirectoryName + @"\" + myname;
                        ad[6] = "0";
                        ad[7] = "x";
                        ad[8] = "芒果盒子";
                        ad[9] = "";
                        LyTable.Rows.Add(ad);
                    }
                }

            }

        }

        public void RoomCls()
        {
            // The table and the column compared with LOCALIP depend on the database kind. Kind 0
            // deletes from ckserer by roomid; any other kind deletes from Craprec by userip.
            if (type == 0)
            {
                sqlread.Selectsql = "delete from ckserer where roomid='" + SqlText(PriviRa.LOCALIP) + "'";
            }
            else
            {
                sqlread.Selectsql = "delete from Craprec where userip='" + SqlText(PriviRa.LOCALIP) + "'";
            }
            sqlread.sqladd(type);
        }

        private void AddSongCount(string id)
        {
            try
            {
                // int.Parse throws on an empty or non-numeric id. The catch then leaves the play
                // count unchanged.
                sqlread.Selectsql = "select count from musicinfo where Id=" + int.Parse(id);
                string countText = sqlread.sqlsatrt("b", type).Rows[0]["count"].ToString();
                int count;
                if (countText == "")
                {
                    count = 0;
                }
                else
                {
                    count = Convert.ToInt32(sqlread.sqlsatrt("b", type).Rows[0]["count"]);
                }
                count += 1;
                sqlread.Selectsql = "update musicinfo set count=" + count + " where Id=" + int.Parse(id);
                sqlread.sqladd(type);
            }
            catch { }
        }

        void ChooseSongTable_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            // The "首" suffix follows the count, for example "3首".
            PriviRa.ChooseSongCount = ChooseSongTable.Rows.Count.ToString() + "首";
            UpdateShowText();
            ZMSHOW();
            // When the queue view is on screen (ShowChooseSong 0), it is rebound and paged forward
            // to chooseStartPage. A return from this loop skips the save and the Android update
            // below.
            if (PriviRa.ShowChooseSong == 0)
            {
                ChooseRead();

                if (chooseStartPage == 0)
                {
                    chooseStartPage = 1;
                }
                for (int i = 0; i < chooseStartPage; i++)
                {
                    PageChooseSongDown();
                    if (i > ChoosePage.Page)
                    {
                        return;
                    }
                }
            }
            if (PriviRa.set.savechoosesong == "true")
            {
                try
                {
                    // Rewritten after every removal, down to one song or none, so a removed song
                    // does not come back at the next start.
                    StreamWriter sw = new StreamWriter(PriviRa.RunPath + "\\songid.txt");
                    foreach (DataRow dr in ChooseSongTable.Rows)
                    {
                        // Column 0 of each queued row is written in order as one ";"-separated
                        // line. Read splits this line again at start-up.
                        sw.Write(dr[0].ToString() + ";");
                    }
                    sw.Close();
                }
                catch { }
            }
            // IsupdateSongList false suppresses only one notification, because it is set back to
            // true right after.
            if (PriviRa.IsupdateSongList && PriviRa.set.UseAndroid == "true")
            {
                PriviRa.android.sendChooseSongInformation();
            }
            PriviRa.IsupdateSongList = true;
        }
        public void ChooseEdit(int Fromindex,int targetIndex,int mode)
        {
            try
            {
                // Remembers the current page so the row events triggered below can return to it.
                chooseStartPage = ChoosePage.NowPage;
                if (mode == 0)
                {
                    // Moves need more than two rows, and rows 0 and 1 (playing and next) cannot be
                    // moved. Only columns 0-9 are copied into the new row, and the removed values
                    // must be copied before RemoveAt.
                    if (ChooseSongTable.Rows.Count > 2)
                    {
                        if (Fromindex > 1)
                        {
                            DataRow nextdr = ChooseSongTable.NewRow();
                            DataRow lastdr = ChooseSongTable.Rows[Fromindex];
                            nextdr[0] = lastdr[0].ToString();
                            nextdr[1] = lastdr[1].ToString();
                            nextdr[2] = lastdr[2].ToString();
                            nextdr[3] = lastdr[3].ToString();
                            nextdr[4] = lastdr[4].ToString();
                            nextdr[5] = lastdr[5].ToString();
                            nextdr[6] = lastdr[6].ToString();
                            nextdr[7] = lastdr[7].ToString();
                            nextdr[8] = lastdr[8].ToString();
                            nextdr[9] = lastdr[9].ToString();
                            // RemoveAt raises RowDeleted and InsertAt raises RowChanged, so the
                            // screen redraws twice for one move.
                            ChooseSongTable.Rows.RemoveAt(Fromindex);
                            ChooseSongTable.Rows.InsertAt(nextdr, targetIndex);

                        }
                    }
                }
                else if (mode == 1)
                {
                    // Any row except 0, the song playing, can be removed. A bad index throws, and
                    // the catch ignores it.
                    if (Fromindex > 0)
                    {
                        ChooseSongTable.Rows.RemoveAt(Fromindex);
                    }
                }
            }
            catch { }
        }
        private void UpdateShowText()
        {
            // SysLanguage only changes the empty-list text. The one-row and two-row lines are the
            // same in both branches and show column 1 of the first and second rows.
            if (PriviRa.set.SysLanguage == 0)
            {
                if (ChooseSongTable.Rows.Count == 0)
                {
                    PriviRa.showtext = "已点列表为空。";
                    return;
                }
                if (ChooseSongTable.Rows.Count == 1)
                {
                    PriviRa.showtext = "正在唱：  " + ChooseSongTable.Rows[0][1].ToString();
                    return;
                }
                PriviRa.showtext = "正在唱：  " + ChooseSongTable.Rows[0][1].ToString() + "     下一首：  " + ChooseSongTable.Rows[1][1].ToString();
                return;
            }
            if (ChooseSongTable.Rows.Count == 0)
            {
                PriviRa.showtext = "The song list is empty.";
                return;
            }
            if (ChooseSongTable.Rows.Count == 1)
            {
                PriviRa.showtext = "正在唱：  " + ChooseSongTable.Rows[0][1].ToString();
                return;
            }
            PriviRa.showtext = "正在唱：  " + ChooseSongTable.Rows[0][1].ToString() + "     下一首：  " + ChooseSongTable.Rows[1][1].ToString();
        }
        public void InsertPrivateSong(int index)
        {
            DataRow row = Page.SongTab.Rows[index];
            // Inserts the song for the private user only when the same user, password and songid
            // are not already stored.
            sqlread.Selectsql = "select * from kgprivatesong where username='" + SqlText(PriviRa.PrivateName) + "' and pass='" + SqlText(PriviRa.PrivatePass) + "' and songid='" + SqlText(row["Id"].ToString()) + "'";
            if (sqlread.sqlsatrt("b", type).Rows.Count <= 0)
            {
                sqlread.Selectsql = "insert into kgprivatesong(username,pass,songid) values('" + SqlText(PriviRa.PrivateName) + "','" + SqlText(PriviRa.PrivatePass) + "','" + SqlText(row["Id"].ToString()) + "')";
                sqlread.sqladd(type);
            }
        }

        public void ClearPrivate()
        {
            sqlread.Selectsql = "delete from kgprivatesong where username='" + SqlText(PriviRa.PrivateName) + "' and pass='" + SqlText(PriviRa.PrivatePass) + "'";
            sqlread.sqladd(type);
        }

        public void DeleteLy(int rowindex)
        {
            try
            {
                // Shows the file name (column 1) in a dialog, then deletes the file at the full
                // path (column 5). The LyTable row itself stays until LoadLYMP3 runs again. Errors
                // are ignored.
                string path = LyTable.Rows[rowindex][1].ToString();
                MessageBox.Show(path);
                // The full path LoadLYMP3 listed: the recordings folder, not RunPath itself.
                File.Delete(LyTable.Rows[rowindex][5].ToString());
            }
            catch { }
        }

        public void DelPrivate(int dex)
        {
            try
            {
                sqlread.Selectsql = "delete from kgprivatesong where songid='" + SqlText(this.Page.SongTab.Rows[dex]["Id"].ToString()) + "' and username='" + SqlText(PriviRa.PrivateName) + "' and pass='" + SqlText(PriviRa.PrivatePass) + "'";
                sqlread.sqladd(type);
                // Reloads PrivateTab so the rebound page no longer shows the removed song, then
                // pages forward to the page that was open, starting from at least 1.
                UpdatePrivate(PriviRa.PrivateName, PriviRa.PrivatePass);
                int pgecount = this.Page.NowPage;
                if (pgecount == 0)
                {
                    pgecount = 1;
                }
                AllSongRead(12);
                for (int i = 0; i < pgecount; i++)
                {
                    PageSongDown(true, true);
                    if (i > this.Page.Page)
                    {
                        return;
                    }
                }
            }
            catch { }
        }

        public void ZMSHOW()
        {
            try
            {
                string str;
                // One row shows the song and an invitation to add more, zero rows a welcome, and
                // two or more rows now and next. The last case uses the same text in both
                // languages.
                if (ChooseSongTable.Rows.Count == 1)
                {
                    if (PriviRa.set.SysLanguage == 0)
                    {
                        str = "正在唱：" + ChooseSongTable.Rows[0][1].ToString() + "    请点歌伴唱";
                    }
                    else
                    {
                        str = "Now：" + ChooseSongTable.Rows[0][1].ToString() + "    order more";
                    }
                }
                else if (ChooseSongTable.Rows.Count == 0)
                {
                    if (PriviRa.set.SysLanguage == 0)
                    {
                        str = "欢迎光临 祝您愉快！";
                    }
                    else
                    {
                        str = "Welcome to ！";
                    }
                }
                else
                {
                    str = "正在唱：" + ChooseSongTable.Rows[0][1].ToString() + "   下一首：" + ChooseSongTable.Rows[1][1].ToString();
                }
                // The OSD label takes priority. Without it, the text is stored for the player only
                // in PlayMod 1 with OsdSetting "1"; otherwise it is dropped.
                if (PriviRa.OSD != null)
                {
                    PriviRa.OSD.label2.Text = str;
                }
                else if (PlayMod == 1)
                {
                    if (PriviRa.set.OsdSetting == "1")
                    {
                        PriviRa.ShowNextName = str;
                    }
                }
            }
            catch
            {
            }
        }
        void ChooseSongTable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            PriviRa.ChooseSongCount = ChooseSongTable.Rows.Count.ToString() + "首";
            UpdateShowText();
            ZMSHOW();
            if (PriviRa.ShowChooseSong == 0)
            {
                ChooseRead();

                if (chooseStartPage == 0)
                {
                    chooseStartPage = 1;
                }
                for (int i = 0; i < chooseStartPage; i++)
                {
                    PageChooseSongDown();
                    if (i > ChoosePage.Page)
                    {
                        return;
                    }
                }
            }
            // One row while isPubSong is false means the first queued song arrived while a public
            // song or nothing was playing. It is started at once in full screen, or flagged
            // through ShowNextImg otherwise.
            if (!isPubSong && ChooseSongTable.Rows.Count == 1)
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

            if (PriviRa.set.savechoosesong == "true")
            {
                try
                {
                    // Unlike the delete handler, the file is written only when more than one song
                    // is queued. With a single song, the previous file is left as it was.
                    if (ChooseSongTable.Rows.Count > 1)
                    {
                        StreamWriter sw = new StreamWriter(PriviRa.RunPath + "\\songid.txt");
                        foreach (DataRow dr in ChooseSongTable.Rows)
                        {
                            sw.Write(dr[0].ToString() + ";");
                        }
                        sw.Close();
                    }
                }
                catch { }
            }
            if (PriviRa.IsupdateSongList && PriviRa.set.UseAndroid == "true")
            {
                PriviRa.android.sendChooseSongInformation();
            }
            PriviRa.IsupdateSongList = true;
        }
        private int RandomIndex(int count)
        {
            // Returns an index from 0 to count - 1. The count must be positive, as NextSong
            // ensures by checking PubTab first.
            return new Random().Next(count);
        }
        public void AddSong(DataRow row)
        {
            // The queue holds at most 99 songs, and more are dropped silently.
            if (ChooseSongTable.Rows.Count >= 99)
            {
                return;
            }
            try
            {
                // With ISRepeat 1, a row whose columns 0 and 1 both match a queued row is
                // rejected.
                if (PriviRa.set.ISRepeat == 1 && ChooseSongTable.Rows.Count > 0)
                {
                    foreach (DataRow dr in ChooseSongTable.Rows)
                    {
                        if (dr[0].ToString() == row[0].ToString() && dr[1].ToString() == row[1].ToString())
                        {
                            return;
                        }
                    }
                }
                DataRow nextdr = ChooseSongTable.NewRow();
                // Columns are copied by position, so the source must use Read's column order.
                // Columns 10 and above stay empty.
                nextdr[0] = row[0];
                nextdr[1] = row[1];
                nextdr[2] = row[2];
                nextdr[3] = row[3];
                nextdr[4] = row[4];
                nextdr[5] = row[5];
                nextdr[6] = row[6];
                nextdr[7] = row[7];
                nextdr[8] = row[8];
                nextdr[9] = row[9];
                ChooseSongTable.Rows.Add(nextdr);
            }
            catch { }
        }

        public void NewSongRead()
        {
            // Copy gives each of the three results its own rows, independent of the table SongFind
            // returns.
            Tab1 = SongFind.LxSong(SongTab, 0).Copy();
            Tab2 = SongFind.LxSong(SongTab, 1).Copy();
            Tab3 = SongFind.LxSong(SongTab, 2).Copy();

        }
        public void AllSingerRead(int choose)
        {
            // Choices 0 and 1 search the singers from Setlist 0, choices 2 and 3 those from
            // Setlist 1. Even choices use Singer and odd ones HandSinger. Any other value leaves
            // SPage unchanged.
            if (choose == 0)
            {
                SPage.SongTab = SongFind.Singer(SingerTab, SinerType, SingerSex, SingerPinyin, SingerFontNum);

            }
            else if (choose == 1)
            {
                SPage.SongTab = SongFind.HandSinger(SingerTab, SinerType, SingerSex, SingerPinyin, SingerFontNum);
            }
            else if (choose == 2)
            {
                SPage.SongTab = SongFind.Singer(KgSingerTab, SinerType, SingerSex, SingerPinyin, SingerFontNum);
            }
            else if (choose == 3)
            {
                SPage.SongTab = SongFind.HandSinger(KgSingerTab, SinerType, SingerSex, SingerPinyin, SingerFontNum);
            }
        }
        private string LoadSongPath(string path,bool islp,int yscl,int bscl, int DetaY, int DetaB)
        {
            // The volume and track values are stored and applied before the path is checked, so
            // they change even when the file is not found.
            PriviRa.SongState.FirstYVol = DetaY;
            PriviRa.SongState.FirstBVol = DetaB;
            PriviRa.SongState.BC = bscl;
            PriviRa.SongState.YC = yscl;
            PriviRa.SongState.VolSet();
            // The same order as FindSongPath: the path as given, then each prefix, otherwise null.
            if (File.Exists(path))
            {
                return path;
            }
            for (int i = 0; i < songDirs.Length; i++)
            {
                if (File.Exists(songDirs[i] + path))
                {
                    return songDirs[i] + path;
                }
            }
            return null;
        }
        private int ToIntOrDefault(string value, int defaultValue)
        {
            // "" and any text Convert.ToInt32 rejects both give the default. For example, "abc"
            // with default 50 returns 50.
            if (value == "")
            {
                return defaultValue;
            }
            try
            {
                return Convert.ToInt32(value);
            }
            catch
            {
                return defaultValue;
            }

        }
        private void PrepareLyric(string sname)
        {
        }

        public void NextSong()
        {
            string songid = "";
            try
            {
                // Re-entry guard. A call made while a load is running returns at once.
                if (NextLoad)
                {
                    return;
                }
                NextLoad = true;
                // In mode "2" the movie player is stopped before anything else is opened.
                if (PriviRa.set.mode == "2")
                {
                    MoviePlayer.Stop();
                }
                // isPubSong true means row 0 is the queued song that just played. It is removed
                // here, which fires RowDeleted.
                if (ChooseSongTable.Rows.Count >= 1 && isPubSong)
                {
                    ChooseSongTable.Rows.RemoveAt(0);
                }
                if (ChooseSongTable.Rows.Count == 0)
                {
                    isPubSong = false;

                    // When the queue and the public list are both empty, loading ends without a
                    // song.
                    if (PubTab.Rows.Count == 0)
                    {
                        NextLoad = false;
                        PriviRa.ShowNextImg = false;
                        return;
                    }
                    DataRow row = null;
                    if (PriviRa.set.PubPalyMode == 1)
                    {
                        row = PubTab.Rows[RandomIndex(PubTab.Rows.Count)];
                    }
                    else if (PriviRa.set.PubPalyMode == 0)
                    {
                        // Sequential mode: with 3 rows and LastIndex 2, row 2 plays and LastIndex
                        // wraps to 0.
                        row = PubTab.Rows[LastIndex];
                        LastIndex++;
                        if (LastIndex > PubTab.Rows.Count - 1)
                        {
                            LastIndex = 0;
                        }
                    }

                    // The path comes from column 5. The mixing values come from columns 16
                    // (default 0), 19 (default 1), 15 and 21 (default 50 each). For example, an
                    // empty column 16 gives YC 0.
                    string path = LoadSongPath(row[5].ToString(), false, ToIntOrDefault(row[16].ToString(), 0), ToIntOrDefault(row[19].ToString(), 1), ToIntOrDefault(row[15].ToString(), 50), ToIntOrDefault(row[21].ToString(), 50));
                    if (path == null)
                    {
                        errcount++;
                        // Once errcount reaches PubTab's row count, loading stops instead of
                        // recursing again.
                        if (errcount >= PubTab.Rows.Count)
                        {
                            NextLoad = false;
                            PriviRa.ShowNextImg = false;
                            return;
                        }
                        NextLoad = false;
                        NextSong();
                        return;
                    }

                    if (PlayMod == 1)
                    {
                        OpenID = MoviePlayer.OpenFile(path);
                    }
                    else
                    {
                        OpenID = SoftDecoderApi.OpenFile(path);
                    }
                    PlayFileName = path;
                }
                else
                {
                    DataRow row = ChooseSongTable.Rows[0];
                    string ypath = LoadSongPath(row[5].ToString(), true, ToIntOrDefault(row[16].ToString(), 0), ToIntOrDefault(row[19].ToString(), 1), ToIntOrDefault(row[15].ToString(), 50), ToIntOrDefault(row[21].ToString(), 50));

                    // The song enters the played history before its file is checked, so a missing
                    // song still counts toward the 10-row check.
                    EndSongTable.ImportRow(row);
                    isPubSong = true;
                    // Missing file: the recursive call removes this row, because isPubSong is now
                    // true, and tries the next one.
                    if (ypath == null)
                    {
                        NextLoad = false;
                        NextSong();
                        return;
                    }
                    if (PriviRa.set.ALLRUNSONGTYPE == 1)
                    {
                        PrepareLyric(ypath);
                    }
                    if (PlayMod == 1)
                    {
                        OpenID = MoviePlayer.OpenFile(ypath);
                    }
                    else
                    {
                        OpenID = SoftDecoderApi.OpenFile(ypath);
                    }
                    PlayFileName = ypath;
                    songid = row["Id"].ToString();
                }


                if (OpenID < 0 || OpenID == 40)
                {
                    NextLoad = false;
                    // A public song that does not open counts like a missing one, so a list of
                    // which none opens stops instead of trying again without end.
                    if (!isPubSong)
                    {
                        errcount++;
                        if (errcount >= PubTab.Rows.Count)
                        {
                            PriviRa.ShowNextImg = false;
                            return;
                        }
                    }
                    NextSong();
                    return;
                }
                // Playback starts with track selection from VolTack. The soft decoder also resets
                // pitch to 500 and ShowYD and KeyVol to their starting values for each song.
                errcount = 0;
                if (PlayMod == 1)
                {
                    MoviePlayer.PlayFile(PriviRa.Play.len);
                    MoviePlayer.SetAudioTrack(VolTack());
                    if (PriviRa.SongState.Mute)
                    {
                        MoviePlayer.SetMute(0);
                    }

                }
                else
                {
                    SoftDecoderApi.SetAudioTrack(VolTack());
                    SoftDecoderApi.SetPitchScale(500);
                    PriviRa.SongState.ShowYD = 50;
                    PriviRa.SongState.KeyVol = 500;
                    SoftDecoderApi.PlayFile(PriviRa.Play.len);
                    if (PriviRa.SongState.Mute)
                    {
                        SoftDecoderApi.SetMute(0);
                    }
                }
                // The stored volume is applied only when not muted.
                if (!PriviRa.SongState.Mute)
                {
                    PriviRa.Play.playvol(PriviRa.SongState.ShowVOL);
                }
            }
            catch
            {
                NextSong();
            }
            // Recursive calls return before this point, and the innermost call that finishes
            // clears both flags itself.
            NextLoad = false;
            PriviRa.ShowNextImg = false;
            // Only songs taken from the queue (isPubSong true) have their play count raised.
            // Public songs leave songid empty.
            if (isPubSong)
            {
                AddSongCount(songid);
            }
        }

        public int VolTack()
        {
            if (PlayMod == 1)
            {
                // When the movie player reports track 1, YC and BC are swapped in the shared
                // state. The swap persists until the next LoadSongPath sets them again.
                if (MoviePlayer.GetAudioTrack() == 1)
                {
                    int yc = PriviRa.SongState.YC;
                    PriviRa.SongState.YC = PriviRa.SongState.BC;
                    PriviRa.SongState.BC = yc;
                }
            }
            // Public songs always use YC. Queued songs use YC when ShowaTack is 0 and BC
            // otherwise.
            if (!isPubSong)
            {
                return PriviRa.SongState.YC;
            }
            if (PriviRa.SongState.ShowaTack == 0)
            {
                return PriviRa.SongState.YC;
            }
            return PriviRa.SongState.BC;
        }
        public void ChooseRead()
        {
            // The table itself is bound rather than a copy, so the page sees later queue changes.
            ChoosePage.SongTab = ChooseSongTable;
        }
        public void EndSongRead()
        {
            EndSongPage.SongTab = EndSongTable;
        }
        public void AllHandSongRead(int choose)
        {
            // Only choices 1, 3, 4 and 6 rebind Page. Any other value leaves the current list in
            // place.
            if (choose == 1)
            {
                Page.SongTab = SongFind.HandSong(SongTab, SingerPinyin, FontNum);
            }
            
            else if (choose == 3)
            {
                Page.SongTab = SongFind.HandLanguageSong(SongTab, LanType, SingerPinyin, FontNum);
            }
            else if (choose == 4)
            {
                Page.SongTab = SongFind.HandTypeSong(SongTab, SongType, SingerPinyin, FontNum);
            }

            else if (choose == 6)
            {
                Page.SongTab = SongFind.HandSingerSong(SongTab, SingerName, FontNum, SingerPinyin);
            }
        }
        public void AllSongRead(int choose)
        {
            // Choices 0-5 filter SongTab, 10 filters films, 11 and 14 bind the recording and disk
            // lists directly, and 15-18 feed the food pages. Values 6-9 and 13 change nothing.
            if (choose == 0)
            {
                Page.SongTab = SongFind.PinyinSong(SongTab, SingerPinyin, FontNum);
            }
            else if (choose == 1)
            {
                Page.SongTab = SongFind.TypeSong(SongTab, SongType, SingerPinyin, FontNum);
            }
            else if (choose == 2)
            {
                Page.SongTab = SongFind.LanguageSong(SongTab, LanType, SingerPinyin, FontNum);
            }
            else if (choose == 3)
            {
                Page.SongTab = SongFind.SongCheckTime(SongTab, LXType, SingerPinyin, FontNum);
            }
            else if (choose == 4)
            {
                Page.SongTab = SongFind.SingerSong(SongTab, SingerName, FontNum, SingerPinyin);
            }
            else if (choose == 5)
            {
                Page.SongTab = SongFind.LxSong(SongTab,NewChoose);
            }
          
            else if (choose == 10)
            {
                Page.SongTab = SongFind.FilmSong(movie, SongType, SingerPinyin);
            }
            else if (choose == 11)
            {
                Page.SongTab = LyTable;
            }
            else if (choose == 12)
            {
                Page.SongTab = SongFind.PrivateSong(SongTab, PrivateTab);
            }
            else if (choose == 14)
            {
                this.Page.SongTab = DiskTab;
            }
            else if (choose == 15)
            {
                FPage.SongTab = SongFind.Food(FoodTab, FoodChooseTypeName);
            }
            else if (choose == 16)
            {
                FTPage.SongTab = FoodTypeTab;
            }
            else if (choose == 17)
            {
                FPage.SongTab = FoodDXDtable;
            }
            else if (choose == 18)
            {
                // Choice 18 queries the room's records again before binding, so it always shows
                // the current data.
                CFood();
                FPage.SongTab = CFoodTab;
            }
        }

        public bool UpdatePrivate(string name,string pass)
        {
            // PrivateTab receives every user row with this name. Only column 1 of the first row is
            // compared, trimmed, with the password.
            sqlread.Selectsql = "select * from kguser where Name='" + SqlText(name) + "' ";
            PrivateTab = sqlread.sqlsatrt("b", type);
            if (PrivateTab.Rows.Count > 0)
            {
                if (PrivateTab.Rows[0][1].ToString().Trim() != pass)
                {
                    return false;
                }
                return true;

            }
            // An unknown name returns true with an empty PrivateTab, so only a wrong password for
            // an existing user returns false.
            return true;
        }

        public bool Read()
        {
            try
            {
                if (type == 0)
                {
                    // The column order here matches ChooseSongTable's names, which is what the
                    // positional copies in AddSong and the column numbers in NextSong rely on.
                    // This query returns 25 columns; the other kind's query returns 23, without
                    // MusicA and MusicT.
                    sqlread.Selectsql = "select musicinfo.path,musicinfo.pinyin,musicinfo.singer,musicinfo.filmtype,musicinfo.songtype,musicinfo.musicname,musicinfo.language,singer.IsActive,musicinfo.count,musicinfo.Id,singer.PinYin,musicinfo.SetList,singer.Setlist,musicinfo.LAnguageID,singer.LanguageID,musicinfo.lrc,musicinfo.volume,Musicinfo.stroke,singer.stroke,songtype.SongTypePinYin,Filmtype.Filmtypepinyin,musicinfo.showname,musicinfo.tone,MusicA,MusicT from musicinfo join singer on musicinfo.singer=singer.Name or musicinfo.singerb=singer.Name join songtype on musicinfo.SongType=songtype.SongType left join Filmtype on musicinfo.Filmtype=Filmtype.FilmType group by musicinfo.Id";
                    SongTab = sqlread.sqlsatrt("a", type);
                    sqlread.Selectsql = "select * from singer where Setlist='0' group by Name";
                    SingerTab = sqlread.sqlsatrt("b", type);
                    sqlread.Selectsql = "select * from singer where Setlist='1' group by Name";
                    KgSingerTab = sqlread.sqlsatrt("b", type);
                    sqlread.Selectsql = "select * from Filmtype";
                    movie = sqlread.sqlsatrt("d", type);
                }
                else
                {
                    sqlread.Selectsql = "select m.path,m.pinyin,m.singer,m.filmtype,m.songtype,m.musicname,m.language,s.IsActive,m.count,m.Id,s.PinYin,m.SetList,s.Setlist,m.LAnguageID,s.LanguageID,m.lrc,m.volume,m.stroke,s.stroke,songtype.SongTypePinYin,Filmtype.Filmtypepinyin,m.showname,m.tone from musicinfo as m join singer s on m.singer=s.Name or m.singerb=s.Name join songtype on m.SongType=songtype.SongType left join Filmtype on m.Filmtype=Filmtype.FilmType group by m.Id";
                    SongTab = sqlread.sqlsatrt("a", type);
                    sqlread.Selectsql = "select * from singer where Setlist='0' group by Name";
                    SingerTab = sqlread.sqlsatrt("b", type);
                    sqlread.Selectsql = "select * from singer where Setlist='1' group by Name";
                    KgSingerTab = sqlread.sqlsatrt("b", type);
                    sqlread.Selectsql = "select * from Filmtype";
                    movie = sqlread.sqlsatrt("d", type);
                }
                // The menu and food types are loaded only when JsEnabled is "false" and isgg is
                // "1". Otherwise FoodTab and FoodTypeTab keep their previous values.
                if (PriviRa.set.JsEnabled == "false" && PriviRa.set.isgg == "1")
                {
                    sqlread.Selectsql = "select * from ckseradd";
                    FoodTab = sqlread.sqlsatrt("b", type);
                    sqlread.Selectsql = "select * from ckserft";
                    FoodTypeTab = sqlread.sqlsatrt("b", type);

                }
                // Mode 0 plays a subset from SongFind in order; mode 1 plays from the whole song
                // list at random.
                if (PriviRa.set.PubPalyMode == 0)
                {
                    PubTab = SongFind.PubSong(SongTab);
                }
                else if (PriviRa.set.PubPalyMode == 1)
                {
                    PubTab = SongTab;
                }
                // Every line of the saved file goes to SaveChooseSong. The matching rows are then
                // imported into the queue, with columns matched by name.
                if (PriviRa.set.savechoosesong == "true" && File.Exists(PriviRa.RunPath + "\\songid.txt"))
                {
                    StreamReader sr = new StreamReader(PriviRa.RunPath + "\\songid.txt");
                    ArrayList lines = new ArrayList();
                    string line = sr.ReadLine();
                    while (line != null)
                    {
                        lines.Add(line);
                        line = sr.ReadLine();
                    }
                    sr.Close();
                    if (lines.Count > 0)
                    {
                        DataTable Newtab = SongFind.SaveChooseSong(SongTab, lines);
                        foreach (DataRow dr in Newtab.Rows)
                        {
                            ChooseSongTable.ImportRow(dr);
                        }
                    }

                }
                
                return true;
            }
            catch
            {
                // Any failure returns false. Tables assigned before the failure keep their new
                // contents.
                return false;
            }
        }

        public void FoodPageDownORUp(bool Dowup)
        {
            if (Dowup)
            {
                // Food pages show 8 rows. The colour pass that follows depends on whether the menu
                // (0) or the order (1) is on screen.
                FoodTxt = FPage.PageDownSongTxt(8);
            }
            else
            {
                FoodTxt = FPage.PageUpSongTxt(8);
            }
            if (PriviRa.food.FoodShowIndex == 0)
            {
                PriviRa.food.ChooseFoodColorSet();
            }
            else if (PriviRa.food.FoodShowIndex == 1)
            {
                PriviRa.food.ChooseColorSet();
            }
        }

        public void FoodTypePageDownORUp(bool Dowup)
        {
            if (Dowup)
            {
                FoodTypeTxt = FTPage.PageDownSongTxt(8);
            }
            else
            {
                FoodTypeTxt = FTPage.PageUpSongTxt(8);
            }
        }

        public void PageSongDown(bool First, bool DownOrUp)
        {
            if (First)
            {
                // Song pages show 7 rows. The first page fills SongNameNow; later pages fill
                // SongNameNext in the given direction.
                SongNameNow = Page.PageDownSongTxt(7);
            }
            else
            {
                if (DownOrUp)
                {
                    SongNameNext = Page.PageDownSongTxt(7);
                }
                else
                {
                    SongNameNext = Page.PageUpSongTxt(7);
                }
            }
            NumSongJS(First);
        }

        public void PageEndSongUp()
        {
            // Paging up happens only when the list has more than one page, that is, more than 8
            // rows.
            if (EndSongTable.Rows.Count > 8)
            {
                EndSongTxt = EndSongPage.PageUpSongTxt(8);
                CountEndSongRows();
            }

        }


        public void PageEndSongDown()
        {
            // Paging down is unconditional. The row events use it to return to a page after
            // rebinding.
            EndSongTxt = EndSongPage.PageDownSongTxt(8);
            CountEndSongRows();

        }

        public void PageChooseSongDown()
        {
            ChooseSongTxt = ChoosePage.PageDownSongTxt(8);
            CountChooseSongRows();
        }

        public void PageChooseSongUp()
        {
            // As with the played list, paging up happens only past 8 rows.
            if (ChooseSongTable.Rows.Count > 8)
            {
                ChooseSongTxt = ChoosePage.PageUpSongTxt(8);
                CountChooseSongRows();
            }
        }
        public void KgouPageSingerDown(bool First, bool DownORup)
        {
            try
            {

                if (First)
                {
                    // Singer pages here show 7 names. A later page is also copied into
                    // SingerNameNow, so both arrays hold it.
                    SingerNameNow = SPage.PageDownSongTxt(7);
                    
                }
                else
                {
                    if (DownORup)
                    {
                        SingerNameNext = SPage.PageDownSongTxt(7);
                    }
                    else
                    {
                        SingerNameNext = SPage.PageUpSongTxt(7);
                    }
                    SingerNameNow = SingerNameNext;
                }
                NumJS(First, 7);
            }
            catch { }
        }
        public void PageSingerDown(bool First, bool DownORup)
        {
            try
            {

                if (First)
                {
                    // The same as KgouPageSingerDown but with 10 names per page. NumJS must be
                    // given the same size.
                    SingerNameNow = SPage.PageDownSongTxt(10);
                    
                }
                else
                {
                    if (DownORup)
                    {
                        SingerNameNext = SPage.PageDownSongTxt(10);
                    }
                    else
                    {
                        SingerNameNext = SPage.PageUpSongTxt(10);
                    }
                    SingerNameNow = SingerNameNext;
                }
                NumJS(First, 10);
            }
            catch { }
        }


        private void CountEndSongRows()
        {
            // Up to 8 rows fit on one page, so the row count is the answer. Past that, the first
            // empty name on the page marks the end. For example, 11 rows show 3 on page two.
            if (EndSongTable.Rows.Count <= 8)
            {
                ChooseNum = EndSongTable.Rows.Count;
                return;
            }

            for (int i = 0; i < 8; i++)
            {
                if (EndSongTxt[i, 0] == "")
                {
                    ChooseNum = i;
                    return;
                }
            }
            ChooseNum = 8;
        }

        private void CountChooseSongRows()
        {
            // The same counting as for the played list, applied to the queue page, and also
            // written to ChooseNum.
            if (ChooseSongTable.Rows.Count <= 8)
            {
                ChooseNum = ChooseSongTable.Rows.Count;
                return;
            }

            for (int i = 0; i < 8; i++)
            {
                if (ChooseSongTxt[i, 0] == "")
                {
                    ChooseNum = i;
                    return;
                }
            }
            ChooseNum = 8;

        }

        public void NumSongJS(bool first)
        {
            if (first)
            {
                // The first page uses the table's row count when it has 7 rows or fewer. Otherwise
                // it scans for the first empty name, and a full page gives 7.
                int rows = Page.SongTab.Rows.Count;
                if (rows <= 7)
                {
                    SongNowShowNum = rows;
                    return;
                }
                for (int i = 0; i < 7; i++)
                {
                    if (SongNameNow[i, 0] == "")
                    {
                        SongNowShowNum = i;
                        return;
                    }
                }
                SongNowShowNum = 7;
                return;
            }
            // Later pages always scan. For example, page two of 10 rows has entries 0-2 filled and
            // entry 3 empty, which gives 3.
            for (int i = 0; i < 7; i++)
            {
                if (SongNameNext[i, 0] == "")
                {
                    SongNexyShowNum = i;
                    return;
                }
            }
            SongNexyShowNum = 7;
        }
        public void NumJS(bool first,int count)
        {
            // With no singers, both counts are 0 and the arrays are not read.
            if (SPage.Count == 0)
            {
                SingerNowShowNum = 0;
                SingerNexyShowNum = 0;
                return;
            }
            if (first)
            {
                // count must equal the page size used to fill the array, 7 or 10, or the scan goes
                // past its end.
                for (int i = 0; i < count; i++)
                {
                    if (SingerNameNow[i] == "")
                    {
                        SingerNowShowNum = i;
                        return;
                    }
                }
                SingerNowShowNum = count;
                return;
            }
            for (int i = 0; i < count; i++)
            {
                if (SingerNameNext[i] == "")
                {
                    SingerNexyShowNum = i;
                    return;
                }
            }
            SingerNexyShowNum = count;
        }


    }
}
