/*
 * Draws a paged song list of up to seven rows and animates two transitions: a top-down reveal
 * driven by ScrollOffset, and a horizontal page slide driven by ShiftOffset and ScrollRight. Each
 * frame, DrawSongList runs three passes, each in its own sprite batch: backgrounds, buttons and
 * type icons for the current page, then the incoming page while a slide is under way, then the
 * title and artist text on top. The earlier passes step the offsets as they draw, so the text is
 * placed with values one step further on than the graphics beneath it. When a slide reaches its
 * end, AdvanceSongList makes the next page current and UpdateTitleColors marks in red the rows
 * matched in ChooseSongTable.
 */
using System;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Xml.XPath;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Data;
using GARVEVAN;
namespace App.SongSelect
{
    class SongListView2
    {
        /// <summary>
        /// Shared rectangles whose X and Y are rewritten for every row on every draw, so only the
        /// width and height set in the constructor persist.
        /// </summary>
        Rectangle[] DrawRectAngle;
        /// <summary>
        /// ScrollOffset drives the reveal and counts down by 30 per frame to 0. A nonzero
        /// ShiftOffset means a page slide is in progress, and it moves by 35 per frame.
        /// </summary>
        public int ScrollOffset, ShiftOffset;
        /// <summary>
        /// Chooses the slide direction: true brings the next page in from the right with
        /// ShiftOffset falling, false brings it in from the left with ShiftOffset rising.
        /// </summary>
        public bool ScrollRight;
        /// <summary>
        /// Screen positions reused for the title text (drawPlace) and the artist text (drawPlace1)
        /// of each row.
        /// </summary>
        Point drawPlace, drawPlace1;
        /// <summary>
        /// Per-row text colors for rows at rest, indexed by row 0..6 and set by UpdateTitleColors.
        /// </summary>
        public Color[] TitleColors, ArtistColors;
        public SongListView2()
        {
            // Sizes of the row background (the row is tapped at 168..228), the type icon and one
            // row button (tapped at 831..921 by 180..216, 90 apart).
            DrawRectAngle = new Rectangle[] { PriviRa.GetChangeRec(55, 168, 1070, 60), PriviRa.GetChangeRec(65, 165, 80, 64), PriviRa.GetChangeRec(831, 180, 90, 36) };
            // One entry per row, starting with the same defaults UpdateTitleColors restores for
            // unmatched rows.
            TitleColors = new Color[7]; ArtistColors = new Color[7];
            for (int i = 0; i < 7; i++)
            {
                TitleColors[i] = Color.BlanchedAlmond;
                ArtistColors[i] = Color.Silver;
            }
        }
        /// <summary>
        /// While ScrollOffset is nonzero, rows below the reveal row are skipped, ShiftOffset is
        /// ignored and no hover state is shown. Otherwise every row sits at its rest place plus
        /// ShiftOffset. Backgrounds and buttons are drawn for all seven rows, but icons only for
        /// the first SongNowShowNum rows.
        /// </summary>
        private void DrawMouseMove()
        {
            if (!Localization.StringTable.IsValid(276)) return;
            PriviRa.spriteBatch.Begin();
            // Rows appear one at a time from the top, one row per 200 units of ScrollOffset. At
            // 1100, revealRow is 1: row 0 is at rest, row 1 is drawn 100 px right of its place, and
            // lower rows are not drawn yet.
            int revealRow = 6 - ScrollOffset / 200;
            for (int i = 0; i < 7; i++)
            {
                // Rows are 74 units apart; row 2's background starts at 168 + 148 = 316 before
                // scaling.
                DrawRectAngle[0].Y = PriviRa.ScreenSize(168 + 74 * i, false);
                DrawRectAngle[2].Y = PriviRa.ScreenSize(180 + 74 * i, false);
                if (ScrollOffset != 0)
                {
                    if (revealRow == i)
                    {
                        DrawRectAngle[0].X = PriviRa.ScreenSize(55, true) + ScrollOffset % 200;
                        DrawRectAngle[2].X = PriviRa.ScreenSize(831, true) + ScrollOffset % 200;
                    }
                    else
                    {
                        DrawRectAngle[0].X = PriviRa.ScreenSize(55, true);
                        DrawRectAngle[2].X = PriviRa.ScreenSize(831, true);
                    }
                    PriviRa.spriteBatch.Draw(PriviRa.MainImg[25], DrawRectAngle[0], Color.White);
                    for (int k = 0; k < 3; k++)
                    {
                        // X accumulates across k: it adds 0, then 90, then 180 minus 90, which
                        // puts the three buttons at offsets 0, 90 and 180 from the row's first
                        // button.
                        DrawRectAngle[2].X += PriviRa.ScreenSize(90 * k, true);
                        if (k == 2) DrawRectAngle[2].X -= PriviRa.ScreenSize(90, true);
                        // When FrmShowIndex is 9 or 11, the middle button shows MainImg[73]
                        // instead of MainImg[27].
                        if (PriviRa.FrmShowIndex == 9 || PriviRa.FrmShowIndex == 11) { if (k == 1) { PriviRa.spriteBatch.Draw(PriviRa.MainImg[73], DrawRectAngle[2], Color.White); continue; } }
                        PriviRa.spriteBatch.Draw(PriviRa.MainImg[26+k], DrawRectAngle[2], Color.White);
                    }
                    // The reveal row is the last one drawn this frame; rows below it wait for
                    // later frames.
                    if (revealRow == i) break;
                    continue;
                }
                DrawRectAngle[0].X = PriviRa.ScreenSize(55, true) + ShiftOffset;
                PriviRa.spriteBatch.Draw(PriviRa.MainImg[25], DrawRectAngle[0], Color.White);
                for (int j = 0; j < 3; j++)
                {
                    DrawRectAngle[2].X = PriviRa.ScreenSize(831 + 90 * j, true) + ShiftOffset;
                    // MouseIndex encodes the hovered button as 200 + 3 × row + column, so 207 is
                    // row 2, column 1. Only that button is drawn through PriviRa.GetRectangle.
                    if ((PriviRa.MouseIndex - 200) / 3 == i && (PriviRa.MouseIndex - 200) % 3 == j)
                    {
                        if (PriviRa.FrmShowIndex == 9 || PriviRa.FrmShowIndex == 11) { if (j == 1) { PriviRa.spriteBatch.Draw(PriviRa.MainImg[73], PriviRa.GetRectangle(DrawRectAngle[2]), Color.White); continue; } }
                        PriviRa.spriteBatch.Draw(PriviRa.MainImg[26+j], PriviRa.GetRectangle(DrawRectAngle[2]), Color.White);
                    }
                    else
                    {
                        if (PriviRa.FrmShowIndex == 9 || PriviRa.FrmShowIndex == 11) { if (j == 1) { PriviRa.spriteBatch.Draw(PriviRa.MainImg[73], DrawRectAngle[2], Color.White); continue; } }
                        PriviRa.spriteBatch.Draw(PriviRa.MainImg[26+j], DrawRectAngle[2], Color.White);
                    }
                }
            }
            for(int i = 0; i < PriviRa.SongData.SongNowShowNum; i++)
            {
                DrawRectAngle[1].Y=PriviRa.ScreenSize(165+74*i, false);
                if (ScrollOffset != 0)
                {
                    if (revealRow == i) DrawRectAngle[1].X = PriviRa.ScreenSize(65, true) + ScrollOffset % 200;
                    else DrawRectAngle[1].X = PriviRa.ScreenSize(65, true);
                    // Column 2 of the row holds the song type as text, converted to select the
                    // SongTypeImg entry.
                    PriviRa.spriteBatch.Draw(PriviRa.SongTypeImg[ Convert.ToInt16(PriviRa.SongData.SongNameNow[i, 2])], DrawRectAngle[1], Color.White);
                    if (revealRow == i) break;
                    continue;
                }
                DrawRectAngle[1].X = PriviRa.ScreenSize(65, true) + ShiftOffset;
                PriviRa.spriteBatch.Draw(PriviRa.SongTypeImg[ Convert.ToInt16(PriviRa.SongData.SongNameNow[i, 2])], DrawRectAngle[1], Color.White);
            }
            PriviRa.spriteBatch.End();
            // Because this runs before DrawMouseOver, the text is placed with the lowered value.
            // The offset can sit below zero for one frame before it is clamped to 0.
            if (ScrollOffset > 0) ScrollOffset -= 30;
            else ScrollOffset = 0;
        }
        /// <summary>
        /// Makes the incoming page current and recomputes the per-row colors, which still belong to
        /// the previous page until this call. DrawMove calls it when a slide ends.
        /// </summary>
        public void AdvanceSongList()
        {
            PriviRa.SongData.SongNameNow = PriviRa.SongData.SongNameNext;
            PriviRa.SongData.SongNowShowNum = PriviRa.SongData.SongNexyShowNum;
            UpdateTitleColors();
        }
        /// <summary>
        /// Draws the incoming page about 1100 units to one side of the rest position, then steps
        /// ShiftOffset by 35 so that page and the current one slide together. Nothing in the draw
        /// methods makes ShiftOffset nonzero, so a slide starts only when another caller sets it.
        /// </summary>
        private void DrawMove()
        {
            if (!Localization.StringTable.IsValid(280)) return;
            PriviRa.spriteBatch.Begin();
            for (int m = 0; m < 7; m++)
            {
                DrawRectAngle[0].Y = PriviRa.ScreenSize(168 + 74 * m, false);
                DrawRectAngle[2].Y = PriviRa.ScreenSize(180 + 74 * m, false);
                if (ScrollRight)
                    DrawRectAngle[0].X = PriviRa.ScreenSize(1150, true) + ShiftOffset;//靠右边矩形
                else DrawRectAngle[0].X = PriviRa.ScreenSize(-1020, true) + ShiftOffset;
                PriviRa.spriteBatch.Draw(PriviRa.MainImg[25], DrawRectAngle[0], Color.White);
                for (int i = 0; i < 3; i++)
                {
                    if (ScrollRight)
                        DrawRectAngle[2].X = PriviRa.ScreenSize(1921 + 90 * i, true) + ShiftOffset;
                    else DrawRectAngle[2].X = PriviRa.ScreenSize(-244 + 90 * i, true) + ShiftOffset;
                    if (PriviRa.FrmShowIndex == 9 || PriviRa.FrmShowIndex == 11) { if (i == 1) { PriviRa.spriteBatch.Draw(PriviRa.MainImg[73], DrawRectAngle[2], Color.White); continue; } }
                    PriviRa.spriteBatch.Draw(PriviRa.MainImg[26+i ], DrawRectAngle[2], Color.White);
                }
                for (int i = 0; i < PriviRa.SongData.SongNexyShowNum; i++)
                {
                    DrawRectAngle[1].Y = PriviRa.ScreenSize(165 + 74 * i, false);
                    if (ScrollRight)
                        DrawRectAngle[1].X = PriviRa.ScreenSize(1170, true) + ShiftOffset;//靠右边歌名
                    else DrawRectAngle[1].X = PriviRa.ScreenSize(-1000, true) + ShiftOffset;
                    PriviRa.spriteBatch.Draw(PriviRa.SongTypeImg[ Convert.ToInt16(PriviRa.SongData.SongNameNext[i, 2])], DrawRectAngle[1], Color.White);
                }
            }
            PriviRa.spriteBatch.End();

            if (ScrollRight)
            {
                // The check uses the last row's background, drawn just above. If ScreenSize
                // returned its input unchanged, a rightward slide would end once 1150 +
                // ShiftOffset ≤ 55, that is at ShiftOffset ≤ −1095, and a leftward slide at
                // ShiftOffset ≥ 1075. Returning here skips the step, so ShiftOffset is 0 when
                // DrawMouseOver runs and only the new page's text is drawn.
                if (DrawRectAngle[0].X <= PriviRa.ScreenSize(55, true) && ShiftOffset != 0)
                {
                    ShiftOffset = 0; AdvanceSongList(); return;
                }
                ShiftOffset -= 35;
            }
            else
            {
                if (DrawRectAngle[0].X >= PriviRa.ScreenSize(55, true) && ShiftOffset != 0)
                {
                    ShiftOffset = 0; AdvanceSongList(); return;
                }
                ShiftOffset += 35;
            }
        }
        /// <summary>
        /// Each title and artist has one string-table entry replaced by another and is then spliced
        /// between further entries into a DataTable.Select filter. Any matching row turns both
        /// colors of that row red; no match restores the defaults. Rows past SongNowShowNum keep
        /// their earlier colors.
        /// </summary>
        public void UpdateTitleColors()
        {
            if (!Localization.StringTable.IsValid(284)) return;
            DataTable dt = PriviRa.SongData.ChooseSongTable;
            for (int i = 0; i < PriviRa.SongData.SongNowShowNum; i++)
            {
                string _ChangeName = PriviRa.SongData.SongNameNow[i, 0].Replace(Localization.StringTable.GetString(9154), Localization.StringTable.GetString(9160));
                string _ChangeSinger = PriviRa.SongData.SongNameNow[i, 1].Replace(Localization.StringTable.GetString(9168), Localization.StringTable.GetString(9174));
                if (dt.Select(Localization.StringTable.GetString(9182) + _ChangeName + Localization.StringTable.GetString(9206) + _ChangeSinger + Localization.StringTable.GetString(9238)).Length > 0)
                {
                    TitleColors[i] = Color.Red;
                    ArtistColors[i] = Color.Red;
                }
                else
                {
                    TitleColors[i] =  Color.BlanchedAlmond;
                    ArtistColors[i] =  Color.Silver;
                }
            }
        }
        /// <summary>
        /// Draws the title (column 0 followed by column 3, in Smallsfx) and the artist (column 1,
        /// in SecondaryFont) for each row of the current page, then for the incoming page while a
        /// slide runs. Colors from UpdateTitleColors apply only to rows at rest; revealing and
        /// incoming rows use fixed colors.
        /// </summary>
        private void DrawMouseOver()
        {
            if (!Localization.StringTable.IsValid(288)) return;
            PriviRa.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Texture, SaveStateMode.None);
            for (int i = 0; i < PriviRa.SongData.SongNowShowNum; i++)
            {
                string _Name = PriviRa.SongData.SongNameNow[i, 0] + PriviRa.SongData.SongNameNow[i, 3];
                drawPlace.Y = PriviRa.ScreenSize(180 + 74 * i, false);
                drawPlace1.Y = PriviRa.ScreenSize(182 + 74 * i, false);
                if (ScrollOffset != 0)
                {
                    // Computed after DrawMouseMove has lowered ScrollOffset by 30. If its
                    // background was drawn at 1100, the text sees 1070, so row 1's text sits 70 px
                    // right while its background sits 100 px right.
                    int revealRow = 6 - ScrollOffset / 200;
                    if (revealRow == i) { drawPlace.X = PriviRa.ScreenSize(155, true) + ScrollOffset % 200; drawPlace1.X = PriviRa.ScreenSize(628, true) + ScrollOffset % 200; }
                    else { drawPlace.X = PriviRa.ScreenSize(155, true); drawPlace1.X = PriviRa.ScreenSize(628, true); }
                    PriviRa.Smallsfx.Draw(PriviRa.spriteBatch, _Name.ToCharArray(), new Vector2(drawPlace.X, drawPlace.Y), Vector2.Zero, new Vector2(1,1), Color.BlanchedAlmond);
                    PriviRa.SecondaryFont.Draw(PriviRa.spriteBatch, PriviRa.SongData.SongNameNow[i, 1].ToCharArray(), new Vector2(drawPlace1.X, drawPlace1.Y), Vector2.Zero, new Vector2(1, 1), Color.Silver);
                    if (revealRow == i) break;
                    continue;
                }
                drawPlace.X = PriviRa.ScreenSize(155, true) + ShiftOffset; drawPlace1.X = PriviRa.ScreenSize(628, true) + ShiftOffset;
                // At rest, a box 480 wide for the title and 200 wide for the artist, both 40 high,
                // is passed where the animated draws pass Vector2.Zero.
                PriviRa.Smallsfx.Draw(PriviRa.spriteBatch, _Name.ToCharArray(), new Vector2(drawPlace.X, drawPlace.Y), new Vector2(PriviRa.ScreenSize(480, true), 40),new Vector2(1,1), TitleColors[i]);
                PriviRa.SecondaryFont.Draw(PriviRa.spriteBatch, PriviRa.SongData.SongNameNow[i, 1].ToCharArray(), new Vector2(drawPlace1.X, drawPlace1.Y), new Vector2(PriviRa.ScreenSize(200, true), 40), new Vector2(1,1), ArtistColors[i]);
            }
            // ShiftOffset has already been stepped by DrawMove this frame; on the frame a slide
            // completes it is 0, so the incoming page is not drawn here.
            if (ShiftOffset != 0)
                for (int i = 0; i < PriviRa.SongData.SongNexyShowNum; i++)
                {
                    drawPlace.Y = PriviRa.ScreenSize(180 + 74 * i, false);
                    drawPlace1.Y = PriviRa.ScreenSize(182 + 74 * i, false);
                    string _Name = PriviRa.SongData.SongNameNext[i, 0] + PriviRa.SongData.SongNameNext[i, 3];
                    if (ScrollRight)
                    {
                        // The incoming text is offset roughly 1100 units like its background,
                        // though the title and artist offsets differ slightly from the
                        // background's.
                        drawPlace.X = PriviRa.ScreenSize(1330, true) + ShiftOffset; drawPlace1.X = PriviRa.ScreenSize(1733, true) + ShiftOffset;
                    }
                    else
                    {
                        drawPlace.X = PriviRa.ScreenSize(-915, true) + ShiftOffset; drawPlace1.X = PriviRa.ScreenSize(-447, true) + ShiftOffset;
                    }
                    PriviRa.Smallsfx.Draw(PriviRa.spriteBatch, _Name.ToCharArray(), new Vector2(drawPlace.X, drawPlace.Y), Vector2.Zero, new Vector2(1, 1), Color.BlanchedAlmond);
                    PriviRa.SecondaryFont.Draw(PriviRa.spriteBatch, PriviRa.SongData.SongNameNext[i, 1].ToCharArray(), new Vector2(drawPlace1.X, drawPlace1.Y), Vector2.Zero, new Vector2(1, 1), Color.Silver);
                }
            PriviRa.spriteBatch.End();
        }
        /// <summary>
        /// Order matters: each pass opens its own batch, so the incoming page covers the current
        /// one and the text covers both. The text also relies on the offsets the earlier passes
        /// have already stepped.
        /// </summary>
        public void DrawSongList()
        {
            DrawMouseMove();
            if (ShiftOffset != 0) DrawMove();
            DrawMouseOver();
        }
    }
}
