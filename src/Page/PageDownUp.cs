/*
 * Pages through a DataTable of songs, returning each page as a ShowCount-by-4 string grid taken
 * from row columns 1, 2, 6 and 9. Assigning SongTab resets the position. PageDownSongTxt and
 * PageUpSongTxt then move one page forward or back from the shared SongIndex cursor, wrapping at
 * either end, and keep NowPage in step as a 1-based page number. SongTab must be set before
 * paging, since both methods first read its row count.
 */
using System;
using System.Data;
using System.Data.SqlTypes;

namespace Page
{
    public class PageDownUp
    {
        private DataTable SongTable;
        /// <summary>
        /// Cursor shared by both paging methods. After a page is filled it points one past the last
        /// row shown.
        /// </summary>
        private int SongIndex;
        private int _Page;//总页数
        /// <summary>
        /// Row total captured when SongTab is set. The paging loops are bounded by this value
        /// rather than the live row count.
        /// </summary>
        private int count;
        private int _NowPage;//当前页码

        public DataTable SongTab//存储所有歌曲信息
        {
            get
            {
                return SongTable;
            }
            set
            {
                // A new table resets the cursor and page number to 0. The next PageDownSongTxt
                // then starts at row 0, and the next PageUpSongTxt wraps to the last page.
                SongTable = value;
                count = SongTable.Rows.Count;
                SongIndex = 0;
                _NowPage = 0;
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
        public int Page//总页数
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

        public int Index//当前歌曲索引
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

        public string[,] PageUpSongTxt(int ShowCount)//每页显示ShowCount条歌曲  ////按下”上一页“时，返回上一页的歌曲信息
        {
            if (SongTable.Rows.Count == 0)//若数据表为空
            {
                return null;
            }
            _Page = PageCounts(count, ShowCount);//计算共有多少页
            string[,] RetTab = new string[ShowCount, 4];//用二维数组存储”上一页“歌曲信息
            // For example, 25 rows with ShowCount 10 give remainCount 5, so the last page starts
            // at row 20.
            int remainCount = (count) % ShowCount;//表示最后一页的歌曲数 
            if (remainCount == 0)
            {
                remainCount = ShowCount;
            }
            for (int i = 0; i < ShowCount; i++)//初始化数组
            {
                RetTab[i, 0] = "";
                RetTab[i, 1] = "";
                RetTab[i, 2] = "";
                RetTab[i, 3] = "";
            }
            // SongIndex equal to ShowCount means the first page is showing, and 0 that none is yet,
            // so going back wraps to the last page, which starts at count - remainCount.
            if (SongIndex == ShowCount || SongIndex == 0)//SongIndex为当前页面之后第一首歌曲的索引；
            {
                SongIndex = (count) - remainCount;
                _NowPage = _Page;
            }
            else if (SongIndex > ShowCount && SongIndex < count)
            {
                // The cursor sits one page past the page on screen, so going back one page
                // subtracts two page sizes. With 10 per page and cursor 20 (page 2 shown), it
                // becomes 0.
                SongIndex -= ShowCount * 2;
                _NowPage--;
            }
            else if (SongIndex == count)
            {
                // The last, possibly short, page is showing, so step back over remainCount rows
                // plus one full page: 25 - 10 - 5 = 10, which is page 2.
                SongIndex = SongIndex - ShowCount - remainCount;//回到上一页
                _NowPage--;
                if (SongIndex < 0)//只有一页
                {
                    SongIndex = 0;
                    _NowPage = _Page;
                }
            }

            // Fills at most ShowCount slots and stops at the table end. Slots not reached stay as
            // empty strings, which marks a short last page.
            for (int i = 0; i < ShowCount; i++)
            {
                RetTab[i, 0]=SongTable.Rows[SongIndex][1].ToString();
                RetTab[i, 1]=SongTable.Rows[SongIndex][2].ToString();
                RetTab[i, 2]=SongTable.Rows[SongIndex][6].ToString();
                RetTab[i, 3]=SongTable.Rows[SongIndex][9].ToString();
                SongIndex++;//歌曲索引
                if (SongIndex == count)
                    break;
            }
            return RetTab;
        }

        public string[,] PageDownSongTxt(int ShowCount)//按下“下一页“按钮时，返回下一页的歌曲信息
        {
            if (SongTable.Rows.Count == 0)
            {
                return null;
            }
            _Page = PageCounts(count, ShowCount);
            string[,] RetTab = new string[ShowCount, 4];
            for (int i = 0; i < ShowCount; i++)
            {
                RetTab[i, 0] = "";
                RetTab[i, 1] = "";
                RetTab[i, 2] = "";
                RetTab[i, 3] = "";
            }
            // A cursor below count means rows remain, so the next page is read from where the last
            // one ended.
            if (SongIndex < count)
            {
                for (int i = 0; i < ShowCount; i++)
                {
                    RetTab[i, 0] = SongTable.Rows[SongIndex][1].ToString();
                    RetTab[i, 1] = SongTable.Rows[SongIndex][2].ToString();
                    RetTab[i, 2] = SongTable.Rows[SongIndex][6].ToString();
                    RetTab[i, 3] = SongTable.Rows[SongIndex][9].ToString();
                    SongIndex++;
                    if (SongIndex == count)
                        break;
                }
                _NowPage++;
            }
            else if (SongIndex == count)
            {
                // Past the last row, paging forward wraps to the first page.
                SongIndex = 0;
                _NowPage = (1);
                for (int i = 0; i < ShowCount; i++)
                {
                    RetTab[i, 0] = SongTable.Rows[SongIndex][1].ToString();
                    RetTab[i, 1] = SongTable.Rows[SongIndex][2].ToString();
                    RetTab[i, 2] = SongTable.Rows[SongIndex][6].ToString();
                    RetTab[i, 3] = SongTable.Rows[SongIndex][9].ToString();
                    SongIndex++;
                    if (SongIndex == count)
                        break;
                }
                
            }
            return RetTab;
        }

        /// <summary>
        /// Ceiling division: 25 rows at 10 per page give 3 pages, and 20 rows give 2. A showcount
        /// of 0 throws DivideByZeroException.
        /// </summary>
        public int PageCounts(int count,int showcount)
        {
            if ((count) % showcount != 0)
                return (count) / showcount + 1;
            return (count) / showcount;
        }

     }

}
