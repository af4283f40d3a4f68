using System;
using System.Data;
using ChoosePage;

namespace Examples
{
    /// <summary>Pages a table six rows at a time: four pages forward, then three back.</summary>
    public static class ChoosePageExample
    {
        public static void Run(int rows)
        {
            // The pager shows columns 1, 2, 6 and 9 of each row.
            DataTable table = new DataTable();
            for (int c = 0; c < 10; c++)
            {
                table.Columns.Add("c" + c);
            }
            for (int r = 0; r < rows; r++)
            {
                // Row 0 is filled like the others but never shown, since the pager starts at row
                // 1.
                table.Rows.Add("", "no" + r, "song " + r, "", "", "", "artist " + r, "", "", "singer " + r);
            }
            PageDownUp pager = new PageDownUp();
            pager.SongTab = table;
            // With the default 13 rows the pager shows rows 1 to 12 as two pages, so the third
            // page-down wraps back to page 1.
            for (int i = 0; i < 4; i++)
            {
                Print("down", pager, pager.PageDownSongTxt(6));
            }
            for (int i = 0; i < 3; i++)
            {
                Print("up", pager, pager.PageUpSongTxt(6));
            }
        }

        private static void Print(string step, PageDownUp pager, string[,] page)
        {
            Console.Write(step + ": page " + pager.NowPage + " of " + pager.Page + ":");
            // The pager returns null when the table has one row or none.
            if (page == null)
            {
                Console.WriteLine(" (nothing)");
                return;
            }
            for (int j = 0; j < page.GetLength(0); j++)
            {
                // Slots past the end of a short page hold empty strings and print as a dash.
                Console.Write(page[j, 0] == "" ? " -" : " " + page[j, 0]);
            }
            Console.WriteLine("  (first: " + page[0, 1] + " / " + page[0, 2] + " / " + page[0, 3] + ")");
        }
    }
}
