/*
 * Pages through the second column of a song DataTable a fixed number of rows at a time, in both
 * directions with wraparound. Both paging methods share SongIndex, which points just past the rows
 * last returned, and _NowPage, a page number counted from 1. Assigning SongTab resets both to 0.
 * Each call recomputes the page total with PageCounts and returns ShowCount strings, with unused
 * slots left empty.
 */
using System;
using System.Data;

namespace SingerP
{
  public class SingerPage
  {
    DataTable SongTable;
    int SongIndex;
    int _Page;
    int count;
    int _NowPage;
    
    public DataTable SongTab
    {
     get {return SongTable;}
     set 
     {
       SongTable=value;
       // The row count is captured here, so rows added to the table later are not paged unless
       // Count is set.
       count=SongTable.Rows.Count;
       SongIndex=0;
       _NowPage=0;
     }
    }
    public int Count
    {
     get{return count;}
     set{count=value;}
    }
    public int NowPage
    {
     get{return _NowPage;}
     set{_NowPage=value;}
    }
    public int Page
    {
     get { return _Page; }
     set { _Page = value; }
    }
    public int Index
    {
     get{return SongIndex;}
     set{SongIndex=value;}
    }
    public SingerPage()
    {
      SongTable = null ;
    }
    public string[] PageUpSongTxt(int ShowCount)
    {
      // SongTab must be set before paging, and an empty table yields null instead of an array.
      if (SongTable.Rows.Count == 0)
        return null;
      this._Page = PageCounts(count, ShowCount);

      string[] tempSongTxt = new string[ShowCount];

      // This is the number of rows on the last page: 23 songs with ShowCount 10 give 3, and an
      // exact multiple gives a full page rather than 0.
      int remainCount = count % ShowCount;
      if (remainCount == 0)
        remainCount = ShowCount;

      for (int i = 0; i < ShowCount; i++)
      {
        tempSongTxt[i] = "";
      }

      // SongIndex always points just past the page on screen, so this means the first page is
      // showing (or none yet, 0), and page-up wraps to the start of the last page (23 - 3 = 20).
      if (SongIndex == ShowCount || SongIndex == 0)
      {
       SongIndex = count - remainCount ;
       _NowPage = _Page; 
      }
      else if (SongIndex > ShowCount && SongIndex < count)
      {
        // This steps back past the page on screen and then one page more, so with ShowCount 10 an
        // index of 20 becomes 0.
        SongIndex = SongIndex - ShowCount*2 ;
        _NowPage--;
      }
      else if (SongIndex == count)
      {
        // At the end the current page holds only remainCount rows, so going back is 23 - 10 - 3 =
        // 10.
        SongIndex = SongIndex - ShowCount - remainCount;
        _NowPage--;
        // A negative start means all the songs fit on one page, which is shown again.
        if (SongIndex < 0)
        {
          SongIndex = 0;
          _NowPage = _Page;
        }
      }

      for (int i = 0; i < ShowCount; i++)
      {
        tempSongTxt[i] = SongTable.Rows[SongIndex][1].ToString();
        SongIndex++;
        if (SongIndex == count)
          break;
      }
      return tempSongTxt;
    }

    public string[] PageDownSongTxt(int ShowCount)
    {
      if (SongTable.Rows.Count == 0)
        return null;
      this._Page = PageCounts(count, ShowCount);
      string[] tempSongTxt = new string[ShowCount];
      for (int i = 0; i < ShowCount; i++)
      {
        tempSongTxt[i] = "";
      }
      if (SongIndex < count)
      {
        for (int i = 0; i < ShowCount; i++)
        {
          tempSongTxt[i] = SongTable.Rows[SongIndex][1].ToString();
          SongIndex++;
          if (SongIndex == count)
            break;
        }
        _NowPage++;
      }
      else if (SongIndex == count)
      {
        SongIndex = 0;
        _NowPage = 1;
        for (int i = 0; i < ShowCount; i++)
        {
          tempSongTxt[i] = SongTable.Rows[SongIndex][1].ToString();
          SongIndex++;
          if (SongIndex == count)
            break;
        }
      }
      return tempSongTxt;
    }

    /// <summary>
    /// The page count rounds up, so 23 and 10 give 3 pages while 20 and 10 give 2. showcount must
    /// not be zero.
    /// </summary>
    public int PageCounts(int count, int showcount)
    {
      if (count % showcount != 0)
        return (count / showcount) + 1;
      else
        return count / showcount;
    }
  }
}
