/*
 * Pages forward and backward through a song table, returning the first-column text of one page at
 * a time as a ShowCount-by-1 string array. SongTab sets the table and resets the cursor and page
 * number. PageDownSongTxt and PageUpSongTxt then move the shared cursor SongIndex and update the
 * current page. Both wrap around at the ends and recompute the page total through PageCounts on
 * each call.
 */
using System;
using System.Data;

namespace FoodTypePage
{
    public class Page
    {
        DataTable SongTable;    //儲存歌曲的資料表
        int SongIndex;    //瀏覽的開頭
        int _Page;    //最大頁數
        int count;    //歌曲數量
        int _NowPage;//目前頁數

        //目前頁面的歌曲資料表的介面
        public DataTable SongTab
        {
            get { return SongTable; }
            set
            {
                SongTable = value;
                // Setting the table also takes its row count and moves paging back to before the
                // first page, so the next PageDownSongTxt shows page 1.
                count = SongTable.Rows.Count;
                SongIndex = 0;
                _NowPage = 0;
            }
        }

        public int Count
        {
            get { return count; }
            set { count = value; }
        }

        //目前頁數
        public int NowPage
        {
            get { return _NowPage; }
            set { _NowPage = value; }
        }

        //最大頁數
        public int SPage
        {
            get { return _Page; }
            set { _Page = value; }
        }
        //現在瀏覽的位置
        public int Index
        {
            get { return SongIndex; }
            set { SongIndex = value; }
        }

        //建構子
        public Page()
        {
            SongTable = null;
        }


        //上一頁歌曲影像用
        public string[,] PageUpSongTxt(int ShowCount)
        {
            // An empty table yields null rather than a blank page, so callers must check for it.
            if (SongTable.Rows.Count == 0)
            {
                return null;
            }

            _Page = PageCounts(count, ShowCount);
            string[,] SongNameArray = new string[ShowCount, 1];
            // remainder is the row count of the last page: 25 rows at 10 per page leave 5, while
            // 20 rows leave 0, which is treated as a full page of 10.
            int remainder = count % ShowCount;

            if (remainder == 0)
                remainder = ShowCount;
         
            
            for (int i = 0; i < ShowCount; i++)
            {
                SongNameArray[i, 0] = "";
               
            }


            // SongIndex always points just past the last row shown, so on the first page it equals
            // ShowCount and Up wraps to the start of the last page, as it does from before the first
            // page (0, a new table). With 25 rows and ShowCount 10, remainder is 5 and the start is 20.
            if (SongIndex == ShowCount || SongIndex == 0)
            {
                // 從第一頁再次按上一頁後從最後一頁起始
                SongIndex = count - remainder;
                _NowPage = _Page;
            }
            else if (SongIndex > ShowCount && SongIndex < count)
            {
                //第二頁開始按上一頁後
                SongIndex -= ShowCount  *2;
                // The cursor was just past a full page, so going back two pages reaches the
                // previous page's start: with rows 10-19 shown, SongIndex 20 becomes 0.
                _NowPage--;
            }
            else if (SongIndex == count)
            {
                //最後一頁按上一頁
                SongIndex = SongIndex - ShowCount - remainder;
                // Only remainder rows were shown on the last page, so the step back is ShowCount
                // plus remainder: 25 - 10 - 5 = 10, the start of page 2.
                _NowPage--;
                // A negative start means all the rows fit on one page, so that page is shown again.
                if (SongIndex < 0)
                {
                    SongIndex = 0;
                    _NowPage = _Page;
                }
            }
            // Reading stops at the last row, so a short last page leaves the later entries as
            // empty strings, with SongIndex just past the last row read.
            for (int i = 0; i < ShowCount; i++)
            {

                SongNameArray[i, 0] = SongTable.Rows[SongIndex][0].ToString();
                SongIndex++;
                if (SongIndex == count)  //應付last:不滿10首的狀況
                    break;
               
            }
            return SongNameArray;
        }


        //下一頁歌曲影像用
        public string[,] PageDownSongTxt(int ShowCount)
        {
            if (SongTable.Rows.Count == 0)
            {
                return null;
            }

            _Page = PageCounts(count, ShowCount);
            string[,] SongNameArray = new string[ShowCount, 1];

            for (int i = 0; i < ShowCount; i++)
            {
                SongNameArray[i, 0] = "";
                
            }


            // Moving forward continues from the cursor; on a fresh table it is 0, and the page
            // counter goes from 0 to 1.
            if (SongIndex < count)
            {

                for (int i = 0; i < ShowCount; i++)
                {
                    SongNameArray[i, 0] = SongTable.Rows[SongIndex][0].ToString();
                    SongIndex++;

                    if (SongIndex == count)
                    {
                       
                        break;
                    }
                    
                }
               
                _NowPage++;
            }
            else if (SongIndex == count)
            {

                // After the last page the cursor wraps to row 0, and page 1 is shown again.
                SongIndex = 0;
                
                _NowPage = 1;
                for (int i = 0; i < ShowCount; i++)
                {
                    SongNameArray[i, 0] = SongTable.Rows[SongIndex][0].ToString();
                    SongIndex++;

                    if (SongIndex == count)
                    {
                       
                        break;
                    }
                    
                }


            }

            return SongNameArray;
        }

        //計算出有幾頁
        public int PageCounts(int count, int showcount)
        {
            // This rounds up: 25 rows at 10 per page give 3 pages, and 20 rows give exactly 2.
            if (count % showcount != 0)
                return (count / showcount + 1);
            else
                return (count / showcount);
        }


    }
}
