using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace ChoosePage
{
    public class PageDownUp
    {
        private DataTable SongTable;
        private int SongIndex;
        private int _Page;
        private int count;
        private int _NowPage;
        public DataTable SongTab
        {
            get
            {
                return SongTable;
            }
            set
            {
                // Assigning a table resets the position to row 1 and the current page, but not Page,
                // which is only recomputed when paging.
                SongTable = value;
                count = SongTable.Rows.Count;
                SongIndex = 1;
                _NowPage =0;
            }
        }
        public int Count
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
            }
        }
        public int NowPage
        {
            get
            {
                return _NowPage;
            }
            set
            {
                _NowPage = value;
            }
        }
        public int Page
        {
            get
            {
             return _Page;   
            }
            set
            {
                _Page = value;
            }
        }
        public int Index
        {
            get
            {
                return SongIndex;
            }
            set
            {
                SongIndex = value;
            }
        }
        public PageDownUp()
        {
            SongTable = null;
        }
        //向上翻頁
        public string[,] PageUpSongTxt(int ShowCount)
        {

            // 判斷該頁是否為空
            if (SongTable.Rows.Count <= 1)
                return null;
            //取得total page; page <- count => Songs array boundary additon
            _Page = PageCounts(count, ShowCount);
            string[,] SongTxt = new string[ShowCount, 4];
            //取得剩餘歌曲數目
            int remainCount = (count - 1) % ShowCount;
            // remainCount is the size of the last page. For example, with count 14 and ShowCount 6, (14-1)%6
            // = 1, so the last page holds one song at row 13. When the remainder is 0, the last
            // page is full.
            if (remainCount == 0) remainCount = ShowCount;

            //initial string[,] every element.

            for (int j = 0; j < ShowCount; j++)
            {
                // Rows past the end of a short last page keep these empty strings, so the chooser
                // shows blanks there.
                SongTxt[j, 0] = "";
                SongTxt[j, 1] = "";
                SongTxt[j, 2] = "";
                SongTxt[j, 3] = "";
            }
            //畫面第一筆歌曲================================================
            if (SongIndex - 1 == ShowCount || SongIndex == 1)
            {
                // The first page has just been shown, or none yet (a new table), so paging up wraps
                // to the start of the last page, which holds remainCount songs.
                SongIndex = count - remainCount;
                _NowPage = _Page;
            }
            else if ((SongIndex - 1) > ShowCount && SongIndex < count)
            {
                // SongIndex points just past the page on screen, so going back one page means
                // moving back two page lengths.
                SongIndex -= (ShowCount * 2);
                _NowPage--;
            }
            else if (SongIndex == count)
            {
                // The last page was shown, so step back over its remainCount rows plus one whole page to
                // reach the start of the previous page.
                SongIndex = SongIndex - ShowCount - remainCount;
                _NowPage--;
                // All rows fit on one page: show it again.
                if (SongIndex < 1)
                {
                    SongIndex = 1;
                    _NowPage = _Page;
                }
            }

            //顯示該頁歌曲
            for (int j = 0; j < ShowCount; j++)
            {
                SongTxt[j, 0] = SongTable.Rows[SongIndex][1].ToString(); //SongTable -> Musicno
                SongTxt[j, 1] = SongTable.Rows[SongIndex][2].ToString();//MusicName
                SongTxt[j, 2] = SongTable.Rows[SongIndex][6].ToString();//ArtistName
                SongTxt[j, 3] = SongTable.Rows[SongIndex][9].ToString();//Singer
                SongIndex++;
                // Stop at the table end, leaving the rest of the page blank.
                if (SongIndex == count)
                    break;
            }

            return SongTxt;
        }
        //向下翻頁
        public string[,] PageDownSongTxt(int ShowCount)
        {
            // 判斷該頁是否為空
            if (SongTable.Rows.Count <= 1)
                return null;
            //取得total page
            _Page = PageCounts(count, ShowCount);
            string[,] SongTxt = new string[ShowCount, 4];
            //initial string[,] every element.
            for (int j = 0; j < ShowCount; j++)
            {
                SongTxt[j, 0] = "";
                SongTxt[j, 1] = "";
                SongTxt[j, 2] = "";
                SongTxt[j, 3] = "";
            }
            //控制到最後一首，一但按下去就會回到第一首
            if (SongIndex < count)
            {
                //顯示該頁歌曲
                for (int j = 0; j < ShowCount; j++)
                {
                    SongTxt[j, 0] = SongTable.Rows[SongIndex][1].ToString();
                    SongTxt[j, 1] = SongTable.Rows[SongIndex][2].ToString();
                    SongTxt[j, 2] = SongTable.Rows[SongIndex][6].ToString();
                    SongTxt[j, 3] = SongTable.Rows[SongIndex][9].ToString();
                    SongIndex++;
                    if (SongIndex == count)
                        break;
                }
                _NowPage++;
                
            }
            else if (SongIndex == count)
            {
                // Wrapping restarts at row 1, not row 0, which matches the count-1 used in
                // PageCounts.
                SongIndex = 1;
                _NowPage = 1;
                //顯示該頁歌曲
                for (int j = 0; j < ShowCount; j++)
                {
                    SongTxt[j, 0] = SongTable.Rows[SongIndex][1].ToString();
                    SongTxt[j, 1] = SongTable.Rows[SongIndex][2].ToString();
                    SongTxt[j, 2] = SongTable.Rows[SongIndex][6].ToString();
                    SongTxt[j, 3] = SongTable.Rows[SongIndex][9].ToString();
                    SongIndex++;
                    if (SongIndex == count)
                        break;
                }
            }

            return SongTxt;
        }

        //page count
        public int PageCounts(int count, int showcount)
        {
            // Page counts are based on count-1 rows, since wrapping restarts at row 1. For
            // example, 13 songs with 6 per page gives 12/6 = 2 pages.
            if (((count - 1) % showcount) != 0)
                return ((count - 1) / showcount) + 1; //剩餘數字則加1，如13首歌曲則需要兩頁
            else
                return (count - 1) / showcount;
        }
    }
}
