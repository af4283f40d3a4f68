using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Regsn;
using Localization;
using GARVEVAN;

namespace SongListView
{
    /// <summary>
    /// Draws one page of songs and singers plus the slide-in button bar. The colour arrays are
    /// indexed by row on the current page.
    /// </summary>
    class SongListPanel
    {
        private Rectangle[] barRects;

        public int SlideOffset;

        private Point songNamePos;

        private Point songPinyinPos;

        private Point singerNamePos;

        public Color[] SongNameColors;

        public Color[] SongPinyinColors;

        public SongListPanel()
        {
            // The panel that slides down from the top to rest at 100, and one paging button, moved
            // across per button, over the 97..180 by 682..710 boxes OnMouseUp tests.
            barRects = new Rectangle[] { PriviRa.GetChangeRec(55, 100, 1075, 640), PriviRa.GetChangeRec(92, 682, 93, 28) };
            // Songs are tapped at 82..420 (title, then pinyin) and singers at 435..695.
            songNamePos = new Point(PriviRa.ScreenSize(92, true), 0);
            songPinyinPos = new Point(PriviRa.ScreenSize(300, true), 0);
            singerNamePos = new Point(PriviRa.ScreenSize(445, true), 0);
            SongNameColors = new Color[7];
            SongPinyinColors = new Color[7];
            for (int i = 0; i < 7; i++)
            {
                SongNameColors[i] = Color.White;
                SongPinyinColors[i] = Color.Silver;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawText()
        {
            if (PriviRa.SongData.SingerPinyin == "") return;
            PriviRa.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Texture, SaveStateMode.None);
            int i = 0;
            while (i < PriviRa.SongData.SongNowShowNum)
            {
                // Rows are 50 design units apart before ScreenSize scales them. Row 2 starts at
                // 283 + 100 = 383, and its pinyin line sits 4 lower, at 387.
                songNamePos.Y = PriviRa.ScreenSize((283 + 50 * i), false);
                songPinyinPos.Y = PriviRa.ScreenSize((287 + 50 * i), false);
                // SongNameColors and SongPinyinColors need at least SongNowShowNum entries.
                // UpdateSongColors fills them for the same rows.
                PriviRa.MainFont.Draw(PriviRa.spriteBatch, PriviRa.SongData.SongNameNow[i, 0].ToCharArray(), new Vector2(songNamePos.X, songNamePos.Y), new Vector2(200f, 50f), new Vector2(1.0f, 1.0f), SongNameColors[i]);
                PriviRa.SmallFont.Draw(PriviRa.spriteBatch, PriviRa.SongData.SongNameNow[i, 1].ToCharArray(), new Vector2(songPinyinPos.X, songPinyinPos.Y), new Vector2(100f, 50f), new Vector2(1.0f, 1.0f), SongPinyinColors[i]);
                i++;
            }
            int j = 0;
            while (j < PriviRa.SongData.SingerNowShowNum)
            {
                singerNamePos.Y = PriviRa.ScreenSize((283 + 50 * j), false);
                PriviRa.MainFont.Draw(PriviRa.spriteBatch, PriviRa.SongData.SingerNameNow[j].ToCharArray(), new Vector2(singerNamePos.X, singerNamePos.Y), new Vector2(200f, 50f), new Vector2(1.0f, 1.0f), Color.BlanchedAlmond);
                j++;
            }

            // Joins the current page number and the page total of Page with a StringTable
            // separator. SPage is joined the same way on the next line.
            string songPageText = PriviRa.SongData.Page.NowPage + StringTable.GetText(0) + PriviRa.SongData.Page.Page;
            string singerPageText = PriviRa.SongData.SPage.NowPage + StringTable.GetText(6) + PriviRa.SongData.SPage.Page;
            PriviRa.MainFont.Draw(PriviRa.spriteBatch, songPageText.ToCharArray(), new Vector2(PriviRa.ScreenSize(203, true), PriviRa.ScreenSize(684, false)), new Vector2(0f, 0f), new Vector2(1f, 1f), Color.BlanchedAlmond);
            PriviRa.MainFont.Draw(PriviRa.spriteBatch, singerPageText.ToCharArray(), new Vector2(PriviRa.ScreenSize(538, true), PriviRa.ScreenSize(684, false)), new Vector2(0f, 0f), new Vector2(1f, 1f), Color.BlanchedAlmond);
            PriviRa.spriteBatch.End();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateSongColors()
        {
            int i = 0;
            while (i < PriviRa.SongData.SongNowShowNum)
            {
                // Title and pinyin each go through a StringTable replacement before being spliced
                // into the ChooseSongTable filter text.
                string titleText = PriviRa.SongData.SongNameNow[i, 0].Replace(StringTable.GetText(12), StringTable.GetText(18));
                string pinyinText = PriviRa.SongData.SongNameNow[i, 1].Replace(StringTable.GetText(26), StringTable.GetText(32));
                // Any matching chosen-song row turns both lines red. With no match, the title is
                // white and the pinyin silver.
                if (PriviRa.SongData.ChooseSongTable.Select(StringTable.GetText(40) + titleText + StringTable.GetText(64) + pinyinText + StringTable.GetText(96)).Length > 0)
                {
                    this.SongNameColors[i] = Color.Red;
                    this.SongPinyinColors[i] = Color.Red;
                }
                else
                {
                    this.SongNameColors[i] = Color.White;
                    this.SongPinyinColors[i] = Color.Silver;
                }
                i++;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawButtons()
        {
            PriviRa.spriteBatch.Begin();
            // The top bar moves with SlideOffset. At offset 100 its Y is 0, and at offset 0 it
            // rests at 100.
            this.barRects[0].Y = PriviRa.ScreenSize((100 - this.SlideOffset), false);
            PriviRa.spriteBatch.Draw(PriviRa.MainImg[30], this.barRects[0], Color.White);
            int i = 0;
            while (i < 6)
            {
                // Buttons are 170 apart from X 92, so the last one is at 92 + 850 = 942. Button i
                // answers to mouse index 150 + i and alternates images 31 and 32.
                this.barRects[1].X = PriviRa.ScreenSize((92 + 170 * i), true);
                this.barRects[1].Y = PriviRa.ScreenSize((688 - this.SlideOffset), false);
                if (this.SlideOffset != 0)
                {
                    // Each of the six buttons takes 10 off SlideOffset, so one call lowers it by
                    // up to 60. It is clamped so it never goes below 0.
                    this.SlideOffset = this.SlideOffset - 10;
                    if (this.SlideOffset <= 0)
                    {
                        this.SlideOffset = 0;
                    }
                }
                if (PriviRa.MouseIndex == 150 + i)
                {
                    PriviRa.spriteBatch.Draw(PriviRa.MainImg[(31 + i % 2)], PriviRa.GetRectangle(this.barRects[1]), Color.White);
                }
                else
                {
                    PriviRa.spriteBatch.Draw(PriviRa.MainImg[(31 + i % 2)], this.barRects[1], Color.White);
                }
                i++;
            }
            PriviRa.spriteBatch.End();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Draw()
        {
            // Buttons are drawn first so the text batch lands on top of them.
            DrawButtons();
            DrawText();
        }
    }
}
