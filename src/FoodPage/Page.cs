using System;
using System.Data;

namespace FoodPage
{
    /// <summary>
    /// Pages food rows exactly as FoodTypePage.Page does, but each page row holds the first four
    /// columns of its table row (food: id, count, price, total), the id shown as the foodname
    /// column where the table has one; missing columns read as "".
    /// </summary>
    public class Page : FoodTypePage.Page
    {
        public new string[,] PageUpSongTxt(int ShowCount)
        {
            return Columns(base.PageUpSongTxt(ShowCount), ShowCount);
        }

        public new string[,] PageDownSongTxt(int ShowCount)
        {
            return Columns(base.PageDownSongTxt(ShowCount), ShowCount);
        }

        //Index points just past the last row shown, and every page starts at a multiple of ShowCount.
        private string[,] Columns(string[,] shown, int ShowCount)
        {
            if (shown == null)
            {
                return null;
            }
            string[,] FoodTxt = new string[ShowCount, 4];
            int start = (Index - 1) / ShowCount * ShowCount;
            int nameColumn = SongTab.Columns.Contains("foodname") ? SongTab.Columns["foodname"].Ordinal : 0;
            for (int i = 0; i < ShowCount; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    FoodTxt[i, j] = start + i < Index && j < SongTab.Columns.Count ? SongTab.Rows[start + i][j == 0 ? nameColumn : j].ToString() : "";
                }
            }
            return FoodTxt;
        }
    }
}
