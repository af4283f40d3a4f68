using System;
using System.Collections;
using System.Data;

namespace SongFind
{
    /// <summary>
    /// The finders SongRead pages: each returns a new table with the columns of the table it was
    /// given (SongRead.Read's song, singer, film and food tables). Typed pinyin matches the start of
    /// the pinyin initials (pinyin / PinYin), typed characters (Hand*) match anywhere in the title
    /// (musicname) or singer Name. A word count of 0 takes any; otherwise it must equal the number
    /// of pinyin initials, one per word. Other filters compare the column's text exactly, and a
    /// null filter takes any.
    /// </summary>
    public class SF
    {
        private static DataTable Pick(DataTable tab, Predicate<DataRow> keep)
        {
            DataTable ret = tab.Clone();
            foreach (DataRow dr in tab.Rows)
            {
                if (keep(dr))
                {
                    ret.ImportRow(dr);
                }
            }
            return ret;
        }

        private static bool Is(DataRow dr, string column, string value)
        {
            return value == null || dr[column].ToString() == value;
        }

        //pinyinColumn: initials; typed: pinyin letters, or with textColumn set, characters in that column.
        private static bool Typed(DataRow dr, string pinyinColumn, string textColumn, string typed, int fontNum)
        {
            string py = dr[pinyinColumn].ToString();
            if (fontNum != 0 && py.Length != fontNum)
            {
                return false;
            }
            if (textColumn == null)
            {
                return py.StartsWith(typed, StringComparison.OrdinalIgnoreCase);
            }
            return dr[textColumn].ToString().IndexOf(typed, StringComparison.Ordinal) >= 0;
        }

        public DataTable PinyinSong(DataTable tab, string pinyin, int fontNum)
        {
            return Pick(tab, dr => Typed(dr, "pinyin", null, pinyin, fontNum));
        }

        public DataTable HandSong(DataTable tab, string text, int fontNum)
        {
            return Pick(tab, dr => Typed(dr, "pinyin", "musicname", text, fontNum));
        }

        public DataTable TypeSong(DataTable tab, string songType, string pinyin, int fontNum)
        {
            return Pick(tab, dr => Is(dr, "songtype", songType) && Typed(dr, "pinyin", null, pinyin, fontNum));
        }

        public DataTable HandTypeSong(DataTable tab, string songType, string text, int fontNum)
        {
            return Pick(tab, dr => Is(dr, "songtype", songType) && Typed(dr, "pinyin", "musicname", text, fontNum));
        }

        /// <summary>lanType is the language tab, compared with LAnguageID.</summary>
        public DataTable LanguageSong(DataTable tab, int lanType, string pinyin, int fontNum)
        {
            return Pick(tab, dr => Is(dr, "LAnguageID", lanType.ToString()) && Typed(dr, "pinyin", null, pinyin, fontNum));
        }

        public DataTable HandLanguageSong(DataTable tab, int lanType, string text, int fontNum)
        {
            return Pick(tab, dr => Is(dr, "LAnguageID", lanType.ToString()) && Typed(dr, "pinyin", "musicname", text, fontNum));
        }

        /// <summary>The ranking: the language tab's songs, most played (count) first.</summary>
        public DataTable SongCheckTime(DataTable tab, int lxType, string pinyin, int fontNum)
        {
            DataView view = LanguageSong(tab, lxType, pinyin, fontNum).DefaultView;
            view.Sort = "[count] DESC";
            return view.ToTable();
        }

        public DataTable SingerSong(DataTable tab, string singerName, int fontNum, string pinyin)
        {
            return Pick(tab, dr => Is(dr, "singer", singerName) && Typed(dr, "pinyin", null, pinyin, fontNum));
        }

        public DataTable HandSingerSong(DataTable tab, string singerName, int fontNum, string text)
        {
            return Pick(tab, dr => Is(dr, "singer", singerName) && Typed(dr, "pinyin", "musicname", text, fontNum));
        }

        /// <summary>New songs of tab 0, 1 or 2: SetList 1, 2 or 3.</summary>
        public DataTable LxSong(DataTable tab, int newChoose)
        {
            return Pick(tab, dr => Is(dr, "SetList", (newChoose + 1).ToString()));
        }

        /// <summary>Songs for public play when nothing is queued: SetList 4.</summary>
        public DataTable PubSong(DataTable tab)
        {
            return Pick(tab, dr => Is(dr, "SetList", "4"));
        }

        /// <summary>Film rows of the film tab (FilmType) whose Filmtypepinyin starts with pinyin.</summary>
        public DataTable FilmSong(DataTable movie, string filmType, string pinyin)
        {
            return Pick(movie, dr => Is(dr, "FilmType", filmType) && Typed(dr, "Filmtypepinyin", null, pinyin, 0));
        }

        /// <summary>The songs whose Id is a songid of the private list rows (kguser).</summary>
        public DataTable PrivateSong(DataTable tab, DataTable privateTab)
        {
            ArrayList ids = new ArrayList();
            foreach (DataRow dr in privateTab.Rows)
            {
                ids.Add(dr["songid"].ToString());
            }
            return Pick(tab, dr => ids.Contains(dr["Id"].ToString()));
        }

        /// <summary>
        /// The saved queue: the file's lines hold ids separated by ';' (row[0] of each queued
        /// song); each is looked up in row[0] and kept in file order.
        /// </summary>
        public DataTable SaveChooseSong(DataTable tab, ArrayList lines)
        {
            DataTable ret = tab.Clone();
            foreach (string line in lines)
            {
                foreach (string id in line.Split(';'))
                {
                    foreach (DataRow dr in tab.Rows)
                    {
                        if (id != "" && dr[0].ToString() == id)
                        {
                            ret.ImportRow(dr);
                            break;
                        }
                    }
                }
            }
            return ret;
        }

        public DataTable Singer(DataTable tab, string singerType, string sex, string pinyin, int fontNum)
        {
            return Pick(tab, dr => Is(dr, "SingerType", singerType) && Is(dr, "Sex", sex) && Typed(dr, "PinYin", null, pinyin, fontNum));
        }

        public DataTable HandSinger(DataTable tab, string singerType, string sex, string text, int fontNum)
        {
            return Pick(tab, dr => Is(dr, "SingerType", singerType) && Is(dr, "Sex", sex) && Typed(dr, "PinYin", "Name", text, fontNum));
        }

        /// <summary>The food of one type (ftypeid).</summary>
        public DataTable Food(DataTable tab, string typeName)
        {
            return Pick(tab, dr => Is(dr, "ftypeid", typeName));
        }
    }
}
