using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GARVEVAN
{
    /// <summary>
    /// Singer grid (page 2): ten singers a page, two rows of five photos with the name below. A
    /// page loaded from a tab slides in by SlideOffset; a swipe slides the old page out and the
    /// new one in by ScrollOffset. Offsets are device pixels.
    /// </summary>
    public class SingerFrm
    {
        /// <summary>
        /// How far the pages slide: the grid's width, up to the search keyboard.
        /// </summary>
        public int width;
        /// <summary>
        /// Offset of a page coming in from the right. It falls to 0.
        /// </summary>
        public int SlideOffset;
        /// <summary>
        /// Offset of a swipe, started at -50 or 50. It is non-zero until the new page is in place,
        /// and OnMouseUp ignores the tabs meanwhile.
        /// </summary>
        public int ScrollOffset;
        /// <summary>
        /// True when the new page comes in from the right (the next page), false from the left.
        /// </summary>
        public bool upOrdown;
        private Texture2D[] pics = new Texture2D[10], oldPics;
        private string[] names = new string[10], oldNames;
        private int count, oldCount;
        public SingerFrm()
        {
            width = PriviRa.ScreenSize(1139, true);
        }
        /// <summary>
        /// Loads the names and photos of the page in SongRead.SingerNameNow; the page before is
        /// kept to slide out. After a swipe (now false) the page's count is still in
        /// SingerNexyShowNum, so it is moved to SingerNowShowNum, which OnMouseUp tests the taps
        /// against.
        /// </summary>
        public void LoadPic(bool now)
        {
            SongRead data = PriviRa.SongData;
            if (!now)
            {
                data.SingerNowShowNum = data.SingerNexyShowNum;
            }
            oldPics = pics; oldNames = names; oldCount = count;
            pics = new Texture2D[10]; names = new string[10];
            count = data.SingerNowShowNum;
            for (int i = 0; i < count; i++)
            {
                names[i] = data.SingerNameNow[i];
                // A singer without a photo file shows the default photo MainImg[9].
                string file = PriviRa.set.SingerPath + names[i] + ".jpg";
                pics[i] = System.IO.File.Exists(file) ? Texture2D.FromFile(Global.Graphics, file) : PriviRa.MainImg[9];
            }
        }
        public void SingerDraw()
        {
            PriviRa.spriteBatch.Begin();
            if (ScrollOffset != 0)
            {
                DrawPage(oldPics, oldNames, oldCount, ScrollOffset);
                DrawPage(pics, names, count, ScrollOffset + (upOrdown ? width : -width));
            }
            else
            {
                DrawPage(pics, names, count, SlideOffset);
            }
            PriviRa.spriteBatch.End();
            if (SlideOffset > 0)
            {
                SlideOffset -= 50;
                if (SlideOffset < 0)
                {
                    SlideOffset = 0;
                }
            }
            // The swipe ends once the new page has come the whole width.
            if (ScrollOffset != 0)
            {
                ScrollOffset += upOrdown ? -50 : 50;
                if (ScrollOffset <= -width || ScrollOffset >= width)
                {
                    ScrollOffset = 0;
                }
            }
        }
        private void DrawPage(Texture2D[] p, string[] n, int c, int offset)
        {
            for (int i = 0; i < c; i++)
            {
                // The boxes OnMouseUp tests: 160 by 175, 216 apart across and 278 down. Mouse
                // indices 20 to 29 stand for singers 0 to 9.
                Rectangle rec = PriviRa.GetChangeRec(73 + i % 5 * 216, 174 + i / 5 * 278, 160, 175);
                rec.X += offset;
                if (offset == 0 && PriviRa.MouseIndex == 20 + i)
                {
                    rec = PriviRa.GetRectangle(rec);
                }
                PriviRa.spriteBatch.Draw(p[i], rec, Color.White);
                TextRenderer.DrawStringX(PriviRa.spriteBatch, PriviRa.SmallFont, n[i], new Vector2(PriviRa.ScreenSize(73 + i % 5 * 216, true) + offset, PriviRa.ScreenSize(360 + i / 5 * 278, false)), Color.White);
            }
        }
    }
}
