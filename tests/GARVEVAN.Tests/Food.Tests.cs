using System;
using System.Data;
using System.Linq;
using GARVEVAN;
using Microsoft.Xna.Framework.Graphics;
using MySqlConnector;
using Xunit;

namespace GARVEVAN.Tests
{
    /// <summary>Food ordering, the private song list and the room, through SongRead and FoodFrm as PriviRa calls them.</summary>
    public class FoodTests
    {
        /// <summary>
        /// Each result row becomes its values joined by "|". DBNull.ToString() is empty, so a null
        /// column leaves an empty field, as in "vip|111|M001|".
        /// </summary>
        internal static string[] Rows(string sql)
        {
            DataTable tab = new DataTable();
            using (MySqlConnection connection = new MySqlConnection("Server=127.0.0.1;Database=" + Terminal.Database + ";User ID=ktv;Password=ktv"))
            {
                // Fill opens and closes the connection itself, and the using disposes it even when
                // the query throws.
                new MySqlDataAdapter(sql, connection).Fill(tab);
            }
            return tab.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).ToArray();
        }

        // A menu of n drinks (D01.., price i, named 饮料i) and one snack, room 101 at 127.0.0.1, order
        // numbers D + counter 7, member vip/111; the terminal as FirstLoadData leaves it, the food
        // screen opened as ShowPage(-6) does and the drinks type tapped.
        private static SongRead Open(int drinks)
        {
            // Every table the tests read is emptied first, so each test starts from the same rows.
            // Drink ids are zero-padded, so with ten drinks D10 still sorts after D09.
            Terminal.Sql("delete from ckseradd", "delete from ckserft", "delete from ckseraprec", "delete from Craprec", "delete from Craprec101",
                "delete from ckserer", "delete from roominfo", "delete from musicsingerinfo", "delete from kguser",
                "insert into ckserft values ('饮料'),('小吃')",
                "insert into ckseradd(foodid,fprice,ftypeid,foodname) values ('S1',8,'小吃','薯条')" + string.Concat(Enumerable.Range(1, drinks).Select(i => ",('D" + i.ToString("00") + "'," + i + ",'饮料','饮料" + i + "')")),
                "insert into roominfo(roomid,roomip,state,name1,pass1,name2,pass2,rest1,rest2,integral) values ('101','127.0.0.1','正常','u1','p1','dorrovo','p2',10,5,100)",
                "insert into musicsingerinfo(Name,type,bak1) values ('dorrovo','D',7)",
                "insert into kguser(Name,pass,account) values ('vip','111','M001')");
            Terminal.Load(Terminal.Settings());
            PriviRa.LOCALIP = "127.0.0.1";
            PriviRa.RoomName = "101";
            PriviRa.food = new FoodFrm();
            SongRead data = PriviRa.SongData;
            Assert.True(data.Read());
            PriviRa.food.FoodShowIndex = 0; data.AllSongRead(15); data.FoodPageDownORUp(true);
            data.AllSongRead(16); data.FoodTypePageDownORUp(true);
            // Either of the two type rows may hold the drinks, so the drinks row is found by name.
            int row = data.FoodTypeTxt[0, 0] == "饮料" ? 0 : 1;
            data.FoodChooseTypeName = data.FoodTypeTxt[row, 0]; PriviRa.food.TypeColorSet(row);
            data.AllSongRead(15); data.FoodPageDownORUp(true);
            return data;
        }

        // A tap on a row of the page, then on button 0 add, 1 reduce or 2 delete, as OnMouseUp does.
        private static void Tap(SongRead data, int row, int button)
        {
            PriviRa.food.ChooseIndex = row;
            DataRow ft = data.FPage.SongTab.Rows[(data.FPage.NowPage - 1) * 8 + PriviRa.food.ChooseIndex];
            if (button == 0)
            {
                data.AddFood(ft);
            }
            else if (button == 1)
            {
                data.RedFood(ft);
            }
            else
            {
                data.DelFood(ft);
                // A delete leaves no line chosen.
                PriviRa.food.ChooseIndex = -1;
            }
        }

        private static string[] Line(SongRead data, int row)
        {
            // Columns 0 to 3 of a shown line are name, count, price and total. An item that is not
            // ordered has an empty count and total.
            return Enumerable.Range(0, 4).Select(j => data.FoodTxt[row, j]).ToArray();
        }

        [Fact]
        public void OrderReduceDeleteAndCheckout()
        {
            SongRead data = Open(3);
            // Drink 1 is ordered once, drink 2 three times and drink 3 once. Then drink 2 is
            // reduced to 2 and drink 3 is deleted.
            Tap(data, 0, 0); Tap(data, 1, 0); Tap(data, 1, 0); Tap(data, 1, 0); Tap(data, 2, 0);
            Tap(data, 1, 1); Tap(data, 2, 2);
            Assert.Equal(new[] { "饮料1", "1", "1.00", "1.00" }, Line(data, 0));
            Assert.Equal(new[] { "饮料2", "2", "2.00", "4" }, Line(data, 1));
            Assert.Equal(new[] { "饮料3", "", "3.00", "" }, Line(data, 2));
            // Red marks the ordered lines, and the deleted drink 3 is white again.
            Assert.Equal(new[] { Color.Red, Color.Red, Color.White }, PriviRa.food.FontColor.Take(3));

            PriviRa.food.FoodShowIndex = 1; data.AllSongRead(17); data.FoodPageDownORUp(true);
            Assert.Equal(new[] { "饮料2", "2", "2.00", "4" }, Line(data, 1));
            Assert.Equal("", data.FoodTxt[2, 0]);

            // The keypad's checkout (mode 2): member login, then the order rows.
            string member = data.JSLogin("vip", "111");
            Assert.Equal("M001", member);
            // There is one row per item, with its count, under one order number. That number is
            // type D with the counter 7 raised by one and padded to five digits: D00008.
            data.QRFood(member);
            Assert.Equal(new[] { "D01|饮料|饮料1|101|M001|D00008|1", "D02|饮料|饮料2|101|M001|D00008|2" },
                Rows("select foodid,foodtypeid,fook,roomid,username,SongID,count from ckseraprec order by foodid"));
            // The stored counter is raised from 7 to 8.
            Assert.Equal(new[] { "8" }, Rows("select bak1 from musicsingerinfo where Name='dorrovo'"));
            // A checkout that succeeds empties the order.
            Assert.Equal(0, data.FoodDXDtable.Rows.Count);
        }

        [Fact]
        public void ReduceStopsAtOneAndDeleteOfAnItemNotOrderedChangesNothing()
        {
            SongRead data = Open(2);
            // Reducing a count of 1 keeps it at 1. Deleting drink 2, which was never ordered,
            // leaves the order unchanged.
            Tap(data, 0, 0); Tap(data, 0, 1); Tap(data, 1, 2);
            Assert.Equal(new[] { "饮料1", "1", "1.00", "1.00" }, Line(data, 0));
            Assert.Equal(new[] { "饮料2", "", "2.00", "" }, Line(data, 1));
            // The order keeps one row per item: id, count, price text and total text.
            Assert.Equal("D01|1|1.00|1.00", string.Join("|", data.FoodDXDtable.Rows.Cast<DataRow>().Single().ItemArray.Take(4)));
        }

        [Theory]
        [InlineData("x", "127.0.0.1")]
        [InlineData("111", "10.9.9.9")]
        public void CheckoutIsRefusedForAWrongMemberPasswordOrAnUnknownRoom(string pass, string ip)
        {
            SongRead data = Open(1);
            Tap(data, 0, 0);
            PriviRa.LOCALIP = ip;
            string member = data.JSLogin("vip", pass);
            // Checkout is only tried when a member comes back, as the keypad does. Either way
            // nothing is written, the counter stays 7, and the order keeps its row.
            if (member != "")
            {
                data.QRFood(member);
            }
            Assert.Empty(Rows("select * from ckseraprec"));
            Assert.Equal(new[] { "7" }, Rows("select bak1 from musicsingerinfo where Name='dorrovo'"));
            Assert.Equal(1, data.FoodDXDtable.Rows.Count);
        }

        // An order row the database refuses (an order number longer than its column) fails the
        // checkout, which keeps the order.
        [Fact]
        public void CheckoutThatTheDatabaseRefusesKeepsTheOrder()
        {
            SongRead data = Open(1);
            Tap(data, 0, 0);
            Terminal.Sql("update musicsingerinfo set type='ROOM101-ORDER-PREFIX' where Name='dorrovo'");
            Assert.ThrowsAny<Exception>(() => data.QRFood(data.JSLogin("vip", "111")));
            // No row of the failed checkout is left behind.
            Assert.Empty(Rows("select * from ckseraprec"));
            Assert.Equal(1, data.FoodDXDtable.Rows.Count);
        }

        // Ten drinks: pages of eight, down past the last page wraps to the first, up from the first
        // goes to the last; ordered rows are red on the page they are on, and show their count and
        // total again when paged back to after an add, a reduce or a delete.
        [Fact]
        public void FoodPagesHoldEightRows()
        {
            SongRead data = Open(10);
            // The two food types fit on one page, which up shows again.
            string types = data.FoodTypeTxt[0, 0] + data.FoodTypeTxt[1, 0];
            // Up on the single types page keeps page 1 with the same two types.
            data.FoodTypePageDownORUp(false);
            Assert.Equal(new object[] { 1, types }, new object[] { data.FTPage.NowPage, data.FoodTypeTxt[0, 0] + data.FoodTypeTxt[1, 0] });
            // Ten drinks at eight a page make two pages.
            Assert.Equal(new[] { 1, 2 }, new[] { data.FPage.NowPage, data.FPage.SPage });
            Assert.Equal("饮料8", data.FoodTxt[7, 0]);
            data.FoodPageDownORUp(true);
            Assert.Equal(new[] { "饮料9", "饮料10", "" }, new[] { data.FoodTxt[0, 0], data.FoodTxt[1, 0], data.FoodTxt[2, 0] });
            // Drink 10 is ordered twice.
            Tap(data, 1, 0); Tap(data, 1, 0);
            // Down from the last page wraps to page 1, where nothing is ordered.
            data.FoodPageDownORUp(true);
            Assert.Equal(1, data.FPage.NowPage);
            Assert.Equal("饮料1", data.FoodTxt[0, 0]);
            Assert.DoesNotContain(Color.Red, PriviRa.food.FontColor);
            // Up from page 1 wraps to page 2. There drink 10 shows count 2 and total 2 * 10 = 20.
            data.FoodPageDownORUp(false);
            Assert.Equal(2, data.FPage.NowPage);
            Assert.Equal(new[] { "饮料10", "2", "10.00", "20" }, Line(data, 1));
            Assert.Equal(new[] { Color.White, Color.Red, Color.White }, PriviRa.food.FontColor.Take(3));
            Tap(data, 1, 1);
            data.FoodPageDownORUp(true); data.FoodPageDownORUp(false);
            Assert.Equal(new[] { "饮料10", "1", "10.00", "10" }, Line(data, 1));
            Tap(data, 1, 2);
            data.FoodPageDownORUp(true); data.FoodPageDownORUp(false);
            Assert.Equal(new[] { "饮料10", "", "10.00", "" }, Line(data, 1));
        }

        // Keypad mode 0 logs in (a new name takes any password), ShowPage(9) lists, the song lists save.
        [Fact]
        public void PrivateListLoginSaveDeleteAndClear()
        {
            SongRead data = Open(0);
            Terminal.Sql("delete from musicinfo", "delete from singer", "delete from songtype",
                "insert into songtype values ('流行','lx')", "insert into singer(Name,PinYin) values ('张三','zs')",
                "insert into musicinfo(Id,path,pinyin,musicname,singer,songtype) values (11,'a.mpg','yi','歌一','张三','流行'),(12,'b.mpg','er','歌二','张三','流行'),(13,'c.mpg','san','歌三','张三','流行')");
            Assert.True(data.Read());
            // A name not yet stored is created with any password and gives true.
            Assert.True(data.UpdatePrivate("amy", "9"));
            PriviRa.PrivateName = "amy"; PriviRa.PrivatePass = "9";
            data.SingerPinyin = ""; data.FontNum = 0; data.AllSongRead(0); data.PageSongDown(true, true);
            data.InsertPrivateSong(0); data.InsertPrivateSong(2); data.InsertPrivateSong(2);
            Assert.Equal(new[] { "amy|9|11", "amy|9|13" }, Rows("select username,pass,songid from kgprivatesong order by songid"));
            // A stored name with another password is refused.
            Assert.False(data.UpdatePrivate("amy", "8"));

            // List 12 is the private list: songs 11 and 13, with column 0 holding their pinyin.
            data.UpdatePrivate("amy", "9"); data.AllSongRead(12); data.PageSongDown(true, true);
            Assert.Equal(new[] { "yi", "san" }, new[] { data.SongNameNow[0, 0], data.SongNameNow[1, 0] });
            // Song 11 leaves both the table and the shown page.
            data.DelPrivate(0);
            Assert.Equal(new[] { "amy|9|13" }, Rows("select username,pass,songid from kgprivatesong"));
            Assert.Equal("san", data.SongNameNow[0, 0]);
            data.ClearPrivate();
            // Only the member row is left, so amy's row is gone.
            Assert.Equal(new[] { "vip|111|M001|" }, Rows("select * from kguser"));
        }

        [Fact]
        public void RoomInformationStateAndClear()
        {
            SongRead data = Open(0);
            Terminal.Sql("insert into ckserer values ('127.0.0.1'),('10.0.0.9')", "insert into musicsingerinfo(Name) values ('张三')");
            Assert.True(data.RoomState());
            // This is false while the state is 正常 and true once it is 大额度过期.
            Assert.False(data.PDRoomUserd());
            data.RoomInformation();
            // While name2 is dorrovo, its password shows as 通用 and the used amount is rest1 +
            // rest2 = 10 + 5 = 15. With name2 k101, its own password shows and the amount is rest1
            // alone, 10. The remaining amount, 100, is integral.
            Assert.Equal(new[] { "点歌用户名:u1  点歌密码:p1", "砍歌用户名:dorrovo  砍歌密码:通用", "使用额度:15   剩余额度:100" }, data.Roomstr);
            Terminal.Sql("update roominfo set name2='k101', pass2='5566'");
            data.RoomInformation();
            Assert.Equal(new[] { "点歌用户名:u1  点歌密码:p1", "砍歌用户名:k101  砍歌密码:5566", "使用额度:10   剩余额度:100" }, data.Roomstr);
            Terminal.Sql("update roominfo set state='大额度过期'");
            Assert.True(data.RoomState());
            Assert.True(data.PDRoomUserd());
            // Only this terminal's IP is removed from ckserer.
            data.RoomCls();
            Assert.Equal(new[] { "10.0.0.9" }, Rows("select * from ckserer"));
            data.Singerclickadd("张三"); data.Singerclickadd("张三");
            // Two clicks give time 2 and type 1.
            Assert.Equal(new[] { "2|1" }, Rows("select time,type from musicsingerinfo where Name='张三'"));
        }

        // The service tile writes help rows; the bill (FoodShowIndex 2) lists the room's rows grouped.
        [Fact]
        public void ServiceCallAndBill()
        {
            SongRead data = Open(1);
            data.SetHelp();
            // SetHelp's rows carry user 帮助 and this terminal's IP, and distinct folds them to one.
            Assert.Equal(new[] { "帮助|127.0.0.1" }, Rows("select distinct user,userip from Craprec"));
            Terminal.Sql("insert into Craprec101(user,song,fook) values ('M001','s1','饮料1'),('M001','s1','饮料1'),('M002','','薯条')");
            PriviRa.food.FoodShowIndex = 2; data.AllSongRead(18); data.FoodPageDownORUp(true); PriviRa.food.SetColor();
            // The bill groups by member and song: M002 first, then M001's two identical rows as
            // one line.
            Assert.Equal(new[] { "M002", "", "薯条", "" }, Line(data, 0));
            Assert.Equal(new[] { "M001", "s1", "饮料1", "" }, Line(data, 1));
            Assert.Equal("", data.FoodTxt[2, 0]);
            Terminal.Sql("update ckseradd set username='vip' where foodid='S1'");
            // Items tagged with the user come out as "name * type;".
            Assert.Equal("薯条 * 小吃;", data.FoodMXTxt("vip"));
        }
    }
}
