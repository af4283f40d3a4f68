/*
 * Draws a panel in two passes each frame: DrawLine draws the background, a button, a row mark and
 * a highlighted key, then DrawWord writes the text fields on top. Callers set Mode, Row,
 * HighlightIndex, Note and BottomText and call Draw. A SlideOffset above zero starts a slide-in
 * that each DrawLine call shortens until it reaches 0. BottomText is always shown masked.
 */
using Microsoft.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using GARVEVAN;

namespace Panels
{
    internal class MainPanel
    {
        /// <summary>
        /// DrawLine rewrites the two widths and the mark's Y on every call, so these rectangles
        /// only keep the constructor's positions and heights.
        /// </summary>
        private Rectangle[] VODMEMO;
        /// <summary>
        /// DrawLine takes this from the background's width and a third of it from the button's: at
        /// 600 they are 394 and 162 wide.
        /// </summary>
        public int SlideOffset;
        public int SlideSpeed;
        public int Row;
        /// <summary>
        /// -1 draws no key; otherwise an index into a three-column key grid.
        /// </summary>
        public int HighlightIndex;
        public int Mode;
        public string Note;
        public string BottomText;
        /// <summary>
        /// NoteP1 and NoteP2 sit 15 units into the two field rows for modes 0 and 2; Notep lies
        /// between them for the single line other modes show.
        /// </summary>
        private Point NoteP1;
        private Point NoteP2;
        private Point Notep;
        public MainPanel()
        {
            // The panel behind the fields and keys, the confirm button OnMouseUp tests at 510..872
            // by 478..538, and the mark on the chosen field row (322..382 or 401..461).
            VODMEMO = new Rectangle[] { PriviRa.GetChangeRec(303, 272, 994, 296), PriviRa.GetChangeRec(510, 478, 362, 60), PriviRa.GetChangeRec(512, 322, 360, 60) };
            // The slide takes 15 frames: DrawLine steps by SlideSpeed / 15.
            SlideSpeed = 600;
            HighlightIndex = -1;
            Note = ""; BottomText = "";
            NoteP1 = new Point(PriviRa.ScreenSize(527, true), PriviRa.ScreenSize(337, false));
            NoteP2 = new Point(PriviRa.ScreenSize(527, true), PriviRa.ScreenSize(416, false));
            Notep = new Point(PriviRa.ScreenSize(527, true), PriviRa.ScreenSize(376, false));
        }
        private void DrawLine()
        {
            PriviRa.spriteBatch.Begin();
            VODMEMO[0].Width = PriviRa.ScreenSize(994 - SlideOffset, true);
            VODMEMO[1].Width = PriviRa.ScreenSize(362 - SlideOffset / 3, true);
            // Row 0 puts the mark at 322 and Row 1 at 401, one 79-unit row lower.
            VODMEMO[2].Y = PriviRa.ScreenSize(322 + 79 * Row, false);

            //文章号背景
            if (Mode != 1)
            {
                PriviRa.spriteBatch.Draw(PriviRa.MainImg[51], VODMEMO[0], Color.White);
            }
            else
            {
                PriviRa.spriteBatch.Draw(PriviRa.MainImg[59], VODMEMO[0], Color.White);
            }

            //完顾按钮
            if (PriviRa.MouseIndex == 90)
            {
                PriviRa.spriteBatch.Draw(PriviRa.MainImg[52], PriviRa.GetRectangle(VODMEMO[1]), Color.White);
            }
            else
            {
                PriviRa.spriteBatch.Draw(PriviRa.MainImg[52], VODMEMO[1], Color.White);
            }

            //备忘录背景
            if (SlideOffset == 0 && Mode != 1)
            {
                PriviRa.spriteBatch.Draw(PriviRa.MainImg[53], VODMEMO[2], Color.White);
            }

            //数字块
            if (HighlightIndex != -1)
            {
                // Key i sits in column i % 3 and row i / 3: index 4 gives x 986 + 78 = 1064 and y
                // 330 + 45 = 375.
                PriviRa.spriteBatch.Draw(PriviRa.MainImg[24], PriviRa.GetChangeRec(986 + HighlightIndex % 3 * 78, 330 + HighlightIndex / 3 * 45, 68, 35), Color.White);
            }

            PriviRa.spriteBatch.End();
            // The offset shrinks after drawing, so the frame that starts a slide still shows the
            // full offset.
            if (SlideOffset > 0)
            {
                SlideOffset -= SlideSpeed / 15;
                if (SlideOffset < 0)
                {
                    SlideOffset = 0;
                }
            }
        }
        private void DrawWord()
        {
            //击首显示框
            if (Mode == 0 || Mode == 2)
            {
                if (Note != "" || BottomText != "")
                {
                    // Begun only after DrawLine has ended its batch, so the text lands over the
                    // panel.
                    PriviRa.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Texture, SaveStateMode.None);
                    PriviRa.MainFont.Draw(PriviRa.spriteBatch, Note, new Vector2(NoteP1.X, NoteP1.Y), Color.Black);
                    PriviRa.MainFont.Draw(PriviRa.spriteBatch, MaskText(BottomText), new Vector2(NoteP2.X, NoteP2.Y), Color.Black);
                    PriviRa.spriteBatch.End();
                }
            }
            else
            {
                if (BottomText != "")
                {
                    PriviRa.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Texture, SaveStateMode.None);
                    PriviRa.MainFont.Draw(PriviRa.spriteBatch, MaskText(BottomText), new Vector2(Notep.X, Notep.Y), Color.Black);
                    PriviRa.spriteBatch.End();
                }
            }
        }
        /// <summary>
        /// One bullet per character shows the length but not the content; an empty string gives an
        /// empty result.
        /// </summary>
        private string MaskText(string s)
        {
            string masked = "";
            for (int i = 0; i < s.Length; i++)
            {
                masked += "•";
            }
            return masked;
        }
        public void Draw()
        {
            DrawLine();
            DrawWord();
        }
    }
}
